/*
 * Defines three ways to load AudiologyTestInformation: every test of one patient, one test by its
 * id, or several tests by their ids. Each lookup comes as a synchronous and an asynchronous pair.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest
{
    /// <summary>
    /// Loads the audiology tests of patients.
    /// </summary>
    public interface ILoadPatientAudiologyTestDataAccessService
    {
        /// <summary>
        /// Selects by the patient's id and returns all of that patient's tests as a sequence.
        /// </summary>
        IEnumerable<AudiologyTestInformation> LoadPatientAudiologyTestsByPatientId(Guid patientId);
        Task<IEnumerable<AudiologyTestInformation>> LoadPatientAudiologyTestsByPatientIdAsync(Guid patientId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns one AudiologyTestInformation rather than a sequence; the return type is not
        /// marked nullable.
        /// </summary>
        AudiologyTestInformation LoadPatientAudiologyTestById(Guid audiologyTestInformationId);
        Task<AudiologyTestInformation> LoadPatientAudiologyTestByIdAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken);

        /// <summary>
        /// The batch form of the single-id lookup, taking a collection of test ids in one call.
        /// </summary>
        IEnumerable<AudiologyTestInformation> LoadPatientAudiologyTestByIds(IEnumerable<Guid> audiologyTestInformationIds);
        Task<IEnumerable<AudiologyTestInformation>> LoadPatientAudiologyTestByIdsAsync(IEnumerable<Guid> audiologyTestInformationIds, CancellationToken cancellationToken);
    }
}
