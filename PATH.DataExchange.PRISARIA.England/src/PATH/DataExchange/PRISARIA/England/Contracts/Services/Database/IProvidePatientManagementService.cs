using PATH.DataExchange.PRISARIA.England.Services.Export;
using System.Collections.Generic;
using System.Threading;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;

/// <summary>
/// An interface describes a service to handle data exchanges with database tables of Exam-RM with patients.
/// </summary>
public interface IProvidePatientManagementService
{
    /// <summary>
    /// Reads the Exam-RM database for exportable patients.
    /// </summary>
    /// <param name="patientsHavingNoTestsStorage">A set to store the ids of patients having no test result.</param>
    /// <param name="cancellationToken">The cancellation token that may be used to abort the operation.</param>
    /// <returns>A result enumerable providing the exportable patients.</returns>
    IAsyncEnumerable<LocalExportPatientCandidate> RetrieveExportPatientCandidates(ISet<Guid> patientsHavingNoTestsStorage, CancellationToken cancellationToken);
    /// <summary>
    /// Deletes the tests of the patient with the given testIds.
    /// </summary>
    /// <param name="testIds">The enumerable test id to delete.</param>
    int DeleteTests(ISet<Guid> testIds);

    /// <summary>
    /// Deletes the patient with the given guid if the patient does not has any tests.
    /// </summary>
    /// <param name="patientId">The given guid of a <see cref="QuareVel.PatientManagement.Model.Patient"/></param>
    /// <returns>The deletion status</returns>
    bool DeletePatientHavingNoTests(Guid patientId);

    /// <summary>
    /// Updates patient screening information upon successful data exchange.
    /// </summary>
    /// <param name="patientId">The selected patient guid</param>
    /// <returns>Status</returns>
    bool UpdatePatientScreeningInformation(Guid patientId);
}
