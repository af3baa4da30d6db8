/*
 * Groups shared initialization steps: preparing the data store, checking the tracking system
 * state, and seeding components and data. Each asynchronous step takes the configuration and a
 * cancellation token.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IInitializeCommonApplicationService
    {
        Task InitializeDataStoreAsync(Model.ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken);

        /// <summary>
        /// Takes no configuration, so its answer cannot depend on the one passed to the other
        /// methods.
        /// </summary>
        bool IsCurrentTrackingSystemEmpty();

        /// <summary>
        /// Unlike the emptiness check above, this check is tied to the configuration passed in.
        /// </summary>
        bool IsCurrentTrackingSystemChanged(Model.ApplicationInitializationConfiguration applicationInitializationConfiguration);

        Task InitializeSeedComponentAsync(Model.ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken);

        Task InitializeSeedDataAsync(Model.ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken);
    }
}
