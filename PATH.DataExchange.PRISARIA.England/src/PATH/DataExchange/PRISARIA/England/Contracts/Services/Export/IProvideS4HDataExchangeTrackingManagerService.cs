namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

/// <summary>
/// Tracks an S4H data exchange run by handing each event on to the configured trackers.
/// </summary>
internal interface IProvideS4HDataExchangeTrackingManagerService : ITrackS4HDataExchangeService
{
}
