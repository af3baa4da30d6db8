/*
 * Defines a synchronous and an asynchronous way to store one new NurseryType, even though the
 * interface name is plural.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes
{
    /// <summary>
    /// Adds a nursery type.
    /// </summary>
    public interface IAddNurseryTypesDataAccessService
    {
        void Add(NurseryType nurseryType);
        /// <summary>
        /// The token lets callers cancel the pending add.
        /// </summary>
        Task AddAsync(NurseryType nurseryType, CancellationToken cancellationToken);
    }
}
