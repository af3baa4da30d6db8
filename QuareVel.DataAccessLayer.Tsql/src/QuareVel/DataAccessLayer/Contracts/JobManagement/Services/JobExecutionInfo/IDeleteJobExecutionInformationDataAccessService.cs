namespace QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo
{
    /// <summary>
    /// Deletes the execution information of a job.
    /// </summary>
    public interface IDeleteJobExecutionInformationDataAccessService
    {
        void Delete(Guid jobId);
        Task DeleteAsync(Guid jobId, CancellationToken cancellationToken);
    }
}
