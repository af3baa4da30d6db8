namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations
{
    /// <summary>
    /// Deletes the predefined tag associations of a reference.
    /// </summary>
    public interface IDeletePredefinedTagAssociationDataAccessService
    {
        void DeleteByReferenceId(Guid referenceId);
        Task DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken);
    }
}
