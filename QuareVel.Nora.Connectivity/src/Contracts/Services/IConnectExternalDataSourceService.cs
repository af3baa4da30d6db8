using System.Threading;
using System.Threading.Tasks;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Nora.Connectivity.Contracts.Services
{
    /// <summary>
    /// Disposable, so the owner must release the connection when done.
    /// </summary>
    public interface IConnectExternalDataSourceService : System.IDisposable
    {
        /// <summary>
        ///     Connects asynchronous to the external data source.
        /// </summary>
        /// <param name="cancellationToken">
        ///     Is required. Used to optionally cancel the connection.
        /// </param>
        /// <returns></returns>
        Task<ExternalDataSourceConnectionResult> ConnectAsync(CancellationToken cancellationToken);

        /// <summary>
        ///     Connects synchronous to the external data source.
        /// </summary>
        /// <returns></returns>
        ExternalDataSourceConnectionResult Connect();

        /// <summary>
        /// Ends the connection made by Connect or ConnectAsync.
        /// </summary>
        void Disconnect();
    }
}
