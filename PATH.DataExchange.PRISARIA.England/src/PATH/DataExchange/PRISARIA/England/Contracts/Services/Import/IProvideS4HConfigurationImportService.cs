/*
 * Declares the configuration import for an exchange context, in a synchronous form and a
 * cancellable asynchronous form, both reporting success as a bool.
 */
using PATH.DataExchange.PRISARIA.England.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;

internal interface IProvideS4HConfigurationImportService
{
	bool ImportConfiguration(IS4HDataExchangeContext dataExchangeContext);
	Task<bool> ImportConfigurationAsync(IS4HDataExchangeContext dataExchangeContext, CancellationToken cancellationToken);
}
