using QuareVel.JobManagement;

namespace QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Loads the latest execution information of a job.
    /// </summary>
    public interface ILoadJobExecutionInformationDataAccessService
    {
        JobExecutionInformation LoadLatest(Guid jobSignature, string jobVersion);
        Task<JobExecutionInformation> LoadLatestAsync(Guid jobSignature, string jobVersion, CancellationToken cancellationToken);
    }
}
