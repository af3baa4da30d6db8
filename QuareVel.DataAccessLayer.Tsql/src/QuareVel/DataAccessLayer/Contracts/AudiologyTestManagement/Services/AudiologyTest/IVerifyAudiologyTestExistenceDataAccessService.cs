namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest
{
    /// <summary>
    /// Returns those of the given audiology test IDs that are stored.
    /// </summary>
    public interface IVerifyAudiologyTestExistenceDataAccessService
    {
        IEnumerable<Guid> VerifyExistenceByAudiologyTestId(IEnumerable<Guid> audiologyTestIds);
        Task<IEnumerable<Guid>> VerifyExistenceByAudiologyTestIdAsync(IEnumerable<Guid> audiologyTestIds, CancellationToken cancellationToken);
    }
}
