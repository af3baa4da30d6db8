/*
 * Turns one patient screening overview into display text, either a full summary or a summary of
 * the name alone.
 */
using QuareVel.ANNA.Dto.PatientManagement.Results;

namespace QuareVel.ANNA.Services.Contracts.PatientManagement;

public interface IProvideDtoPatientScreeningOverviewSummaryService
{
    string GetPatientSummary(DtoPatientScreeningOverview patientScreeningOverView);

    string GetPatientNameSummary(DtoPatientScreeningOverview patientScreeningOverView);
}
