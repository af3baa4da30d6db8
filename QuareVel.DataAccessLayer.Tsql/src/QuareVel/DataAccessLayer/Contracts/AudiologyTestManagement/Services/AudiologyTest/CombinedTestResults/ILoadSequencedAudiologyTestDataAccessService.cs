/*
 * Declares how the audiology tests of test sequences are loaded, blocking or asynchronously with
 * cancellation.
 */
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults
{
    /// <summary>
    /// Loads the audiology tests of test sequences.
    /// </summary>
    public interface ILoadSequencedAudiologyTestDataAccessService
    {
        /// <summary>
        /// Takes many sequence IDs at once and returns their tests as one flat sequence, not
        /// grouped.
        /// </summary>
        IEnumerable<AudiologyTestInformation> LoadBySequenceIds(IEnumerable<Guid> sequenceIds);
        Task<IEnumerable<AudiologyTestInformation>> LoadBySequenceIdsAsync(IEnumerable<Guid> sequenceIds, CancellationToken cancellationToken);
    }
}
