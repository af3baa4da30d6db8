/*
 * Seeds the feature configuration at application start-up, inside one transaction on the
 * configurations data store. SeedAsync looks up a feature configuration seeder registered under
 * the given seed provider id, gets the configuration from it and saves it. When no seeder is
 * registered, the method returns early and the still-empty transaction is committed. Any exception
 * is logged, rolled back in the finally block and rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FeatureManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.PatientManagement.Services.Seeding;

public class SeedFeatureConfigurationComponentService : ISeedComponentService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ISaveConfigurationService<FeatureConfiguration> _saveFeatureConfigurationService;

    public SeedFeatureConfigurationComponentService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ISaveConfigurationService<FeatureConfiguration> saveFeatureConfigurationService)
    {
        // Only the logger is kept from the log factory, so the factory is checked by hand instead
        // of being assigned.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _saveFeatureConfigurationService = saveFeatureConfigurationService ?? throw new ArgumentNullException(nameof(saveFeatureConfigurationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// The method does its work synchronously and returns a completed task, so a failure is thrown
    /// directly from this call.
    /// </summary>
    public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
    {
        if (applicationInitializationConfiguration == null)
            throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

        //Caution: Transaction management has to be kept as an inline code snippet in order to keep the LoggerCallInformation.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
        // Started outside the try: a failure here skips both commit and rollback, while every
        // later exit goes through finally.
        dataStoreService.StartTransaction(null);
        // Becomes false only in a catch block, which makes the finally block roll back instead of
        // commit.
        var success = true;
        try
        {
            //Feature configuration
            if(!_typeResolverService.IsResolvable<IProvideComponentSeedService<FeatureConfiguration>>(seedProviderServiceId))
                return Task.CompletedTask;

            // Resolve is reached only after IsResolvable has confirmed a registration for this id.
            var seedFeatureConfigurationService = _typeResolverService.Resolve<IProvideComponentSeedService<FeatureConfiguration>>(seedProviderServiceId);
            var systemConfiguration = seedFeatureConfigurationService.Get(applicationInitializationConfiguration);

            // The save takes part in the transaction opened above and is committed only if no
            // exception is thrown before the finally block.
            _saveFeatureConfigurationService.Save(systemConfiguration);
        }
        catch (DataStoreException dataStoreException)
        {
            // Data store failures are matched first for their own message; both catches rethrow
            // the original exception with a bare throw.
            _logger.Error(dataStoreException, "Data store failure while seeding features for system configuration component.");
            success = false;
            throw;
        }
        catch (Exception systemException)
        {
            _logger.Error(systemException, "Failure while seeding features for system configuration component.");
            success = false;
            throw;
        }
        finally
        {
            // Rollback happens before the exception leaves the method; commit also covers the
            // early return taken when no seeder is registered.
            if (!success)
                dataStoreService.Rollback();
            else
                dataStoreService.Commit();
        }

        return Task.CompletedTask;
    }
}
