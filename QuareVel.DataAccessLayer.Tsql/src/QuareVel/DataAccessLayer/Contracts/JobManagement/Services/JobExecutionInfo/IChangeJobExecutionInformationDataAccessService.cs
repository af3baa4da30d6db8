/*
 * Contract for updating an existing job execution record, offered both as a blocking call and as
 * an awaitable one.
 */
using QuareVel.JobManagement;

namespace QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Changes job execution information.
    /// </summary>
    public interface IChangeJobExecutionInformationDataAccessService
    {
        void Change(JobExecutionInformation jobExecutionInformation);
        /// <summary>
        /// The token lets callers request cancellation of the update.
        /// </summary>
        Task ChangeAsync(JobExecutionInformation jobExecutionInformation, CancellationToken cancellationToken);
    }
}
