/*
 * Stores serialized export bytes together with a checksum of their content, either through a
 * blocking Store or through an awaitable StoreAsync that also takes a cancellation token.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    internal interface IStoreBavariaSolronorDataService
    {
        public void Store(Contracts.Model.ISolronorDataExchangeContext dataExchangeContext, byte[] bavariaSolronorData, string contentCheckSum);

        public Task StoreAsync(Contracts.Model.ISolronorDataExchangeContext dataExchangeContext, byte[] bavariaSolronorData, string contentCheckSum, CancellationToken cancellationToken);
    }
}
