namespace QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services
{
    /// <summary>
    /// Returns those of the given free text comment IDs that are stored.
    /// </summary>
    public interface IVerifyFreeTextCommentExistenceDataAccessService
    {
        IEnumerable<Guid> VerifyExistenceByFreeTextCommentId(IEnumerable<Guid> freeTextCommentIds);
        Task<IEnumerable<Guid>> VerifyExistenceByFreeTextCommentIdAsync(IEnumerable<Guid> freeTextCommentIds, CancellationToken cancellationToken);
    }
}
