/*
 * Defines a synchronous and an asynchronous way to write the current values of a NurseryType to
 * the data store.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes
{
    /// <summary>
    /// Changes a nursery type.
    /// </summary>
    public interface IChangeNurseryTypeDataAccessService
    {
        void Change(NurseryType nurseryType);
        /// <summary>
        /// The token lets callers cancel the pending change.
        /// </summary>
        Task ChangeAsync(NurseryType nurseryType, CancellationToken cancellationToken);
    }
}
