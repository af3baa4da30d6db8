/*
 * Reports the two data exchange preset signatures listed below, returning the same array instance
 * on every call.
 */
using QuareVel.DataExchange.Model;
using QuareVel.DataExchangeManagement.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Customized;

internal class BavariaSolronorSupportedDataExchangePresetTypesProviderService : IProvideSupportedDataExchangePresetTypesService
{
	private readonly IEnumerable<Guid> _supportedTypes = new[] { Signatures.DataExchangeBavariaSolronor, Signatures.DataExchangeAnnaXimple };

	public IEnumerable<Guid> Get()
	{
		return _supportedTypes;
	}
}
