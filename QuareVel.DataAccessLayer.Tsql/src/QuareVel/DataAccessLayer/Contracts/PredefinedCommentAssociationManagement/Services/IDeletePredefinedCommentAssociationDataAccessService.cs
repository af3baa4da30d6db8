namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services
{
    /// <summary>
    /// Deletes predefined comment associations by ID or by reference.
    /// </summary>
    public interface IDeletePredefinedCommentAssociationDataAccessService
    {
        void Delete(Guid predefinedCommentAssociationId);
        Task DeleteAsync(Guid predefinedCommentAssociationId, CancellationToken cancellationToken);
        void DeleteByReferenceId(Guid referenceId);
        Task DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken);
    }
}
