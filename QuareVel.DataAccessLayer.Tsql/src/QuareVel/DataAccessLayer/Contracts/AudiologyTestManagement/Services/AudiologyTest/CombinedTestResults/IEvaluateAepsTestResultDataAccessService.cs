namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults
{
    /// <summary>
    /// Evaluates the combined AEPS (ABR and ASSR) test results of patients.
    /// </summary>
    public interface IEvaluateAepsTestResultDataAccessService : IEvaluateCombinedTestTypeTestResultDataAccessService
    {
    }
}
