/*
 * Evaluates a batch of patient ids in one call, sync or cancellable async, and reports through a
 * DtoBusinessEntity.
 */
using QuareVel.Dto;

namespace QuareVel.PatientManagement.Contracts.Services.PatientComment;

public interface IEvaluateOverallPatientCommentService
{
    DtoBusinessEntity Evaluate(IEnumerable<Guid> patientIds);

    Task<DtoBusinessEntity> EvaluateAsync(
        IEnumerable<Guid> patientIds,
        CancellationToken cancellationToken);
}
