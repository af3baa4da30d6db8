/*
 * Declares how a new audiology test record is stored, blocking or asynchronously with
 * cancellation.
 */
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest
{
    /// <summary>
    /// Stores new audiology test records.
    /// </summary>
    public interface IAddAudiologyTestInformationDataAccessService
    {
        /// <summary>
        /// Stores one test per call, so storing several means calling it once per test.
        /// </summary>
        void Add(AudiologyTestInformation audiologyTestInformation);
        Task AddAsync(AudiologyTestInformation audiologyTestInformation, CancellationToken cancellationToken);
    }
}
