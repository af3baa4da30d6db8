/*
 * Contract that builds a summary string for one patient risk indicator from the record, the
 * patient's information, the indicator's translations and a language string.
 */
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface IProvidePatientRiskIndicatorSummaryService
{
    string Get(PatientRiskIndicator patientRiskIndicator, DtoPatientInformation dtoPatientInformation, DtoRiskIndicatorTranslations dtoRiskIndicatorTranslation, string language);
}
