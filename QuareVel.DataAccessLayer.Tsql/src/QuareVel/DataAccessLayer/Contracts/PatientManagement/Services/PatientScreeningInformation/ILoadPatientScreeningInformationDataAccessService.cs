/*
 * Defines how to load the screening information of many patients at once, from a collection of
 * patient ids, either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Loads the screening information of patients.
    /// </summary>
    public interface ILoadPatientScreeningInformationDataAccessService
    {
        /// <summary>
        /// The model type is fully qualified because the enclosing namespace segment shares its
        /// name.
        /// </summary>
        IEnumerable<QuareVel.PatientManagement.Model.PatientScreeningInformation> Load(IEnumerable<Guid> patientIds);
        Task<IEnumerable<QuareVel.PatientManagement.Model.PatientScreeningInformation>> LoadAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
