/*
 * Takes an existing and an alien DtoPatientInformation and returns a MigrationResult of bool.
 */
using QuareVel.Dto.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services.Migration;

public interface IMigrateTrackingPatientService
{
    MigrationResult<bool> Migrate(
        DtoPatientInformation existingDtoPatientInformation,
        DtoPatientInformation alienDtoPatientInformationService);
}
