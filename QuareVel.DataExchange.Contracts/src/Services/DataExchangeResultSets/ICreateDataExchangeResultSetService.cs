using QuareVel.DataExchange.Model.DataExchangeResultSets;

namespace QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;

/// <summary>
/// Creates data exchange result sets.
/// </summary>
public interface ICreateDataExchangeResultSetService
{
    /// <summary>
    /// Creates a new, empty result set.
    /// </summary>
    IDataExchangeResultSet Create();
}
