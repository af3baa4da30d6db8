/*
 * Seeds one component using the seed provider identified by Guid and the initialization
 * configuration.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface ISeedComponentService
    {
        Task SeedAsync(Guid seedProviderServiceId, Model.ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken);
    }
}
