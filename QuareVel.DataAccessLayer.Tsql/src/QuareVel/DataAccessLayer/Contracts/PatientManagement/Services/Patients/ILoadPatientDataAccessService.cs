/*
 * Contract for loading patients by id, offered as a blocking call and as an awaitable call; both
 * take the same id sequence.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients
{
    /// <summary>
    /// Loads patients by their ids.
    /// </summary>
    public interface ILoadPatientDataAccessService
    {
        IEnumerable<Patient> LoadByIds(IEnumerable<Guid> patientIds);
        /// <summary>
        /// The awaitable form also takes a token that lets the caller cancel the load.
        /// </summary>
        Task<IEnumerable<Patient>> LoadByIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
