/*
 * Declares validation of the communication settings held by an exchange context, in a synchronous
 * form and a cancellable asynchronous form.
 */
using PATH.DataExchange.PRISARIA.England.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Import
{
    internal interface IValidateS4HCommunicationSettingsService
    {
        bool Validate(IS4HDataExchangeContext s4HDataExchangeContext);
        Task<bool> ValidateAsync(IS4HDataExchangeContext s4HDataExchangeContext, CancellationToken cancellationToken);
    }
}
