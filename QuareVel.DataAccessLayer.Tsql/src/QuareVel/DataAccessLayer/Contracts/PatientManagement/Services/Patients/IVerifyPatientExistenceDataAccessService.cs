using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients
{
    /// <summary>
    /// Returns those of the given patient ids that exist.
    /// </summary>
    public interface IVerifyPatientExistenceDataAccessService
    {
        IEnumerable<Guid> VerifyExistenceByPatientId(IEnumerable<Guid> patientIds);
        Task<IEnumerable<Guid>> VerifyExistenceByPatientIdAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
