namespace QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services
{
    /// <summary>
    /// Deletes the resource translations of a resource, all or of one culture.
    /// </summary>
    public interface IDeleteResourceSetDataAccessService
    {
        void DeleteResource(string resourceName);
        Task DeleteResourceAsync(string resourceName, CancellationToken cancellationToken);
        void DeleteResourceByCulture(string resourceName, string culture);
        Task DeleteResourceByCultureAsync(string resourceName, string culture, CancellationToken cancellationToken);
    }
}
