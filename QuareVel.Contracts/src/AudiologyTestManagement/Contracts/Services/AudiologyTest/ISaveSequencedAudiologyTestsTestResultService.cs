using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Save sequenced audiology test results service.
    /// </summary>
    public interface ISaveSequencedAudiologyTestsTestResultService
    {
        /// <summary>
        /// Save test results. 
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information</param>
        /// <returns>Save result dto</returns>
        DtoBusinessEntity SaveTestResults(IEnumerable<DtoCombinedAudiologyTestResult> audiologyTestInformation);

        /// <summary>
        /// Asynchronous form of SaveTestResults for a sequence of combined results, returning a
        /// single result object for the whole set.
        /// </summary>
        Task<DtoBusinessEntity> SaveTestResultsAsync(IEnumerable<DtoCombinedAudiologyTestResult> audiologyTestInformation,
                                                     CancellationToken cancellationToken);
    }
}
