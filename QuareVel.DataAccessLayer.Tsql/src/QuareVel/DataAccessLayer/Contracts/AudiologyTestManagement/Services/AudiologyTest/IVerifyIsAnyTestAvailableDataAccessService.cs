namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest
{
    /// <summary>
    /// Verifies whether any audiology test is stored.
    /// </summary>
    public interface IVerifyIsAnyTestAvailableDataAccessService
    {
        bool IsAnyAudiologyTestAvailable();
        Task<bool> IsAnyAudiologyTestAvailableAsync(CancellationToken cancellationToken);
    }
}
