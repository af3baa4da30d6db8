/*
 * One method takes an existing and an external PatientScreeningInformation and returns a
 * MigrationResult wrapping a bool flag and a screening record.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.Migration
{
    public interface IMigratePatientScreeningInformationService
    {
        MigrationResult<(bool isImportPossible, PatientManagement.Model.PatientScreeningInformation patientScreeningInformation)> MigrateWorkListStatus(
            PatientManagement.Model.PatientScreeningInformation existingPatientScreeningInformation,
            PatientManagement.Model.PatientScreeningInformation externalPatientScreeningInformation);
    }
}
