/*
 * Builds a new screening-information model and sets each of its properties from the given
 * instance, so the caller gets a separate object that carries the same Id, work-list state, risk
 * and comment flags, per-ear result and test ID for every screening type, and the Created and
 * Modified values.
 */
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Service that implements logic for cloning patient screening information.
    /// </summary>
    internal class ClonePatientScreeningInformationService : IClonePatientScreeningInformationService
    {
        /// <summary>
        /// Clones the patient screening information.
        /// </summary>
        /// <param name="patientScreeningInformation">Patient screening information to clone.</param>
        public Model.PatientScreeningInformation Clone(Model.PatientScreeningInformation patientScreeningInformation)
        {
            // There is no null check, so a null argument fails with a NullReferenceException at
            // the first property read. Only the properties named here reach the clone; a property
            // added to the model later keeps its default value in the clone until it is added to
            // this list. Each assignment copies what the getter returns, so a reference-type value
            // ends up shared by both objects rather than duplicated.
            var clonedPatientScreeningInformation = new Model.PatientScreeningInformation
            {
                Id = patientScreeningInformation.Id,
                IsPatientComplete = patientScreeningInformation.IsPatientComplete,
                IsOnWorkingList = patientScreeningInformation.IsOnWorkingList,
                WorkListRemovalReason = patientScreeningInformation.WorkListRemovalReason,
                WorkListChangeTimestamp = patientScreeningInformation.WorkListChangeTimestamp,
                WorkListChangeUserId = patientScreeningInformation.WorkListChangeUserId,
                OverallRiskIndicator = patientScreeningInformation.OverallRiskIndicator,
                HasComments = patientScreeningInformation.HasComments,
                LeftEarAbrScreeningResult = patientScreeningInformation.LeftEarAbrScreeningResult,
                LeftEarAbrScreeningTestId = patientScreeningInformation.LeftEarAbrScreeningTestId,
                RightEarAbrScreeningResult = patientScreeningInformation.RightEarAbrScreeningResult,
                RightEarAbrScreeningTestId = patientScreeningInformation.RightEarAbrScreeningTestId,
                LeftEarDpoaeScreeningResult = patientScreeningInformation.LeftEarDpoaeScreeningResult,
                LeftEarDpoaeScreeningTestId = patientScreeningInformation.LeftEarDpoaeScreeningTestId,
                RightEarDpoaeScreeningResult = patientScreeningInformation.RightEarDpoaeScreeningResult,
                RightEarDpoaeScreeningTestId = patientScreeningInformation.RightEarDpoaeScreeningTestId,
                LeftEarTeoaeScreeningResult = patientScreeningInformation.LeftEarTeoaeScreeningResult,
                LeftEarTeoaeScreeningTestId = patientScreeningInformation.LeftEarTeoaeScreeningTestId,
                RightEarTeoaeScreeningResult = patientScreeningInformation.RightEarTeoaeScreeningResult,
                RightEarTeoaeScreeningTestId = patientScreeningInformation.RightEarTeoaeScreeningTestId,
                LeftEarAssrScreeningResult = patientScreeningInformation.LeftEarAssrScreeningResult,
                LeftEarAssrScreeningTestId = patientScreeningInformation.LeftEarAssrScreeningTestId,
                RightEarAssrScreeningResult = patientScreeningInformation.RightEarAssrScreeningResult,
                RightEarAssrScreeningTestId = patientScreeningInformation.RightEarAssrScreeningTestId,
                LeftEarAepsScreeningResult = patientScreeningInformation.LeftEarAepsScreeningResult,
                LeftEarAepsScreeningTestId = patientScreeningInformation.LeftEarAepsScreeningTestId,
                RightEarAepsScreeningResult = patientScreeningInformation.RightEarAepsScreeningResult,
                RightEarAepsScreeningTestId = patientScreeningInformation.RightEarAepsScreeningTestId,
                Created = patientScreeningInformation.Created,
                Modified = patientScreeningInformation.Modified
            };
            // The returned object is a different instance from the argument, so assigning its
            // properties does not change the original.
            return clonedPatientScreeningInformation;
        }
    }
}
