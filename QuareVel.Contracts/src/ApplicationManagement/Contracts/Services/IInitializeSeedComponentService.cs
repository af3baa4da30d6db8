/*
 * Single asynchronous entry point for seeding components from an initialization configuration.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IInitializeSeedComponentService
    {
        Task InitializeSeedComponentAsync(Model.ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken);
    }
}
