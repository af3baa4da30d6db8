/*
 * Declares how patient screening records are written. Add and update take a whole record, while
 * the worklist update takes only a patient id and the worklist fields, so worklist status can
 * change without sending a full record. Each operation has a synchronous form and a Task form that
 * also takes a CancellationToken. Results are a bool with a nullable Guid, and the worklist update
 * adds a DateTime to that pair.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation
{
    /// <summary>
    /// Adds or updates patient screening information and worklist status.
    /// </summary>
    public interface ISavePatientScreeningInformationService
    {
        (bool, Guid?) AddPatientScreeningInformation(PatientManagement.Model.PatientScreeningInformation patientScreeningInformation);

        /// <summary>
        /// Takes the same record and returns the same (bool, Guid?) pair as the synchronous add,
        /// wrapped in a Task.
        /// </summary>
        Task<(bool, Guid?)> AddPatientScreeningInformationAsync(
            PatientManagement.Model.PatientScreeningInformation patientScreeningInformation,
            CancellationToken cancellationToken);

        (bool, Guid?) UpdatePatientScreeningInformation(PatientManagement.Model.PatientScreeningInformation patientScreeningInformation);

        /// <summary>
        /// Like the add pair, the update pair takes a full record, and the Guid in its result is
        /// nullable, so callers must handle a missing value.
        /// </summary>
        Task<(bool, Guid?)> UpdatePatientScreeningInformationAsync(
            PatientManagement.Model.PatientScreeningInformation patientScreeningInformation,
            CancellationToken cancellationToken);

        (bool, Guid?, DateTime) UpdatePatientWorkListStatus( 
            Guid patientId,
            bool isPatientOnWorkingList,
            int? workListRemovalReason,
            DateTime workListModificationTimestamp,
            DateTime lastModifiedDateTime);

        /// <summary>
        /// The returned DateTime is a timestamp set by the update.
        /// </summary>
        Task<(bool, Guid?, DateTime)> UpdatePatientWorkListStatusAsync(
            Guid patientId,
            bool isPatientOnWorkingList,
            int? workListRemovalReason,
            DateTime workListModificationTimestamp,
            DateTime lastModifiedDateTime,
            CancellationToken cancellationToken);
    }
}
