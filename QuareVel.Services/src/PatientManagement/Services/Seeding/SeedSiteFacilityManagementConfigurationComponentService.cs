/*
 * Seeds the site facility management configuration at application start-up, inside one transaction
 * on the configurations data store. SeedAsync resolves a seeder for that configuration under the
 * given seed provider id, builds the configuration from the initialization settings and saves it.
 * If no such seeder is registered, it returns early and the empty transaction is still committed.
 * A failure is logged, the transaction is rolled back in the finally block and the exception is
 * rethrown.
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
using QuareVel.SiteManagement.Model;

namespace QuareVel.PatientManagement.Services.Seeding;

internal class SeedSiteFacilityManagementConfigurationComponentService : ISeedComponentService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ISaveConfigurationService<SiteFacilityManagementConfiguration> _saveConfigurationService;

    public SeedSiteFacilityManagementConfigurationComponentService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ISaveConfigurationService<SiteFacilityManagementConfiguration> saveConfigurationService)
    {
        // The log factory is used once, to create the logger, so it is validated separately rather
        // than stored.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _saveConfigurationService = saveConfigurationService ?? throw new ArgumentNullException(nameof(saveConfigurationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// No awaiting takes place; the seeding is done synchronously and a completed task is returned,
    /// so exceptions surface directly from this call.
    /// </summary>
    public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
    {
        if (applicationInitializationConfiguration == null)
            throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

        //Caution: Transaction management has to be kept as an inline code snippet in order to keep the LoggerCallInformation.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
        // Opening the transaction before the try means a failure to open it leaves nothing to
        // commit or roll back.
        dataStoreService.StartTransaction(null);
        // The finally block commits while this stays true and rolls back once a catch block has
        // cleared it.
        var success = true;
        try
        {
            //Site Facility System configuration
            if(!_typeResolverService.IsResolvable<IProvideComponentSeedService<SiteFacilityManagementConfiguration>>(seedProviderServiceId))
                return Task.CompletedTask;

            // Resolved only after the IsResolvable check has confirmed a seeder exists for this
            // provider id.
            var seedSiteManagementConfigurationService = _typeResolverService.Resolve<IProvideComponentSeedService<SiteFacilityManagementConfiguration>>(seedProviderServiceId);
            var localConfiguration = seedSiteManagementConfigurationService.Get(applicationInitializationConfiguration);

            // Saved within the open transaction; if the save throws, the finally block rolls back.
            _saveConfigurationService.Save(localConfiguration);
        }
        catch (DataStoreException dataStoreException)
        {
            // Data store exceptions get their own message and are not caught a second time by the
            // general catch below.
            _logger.Error(dataStoreException, "Data store failure while seeding SiteFacilityManagementConfiguration component.");
            success = false;
            throw;
        }
        catch (Exception systemException)
        {
            _logger.Error(systemException, "Failure while seeding SiteFacilityManagementConfiguration component.");
            success = false;
            // The bare throw keeps the original stack trace; the rollback in finally runs before
            // the exception leaves the method.
            throw;
        }
        finally
        {
            // The commit also runs after the early return taken when no seeder is registered.
            if (!success)
                dataStoreService.Rollback();
            else
                dataStoreService.Commit();
        }

        return Task.CompletedTask;
    }
}
