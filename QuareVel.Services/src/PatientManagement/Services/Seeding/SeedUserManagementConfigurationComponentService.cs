/*
 * Seeds the user management configuration at application start-up, inside one transaction on the
 * configurations data store. SeedAsync looks for a user management configuration seeder under the
 * given seed provider id, builds the configuration from the initialization settings and saves it.
 * If no seeder is registered, it returns early and the finally block commits the empty
 * transaction. Failures are logged, rolled back and rethrown.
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
using QuareVel.UserManagement.Model;

namespace QuareVel.PatientManagement.Services.Seeding;

internal class SeedUserManagementConfigurationComponentService : ISeedComponentService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ISaveConfigurationService<UserManagementConfiguration> _saveConfigurationService;

    public SeedUserManagementConfigurationComponentService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ISaveConfigurationService<UserManagementConfiguration> saveConfigurationService)
    {
        // The log factory only serves to create the logger and is never stored, so it is
        // null-checked on its own line.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _saveConfigurationService = saveConfigurationService ?? throw new ArgumentNullException(nameof(saveConfigurationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Everything runs synchronously and a completed task is returned, so exceptions come straight
    /// out of this call.
    /// </summary>
    public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
    {       
        if ( applicationInitializationConfiguration == null )
            throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

        //Caution: Transaction management has to be kept as an inline code snippet in order to keep the LoggerCallInformation.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
        // Opened outside the try so that only an open transaction is ever committed or rolled
        // back.
        dataStoreService.StartTransaction(null);
        // The finally block commits while this is true; either catch block sets it to false to
        // force a rollback.
        var success = true;
        try
        {
            //User Management configuration
            if(!_typeResolverService.IsResolvable<IProvideComponentSeedService<UserManagementConfiguration>>(seedProviderServiceId))
                return Task.CompletedTask;

            // Reached only when the IsResolvable check above found a seeder for this provider id.
            var seedUserManagementConfigurationService = _typeResolverService.Resolve<IProvideComponentSeedService<UserManagementConfiguration>>(seedProviderServiceId);
            var localConfiguration = seedUserManagementConfigurationService.Get(applicationInitializationConfiguration);

            // The save takes part in the open transaction and is rolled back if it throws.
            _saveConfigurationService.Save(localConfiguration);
        }
        catch (DataStoreException dataStoreException)
        {
            // Data store failures are logged with a specific message and are not handled again by
            // the general catch.
            _logger.Error(dataStoreException, "Data store failure while seeding UserManagementConfiguration component.");
            success = false;
            throw;
        }
        catch (Exception systemException)
        {
            _logger.Error(systemException, "Failure while seeding UserManagementConfiguration component.");
            success = false;
            // The exception is rethrown with its original stack trace once it has been logged.
            throw;
        }
        finally
        {
            // The rollback completes before the exception propagates; the commit covers both the
            // normal path and the early return.
            if (!success)
                dataStoreService.Rollback();
            else
                dataStoreService.Commit();
        }

        return Task.CompletedTask;
    }
}
