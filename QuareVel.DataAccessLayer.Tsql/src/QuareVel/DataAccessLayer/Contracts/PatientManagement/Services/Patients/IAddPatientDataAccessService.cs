/*
 * Defines a synchronous and an asynchronous way to store one new Patient through the data access
 * layer.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients
{
    /// <summary>
    /// Adds a patient.
    /// </summary>
    public interface IAddPatientDataAccessService
    {
        void Add(Patient patient);
        /// <summary>
        /// The token lets callers cancel the pending add.
        /// </summary>
        Task AddAsync(Patient patient, CancellationToken cancellationToken);
    }
}
