/*
 * Defines a synchronous and an asynchronous way to delete one audiology test of a patient,
 * selected by the Guid of its AudiologyTestInformation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest
{
    /// <summary>
    /// Deletes an audiology test of a patient.
    /// </summary>
    public interface IDeletePatientAudiologyTestDataAccessService
    {
        void DeletePatientAudiologyTest(Guid audiologyTestInformationId);
        /// <summary>
        /// The token lets callers cancel the pending delete.
        /// </summary>
        Task DeletePatientAudiologyTestAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken);
    }
}
