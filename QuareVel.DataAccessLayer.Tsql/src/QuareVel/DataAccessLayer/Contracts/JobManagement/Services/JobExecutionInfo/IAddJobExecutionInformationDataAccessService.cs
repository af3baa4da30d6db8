/*
 * Contract for storing a new job execution record, offered both as a blocking call and as an
 * awaitable one.
 */
using QuareVel.JobManagement;

namespace QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Stores new job execution information.
    /// </summary>
    public interface IAddJobExecutionInformationDataAccessService
    {
        void Add(JobExecutionInformation jobExecutionInformation);
        /// <summary>
        /// Takes a token so that callers can request cancellation of the store.
        /// </summary>
        Task AddAsync(JobExecutionInformation jobExecutionInformation, CancellationToken cancellationToken);
    }
}
