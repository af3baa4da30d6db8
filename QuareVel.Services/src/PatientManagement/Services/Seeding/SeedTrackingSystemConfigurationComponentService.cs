/*
 * Seeds the tracking system configuration at application start-up, inside one transaction on the
 * configurations data store. SeedAsync checks for a tracking configuration seeder under the given
 * seed provider id; when there is one, it builds the configuration from the initialization
 * settings and saves it. With no seeder it returns early, and the finally block still commits the
 * empty transaction. On any exception, it logs, rolls back and rethrows.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.PatientManagement.Services.Seeding;

internal class SeedTrackingSystemConfigurationComponentService : ISeedComponentService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ISaveConfigurationService<TrackingSystemConfiguration> _saveConfigurationService;

    public SeedTrackingSystemConfigurationComponentService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ISaveConfigurationService<TrackingSystemConfiguration> saveConfigurationService)
    {
        // The log factory is checked explicitly because only the logger it creates is stored.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _saveConfigurationService = saveConfigurationService ?? throw new ArgumentNullException(nameof(saveConfigurationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// The work happens synchronously before the completed task is returned, so errors are thrown
    /// from this call itself.
    /// </summary>
    public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
    {       
        if ( applicationInitializationConfiguration == null )
            throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

        //Caution: Transaction management has to be kept as an inline code snippet in order to keep the LoggerCallInformation.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
        // The transaction opens before the try, so a failure to open it triggers neither commit
        // nor rollback.
        dataStoreService.StartTransaction(null);
        // Cleared only by the catch blocks; the finally block commits while it is still true.
        var success = true;
        try
        {
            //Tracking System configuration
            if(!_typeResolverService.IsResolvable<IProvideComponentSeedService<TrackingSystemConfiguration>>(seedProviderServiceId))
                return Task.CompletedTask;

            // The IsResolvable check above guarantees this resolve is asked only for a registered
            // seeder.
            var seedTrackingSystemConfigurationService = _typeResolverService.Resolve<IProvideComponentSeedService<TrackingSystemConfiguration>>(seedProviderServiceId);
            var localConfiguration = seedTrackingSystemConfigurationService.Get(applicationInitializationConfiguration);

            // The save belongs to the open transaction and becomes permanent only through the
            // commit in finally.
            _saveConfigurationService.Save(localConfiguration);
        }
        catch (DataStoreException dataStoreException)
        {
            // Data store exceptions are caught before the general handler so they are logged with
            // their own message.
            _logger.Error(dataStoreException, "Data store failure while seeding TrackingSystemConfiguration component.");
            success = false;
            throw;
        }
        catch (Exception systemException)
        {
            _logger.Error(systemException, "Failure while seeding TrackingSystemConfiguration component.");
            success = false;
            // A bare throw rethrows the same exception unchanged after it has been logged.
            throw;
        }
        finally
        {
            // The rollback finishes before the exception propagates, and the commit also runs on
            // the early return.
            if (!success)
                dataStoreService.Rollback();
            else
                dataStoreService.Commit();
        }

        return Task.CompletedTask;
    }
}
