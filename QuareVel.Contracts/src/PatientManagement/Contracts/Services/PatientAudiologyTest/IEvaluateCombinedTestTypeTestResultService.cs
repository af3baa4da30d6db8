/*
 * Takes pairs of a combined-test id and its relevant test ids, sets results for them, and reports
 * through a DtoBusinessEntity, sync or async.
 */
using QuareVel.Dto;

namespace QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;

public interface IEvaluateCombinedTestTypeTestResultService
{
    /// <summary>
    /// Each tuple links one combined-test audiology test information id to many relevant ones, and
    /// the whole batch goes in one call.
    /// </summary>
    DtoBusinessEntity Set(
        IEnumerable<(
            Guid CombinedTestPatientAudiologyTestAudiologyTestInformationId,
            IEnumerable<Guid> RelevantPatientAudiologyTestAudiologyTestInformationIds)> patientSequenceTest);

    Task<DtoBusinessEntity> SetAsync(
        IEnumerable<(
            Guid CombinedTestPatientAudiologyTestAudiologyTestInformationId,
            IEnumerable<Guid> RelevantPatientAudiologyTestAudiologyTestInformationIds)> patientSequenceTest,
        CancellationToken cancellationToken);
}
