using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;

namespace QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;

/// <summary>
/// Stores a data exchange result set received from a client (device or import) in the data store.
/// </summary>
public interface IStoreDataExchangeResultSetService
{
    /// <summary>
    /// Stores the result set; messages are raised under the given message container source id.
    /// </summary>
    Task<DataExchangeResultEntities<Guid>> StoreAsync(IDataExchangeClient client, IDataExchangeResultSet dataExchangeResultSet, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
