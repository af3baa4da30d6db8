/*
 * Runs one component seeding service chosen by its Guid, using a seed provider chosen by a second
 * Guid, under the given initialization configuration.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IRunInitializeSeedComponentService
    {
        Task RunSeedComponentAsync(Guid componentSeedingServiceId,
                                   Guid seedProviderServiceId,
                                   Model.ApplicationInitializationConfiguration applicationInitializationConfiguration,
                                   CancellationToken cancellationToken);
    }
}
