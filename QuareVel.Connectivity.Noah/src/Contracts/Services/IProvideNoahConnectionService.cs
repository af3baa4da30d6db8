/*
 * Contract opening a Noah connection, synchronously or as a cancellable task, returning an
 * external data source connection result; Disconnect closes it.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideNoahConnectionService
    {
        Task<ExternalDataSourceConnectionResult> ConnectAsync(CancellationToken cancellationToken);

        ExternalDataSourceConnectionResult Connect();

        void Disconnect();
    }
}
