/*
 * Declares the import of users from a received sync-all configuration response, and returns a bool
 * for success.
 */
using QuareVel.DataExchange.PRISARIA.England;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Import
{
    internal interface IProvideS4HImportUsersService
    {
        bool ImportUsers(IS4HDataExchangeContext dataExchangeContext, espSyncAllResponse s4HConfigurationData);
    }
}
