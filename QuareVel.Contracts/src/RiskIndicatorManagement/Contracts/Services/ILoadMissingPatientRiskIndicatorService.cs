/*
 * Contract that takes a set of PatientRiskIndicator records and returns, as
 * DtoBusinessResultEntities, the missing ones, in a synchronous and a cancellable async form.
 */
using QuareVel.Dto;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface ILoadMissingPatientRiskIndicatorService
{
    DtoBusinessResultEntities<PatientRiskIndicator> GetMissingPatientRiskIndicators(IEnumerable<PatientRiskIndicator> patientRiskIndicators);

    Task<DtoBusinessResultEntities<PatientRiskIndicator>> GetMissingPatientRiskIndicatorsAsync(IEnumerable<PatientRiskIndicator> patientRiskIndicators, CancellationToken cancellationToken);
}
