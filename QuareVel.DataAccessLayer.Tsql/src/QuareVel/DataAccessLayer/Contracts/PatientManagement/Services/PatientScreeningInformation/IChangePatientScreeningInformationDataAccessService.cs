using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Changes the screening information of a patient and its work list state.
    /// </summary>
    public interface IChangePatientScreeningInformationDataAccessService
    {
        void ChangePatientScreeningInformation(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation);
        Task ChangePatientScreeningInformationAsync(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken);

        /// <summary>Sets the work list state of a patient and returns the new modification date.</summary>
        DateTime UpdatePatientWorkListState(Guid patientId, bool isPatientOnWorkingList, Guid? workListChangedByUserId, int workListRemovalReason, DateTime workListModificationTimestamp, DateTime lastModificationDate);
        Task<DateTime> UpdatePatientWorkListStateAsync(Guid patientId, bool isPatientOnWorkList, Guid? workListChangedByUserId, int workListRemovalReason, DateTime workListModificationTimestamp, DateTime lastModificationDate, CancellationToken cancellationToken);
    }
}
