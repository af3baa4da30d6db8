namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest
{
    /// <summary>
    /// Records which audiology tests were exported to a data exchange system, and when.
    /// </summary>
    public interface ITrackExportedAudiologyTestDataAccessService
    {
        void TrackExportedAudiologyTestIds(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedAudiologyTestIds);
        Task TrackExportedAudiologyTestIdsAsync(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedAudiologyTestIds, CancellationToken cancellationToken);
    }
}
