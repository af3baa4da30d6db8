/*
 * Declares how the combined results of sequenced audiology tests are saved, blocking or
 * asynchronously with cancellation.
 */
using QuareVel.Dto.PatientManagement;

namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults
{
    /// <summary>
    /// Saves the combined results of sequenced audiology tests.
    /// </summary>
    public interface ISaveSequencedAudiologyTestResultDataAccessService
    {
        /// <summary>
        /// Saves a whole list of combined result DTOs in one call and returns nothing to the
        /// caller.
        /// </summary>
        void Save(IEnumerable<DtoCombinedAudiologyTestResult> dtoCombinedAudiologyTestResultList);
        Task SaveAsync(IEnumerable<DtoCombinedAudiologyTestResult> dtoCombinedAudiologyTestResultList, CancellationToken cancellationToken);
    }
}
