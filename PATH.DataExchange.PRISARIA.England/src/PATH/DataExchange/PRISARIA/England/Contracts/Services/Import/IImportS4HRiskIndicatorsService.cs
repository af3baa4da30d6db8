/*
 * Declares the import of risk indicators from a received sync-all configuration response, and
 * reports success as a bool.
 */
using QuareVel.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Import
{
    internal interface IImportS4HRiskIndicatorsService
    {
        bool ImportRiskIndicators(IS4HDataExchangeContext dataExchangeContext, espSyncAllResponse newConfiguration);
    }
}
