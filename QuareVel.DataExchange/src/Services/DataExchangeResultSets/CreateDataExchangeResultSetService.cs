/*
 * Factory that returns a new, empty DataExchangeResultSet on each Create call, so separate result
 * sets don't share entity lists.
 */
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;

namespace QuareVel.DataExchange.Services.DataExchangeResultSets
{
    internal class CreateDataExchangeResultSetService : ICreateDataExchangeResultSetService
    {
        public IDataExchangeResultSet Create()
        {
            return new DataExchangeResultSet();
        }
    }
}
