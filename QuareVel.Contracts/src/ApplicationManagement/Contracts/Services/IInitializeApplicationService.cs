/*
 * Contract for asynchronous application initialization from a configuration, plus a synchronous
 * read of the tracking system state for that same configuration.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IInitializeApplicationService
    {
        Task InitializeAsync(Model.ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken);

        Model.CurrentTrackingSystemState GetCurrentTrackingSystemState(Model.ApplicationInitializationConfiguration applicationInitializationConfiguration);
    }
}
