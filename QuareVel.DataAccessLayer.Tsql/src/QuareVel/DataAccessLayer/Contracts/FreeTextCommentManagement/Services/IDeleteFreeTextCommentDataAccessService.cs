namespace QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services
{
    /// <summary>
    /// Deletes free text comments by ID or by reference.
    /// </summary>
    public interface IDeleteFreeTextCommentDataAccessService
    {
        void Delete(Guid freeTextCommentId);
        Task DeleteAsync(Guid freeTextCommentId, CancellationToken cancellationToken);
        void DeleteByReferenceId(Guid referenceId);
        Task DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken);
    }
}
