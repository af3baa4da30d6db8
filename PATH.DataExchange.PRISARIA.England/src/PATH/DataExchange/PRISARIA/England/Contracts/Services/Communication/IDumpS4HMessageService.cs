using System.Threading;
using System.Threading.Tasks;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

/// <summary>
/// An interface describes a service to save S4H messages.
/// </summary>
internal interface IDumpS4HMessageService
{
    /// <summary>
    /// Saves S4H response messages.
    /// </summary>
    /// <param name="dataExchangeContext">The service context.</param>
    /// <param name="message">The message to save.</param>
    /// <param name="fileSuffix">An additional term for the files name.</param>
    /// <returns>The result and some information.</returns>
    (bool success, string result) SaveMessage(Contracts.Model.IS4HDataExchangeContext dataExchangeContext,
                                              string message,
                                              string fileSuffix);

    /// <summary>
    /// Saves S4H response messages.
    /// </summary>
    /// <param name="dataExchangeContext">The service context.</param>
    /// <param name="message">The message to save.</param>
    /// <param name="fileSuffix">An additional term for the files name.</param>
    /// <param name="cancellationToken">The cancellation token that may be used to abort the operation.</param>
    /// <returns>The result and some information.</returns>
    Task<(bool response, string answeredResult)> SaveMessageAsync(Contracts.Model.IS4HDataExchangeContext dataExchangeContext,
                                                                   string message,
                                                                   string fileSuffix,
                                                                   CancellationToken cancellationToken);
}
