/*
 * Contract that evaluates an overall risk indicator over a set of patient ids, returning a
 * DtoBusinessEntity, synchronously or asynchronously.
 */
using QuareVel.Dto;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface IEvaluateOverallPatientRiskIndicatorService
{
    DtoBusinessEntity Evaluate(IEnumerable<Guid> patientIds);

    Task<DtoBusinessEntity> EvaluateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
}
