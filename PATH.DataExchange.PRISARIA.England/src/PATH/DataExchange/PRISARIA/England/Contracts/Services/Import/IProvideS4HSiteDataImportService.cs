/*
 * Declares the import of site, facility and location types from a received configuration response,
 * and returns a success flag together with a changed home site id.
 */
using QuareVel.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;

internal interface IProvideS4HSiteDataImportService
{
	(bool success, Guid changedHomeSiteId) ImportSiteFacilityAndLocationTypes(IS4HDataExchangeContext dataExchangeContext, espSyncAllResponse receivedS4HConfigurationData);
}
