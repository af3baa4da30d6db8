namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest
{
    /// <summary>
    /// Provides the date of the latest audiology test exported to a data exchange system.
    /// </summary>
    public interface IProvideLatestAudiologyTestExportDateDataAccessService
    {
        DateTime? GetLatest(Guid dataExchangeSystemId);
        Task<DateTime?> GetLatestAsync(Guid dataExchangeSystemId, CancellationToken cancellationToken);
    }
}
