/*
 * Read contract for PatientRiskIndicator records, looked up either by risk indicator ids or by
 * patient ids, each with a synchronous and a cancellable async form. Results come wrapped in
 * DtoBusinessResultEntities rather than as a bare sequence.
 */
using QuareVel.Dto;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface ILoadPatientRiskIndicatorListService
{
    DtoBusinessResultEntities<PatientRiskIndicator> LoadByRiskIndicatorIds(IEnumerable<Guid> riskIndicatorIds);

    Task<DtoBusinessResultEntities<PatientRiskIndicator>> LoadByRiskIndicatorIdsAsync(IEnumerable<Guid> riskIndicatorIds, CancellationToken cancellationToken);

    DtoBusinessResultEntities<PatientRiskIndicator> LoadByPatientIds(IEnumerable<Guid> patientIds);

    Task<DtoBusinessResultEntities<PatientRiskIndicator>> LoadByPatientIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
}
