using QuareVel.DataExchange.PRISARIA.England;
using System.Threading;
using System.Threading.Tasks;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

/// <summary>
/// An interface describes the responsible service for requesting the PRISARIA configuration
/// </summary>
internal interface IReceiveS4HConfigurationService
{
    /// <summary>
    /// Handles asynchronously the receiving of the S4H configuration from the SoltaRo
    /// </summary>
    /// <param name="dataExchangeContext">The data exchange context containing the necessary information to carry out data exchange with the SoltaRo</param>
    /// <param name="cancellationToken">The cancellation token to stop the operation</param>
    /// <returns><see cref="espSyncAllResponse"/> The received sync-all message if it was possible receiving the PRISARIA configuration; otherwise <c>null</c></returns>
    Task<(bool success, espSyncAllResponse syncAllResponseMessage)> ReceiveConfigurationAsync(Contracts.Model.IS4HDataExchangeContext dataExchangeContext,
                                                                                              CancellationToken cancellationToken);
}
