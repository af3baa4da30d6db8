using QuareVel.Dto.PatientManagement;

namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults
{
    /// <summary>
    /// Evaluates the combined result per ear of the sequenced tests of patients.
    /// </summary>
    public interface IEvaluateCombinedTestTypeTestResultDataAccessService
    {
        IEnumerable<DtoCombinedAudiologyTestResult> Evaluate(IEnumerable<(Guid PatientId, IEnumerable<Guid> SequenceGroupIds)> patientWithSequenceGroupIds);
        Task<IEnumerable<DtoCombinedAudiologyTestResult>> EvaluateAsync(IEnumerable<(Guid PatientId, IEnumerable<Guid> SequenceGroupIds)> patientWithSequenceGroupIds, CancellationToken cancellationToken);
    }
}
