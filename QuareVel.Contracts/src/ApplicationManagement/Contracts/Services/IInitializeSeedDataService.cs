/*
 * Single asynchronous entry point for seeding data; it takes no configuration.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IInitializeSeedDataService
    {
        Task InitializeSeedDataAsync(CancellationToken cancellationToken);
    }
}
