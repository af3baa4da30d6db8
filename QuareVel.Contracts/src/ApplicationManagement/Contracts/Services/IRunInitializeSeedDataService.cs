/*
 * Runs one data seeding service by Guid, using a seed provider also chosen by Guid.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IRunInitializeSeedDataService
    {
        Task RunSeedDataAsync(Guid dataSeedingServiceId, Guid seedProviderServiceId, CancellationToken cancellationToken);
    }
}
