using SoltaRo;
using System.Threading;
using System.Threading.Tasks;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

/// <summary>
/// An interface describes a provider service to get the client service for the communication with the SoltaRo
/// </summary>
internal interface IProvideS4HCommunicationClientService
{
    /// <summary>
    /// Gets client service synchronous to communicate with the SoltaRo.
    /// </summary>
    /// <param name="dataExchangeContext">The data exchange context containing the necessary information to carry out data exchange with the SoltaRo</param>
    /// <returns>The (optional) client service for communication with the SoltaRo</returns>
    (bool clientServiceAvailable, DataUploadSoap dataClientService) Get(Contracts.Model.IS4HDataExchangeContext dataExchangeContext);

    /// <summary>
    /// Gets client service asynchronous to communicate with the SoltaRo.
    /// </summary>
    /// <param name="dataExchangeContext">The data exchange context containing the necessary information to carry out data exchange with the SoltaRo</param>
    /// <param name="cancellationToken">The cancellation token to stop the operation</param>
    /// <returns>The (optional) client service for communication with the SoltaRo</returns>
    Task<(bool clientServiceAvailable, DataUploadSoap dataClientService)> GetAsync(Contracts.Model.IS4HDataExchangeContext dataExchangeContext,
                                                                                   CancellationToken cancellationToken);
}
