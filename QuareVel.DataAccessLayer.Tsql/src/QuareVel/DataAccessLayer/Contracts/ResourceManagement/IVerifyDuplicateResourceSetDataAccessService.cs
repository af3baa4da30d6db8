namespace QuareVel.DataAccessLayer.Contracts.ResourceManagement
{
    /// <summary>
    /// Verifies whether another resource translation has the same resource set, culture and name.
    /// </summary>
    public interface IVerifyDuplicateResourceSetDataAccessService
    {
        bool IsResourceSetDuplicate(string resourceSetName, string culture, string resourceName, int ownerResourceId);
        Task<bool> IsResourceSetDuplicateAsync(string resourceSetName, string culture, string resourceName, int ownerResourceId, CancellationToken cancellationToken);
    }
}
