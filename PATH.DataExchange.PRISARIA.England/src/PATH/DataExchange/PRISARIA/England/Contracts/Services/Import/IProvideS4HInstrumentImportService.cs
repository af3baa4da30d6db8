/*
 * Declares the instrument import from a received configuration response, scoped by a home site id
 * that the caller passes in.
 */
using QuareVel.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Import
{
    internal interface IProvideS4HInstrumentImportService
    {
        bool ImportInstruments(IS4HDataExchangeContext dataExchangeContext, espSyncAllResponse receivedS4HConfigurationData, Guid homeSiteId);

    }
}
