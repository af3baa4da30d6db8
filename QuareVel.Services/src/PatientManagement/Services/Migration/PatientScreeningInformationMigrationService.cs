/*
 * Decides whether the work-list state of an external patient screening record should be imported,
 * and builds the record to store. With no existing record, the factory creates a new one for the
 * external Id. With both records present, the existing one is cloned and updated only when the
 * date-time provider finds the external work-list change timestamp later. In either import case
 * four work-list fields come from the external record; every other case returns (false, null).
 */
using System;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Migration;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.Migration
{
    internal class PatientScreeningInformationMigrationService : IMigratePatientScreeningInformationService
    {
        private readonly IProvidePatientScreeningInformationFactoryService _patientScreeningInformationFactoryService;
        private readonly IClonePatientScreeningInformationService _clonePatientScreeningInformationService;
        private readonly IProvideDateTimeInformation _dateTimeProviderService;

        public PatientScreeningInformationMigrationService(IProvidePatientScreeningInformationFactoryService patientScreeningInformationFactoryService,
                                                           IClonePatientScreeningInformationService clonePatientScreeningInformationService,
                                                           IProvideDateTimeInformation dateTimeProviderService)
        {
            // Each dependency is checked at construction, so a missing one fails here with
            // ArgumentNullException and not later inside MigrateWorkListStatus.
            _patientScreeningInformationFactoryService = patientScreeningInformationFactoryService ?? throw new ArgumentNullException(nameof(patientScreeningInformationFactoryService));
            _clonePatientScreeningInformationService   = clonePatientScreeningInformationService   ?? throw new ArgumentNullException(nameof(clonePatientScreeningInformationService));
            _dateTimeProviderService                   = dateTimeProviderService                   ?? throw new ArgumentNullException(nameof(dateTimeProviderService));
        }

        public MigrationResult<(bool isImportPossible, Model.PatientScreeningInformation patientScreeningInformation)>
            MigrateWorkListStatus(Model.PatientScreeningInformation existingPatientScreeningInformation,
                                  Model.PatientScreeningInformation externalPatientScreeningInformation)
        {
            // These element names differ from the declared return type, but tuple names do not
            // affect conversion. The default (false, null) is returned when the external record is
            // null, or when IsLarger does not find the external timestamp later than the existing
            // one.
            var result = new MigrationResult<(bool ShouldBeUpdated, Model.PatientScreeningInformation PatientScreeningInformation)>
                             {
                                 Result = (false, null)
                             };

            if (existingPatientScreeningInformation == null && externalPatientScreeningInformation != null)
            {
                // The new record takes its Id from the external record; properties other than the
                // four copied below keep whatever values the factory assigns.
                var newPatientScreeningInformation = _patientScreeningInformationFactoryService.Create(externalPatientScreeningInformation.Id);

                newPatientScreeningInformation.IsOnWorkingList            = externalPatientScreeningInformation.IsOnWorkingList;
                newPatientScreeningInformation.WorkListChangeUserId       = externalPatientScreeningInformation.WorkListChangeUserId;
                newPatientScreeningInformation.WorkListRemovalReason      = externalPatientScreeningInformation.WorkListRemovalReason;
                newPatientScreeningInformation.WorkListChangeTimestamp    = externalPatientScreeningInformation.WorkListChangeTimestamp;
                result.Result                                             = (true, newPatientScreeningInformation);
            }
            else if (existingPatientScreeningInformation != null && externalPatientScreeningInformation != null &&
                     _dateTimeProviderService.IsLarger(externalPatientScreeningInformation.WorkListChangeTimestamp,
                                                       existingPatientScreeningInformation.WorkListChangeTimestamp))
            {
                // The updates are written to the object Clone returns, not through the
                // existingPatientScreeningInformation reference, and that object is handed back to
                // the caller to store.
                var newPatientScreeningInformation = _clonePatientScreeningInformationService.Clone(existingPatientScreeningInformation);

                newPatientScreeningInformation.IsOnWorkingList         = externalPatientScreeningInformation.IsOnWorkingList;
                newPatientScreeningInformation.WorkListChangeUserId    = externalPatientScreeningInformation.WorkListChangeUserId;
                newPatientScreeningInformation.WorkListRemovalReason   = externalPatientScreeningInformation.WorkListRemovalReason;
                // After this, the record carries the timestamp of the imported change, and a later
                // migration compares against that value through IsLarger.
                newPatientScreeningInformation.WorkListChangeTimestamp = externalPatientScreeningInformation.WorkListChangeTimestamp;
                result.Result                                          = (true, newPatientScreeningInformation);
            }

            return result;
        }
    }
}
