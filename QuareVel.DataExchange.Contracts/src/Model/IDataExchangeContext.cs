namespace QuareVel.DataExchange.Contracts.Model;

/// <summary>
/// The state of one data exchange run; it is disposed when the run ends.
/// </summary>
public interface IDataExchangeContext : IDisposable
{
}
