/*
 * Seeds data using the seed provider identified by the given Guid.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface ISeedDataService
    {
        Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken);
    }
}
