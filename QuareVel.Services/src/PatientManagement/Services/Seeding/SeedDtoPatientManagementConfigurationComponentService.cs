/*
 * Seeds the patient management configuration at application start-up, inside one transaction on
 * the configurations data store. SeedAsync asks the type resolver for a configuration seeder
 * registered under the given seed provider id and does nothing more, but still commits, when there
 * is none. Otherwise it builds the configuration from that seeder and fills its local and tracking
 * patient field sets from providers under the same id, or from the factory default providers when
 * the id has none. It then resets the patient demographics UI layout and saves the result. Any
 * exception is logged, the transaction is rolled back in the finally block, and the exception is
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
using QuareVel.Dto.PatientManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LayoutConfiguration;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.PatientManagement.Services.Seeding;

internal class SeedDtoPatientManagementConfigurationComponentService : ISeedComponentService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideResetPatientDemographicsUiLayoutConfigurationService _resetPatientDemographicsUiLayoutConfigurationService;
    private readonly ISaveConfigurationService<QuareVel.Dto.PatientManagement.DtoPatientManagementConfiguration> _saveConfigurationService;

    public SeedDtoPatientManagementConfigurationComponentService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideResetPatientDemographicsUiLayoutConfigurationService resetPatientDemographicsUiLayoutConfigurationService,
        ISaveConfigurationService<QuareVel.Dto.PatientManagement.DtoPatientManagementConfiguration> saveConfigurationService)
    {
        // The log factory is checked by hand because it is only used to create the logger and is
        // never stored; the other dependencies are checked as they are assigned.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _resetPatientDemographicsUiLayoutConfigurationService = resetPatientDemographicsUiLayoutConfigurationService ?? throw new ArgumentNullException(nameof(resetPatientDemographicsUiLayoutConfigurationService));
        _saveConfigurationService = saveConfigurationService ?? throw new ArgumentNullException(nameof(saveConfigurationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// All work runs synchronously before an already completed task is returned, so exceptions
    /// reach the caller straight from this call rather than through the task.
    /// </summary>
    public Task SeedAsync(Guid seedProviderServiceId, ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
    {       
        if ( applicationInitializationConfiguration == null )
            throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

        //Caution: Transaction management has to be kept as an inline code snippet in order to keep the LoggerCallInformation.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
        // The transaction starts before the try, so if starting it throws, neither rollback nor
        // commit runs; after this point every exit path passes through the finally block.
        dataStoreService.StartTransaction(null);
        // Set to false only inside the catch blocks; the finally block reads it to choose between
        // commit and rollback.
        var success = true;
        // An early return inside this try still runs the finally block with success true, so a
        // seed provider without a configuration seeder ends with an empty transaction being
        // committed.
        try
        {
            //PatientManagement System configuration
            if(!_typeResolverService.IsResolvable<IProvideComponentSeedService<DtoPatientManagementConfiguration>>(seedProviderServiceId))
                return Task.CompletedTask;
            //Patient Fields
            var seedDtoPatientManagementConfigurationService = _typeResolverService.Resolve<IProvideComponentSeedService<QuareVel.Dto.PatientManagement.DtoPatientManagementConfiguration>>(seedProviderServiceId);
            // The seeder builds the configuration from the initialization settings; both patient
            // field sets are then assigned below from their own providers.
            var localConfiguration = seedDtoPatientManagementConfigurationService.Get(applicationInitializationConfiguration);

            // Each field set uses a provider registered under the seed provider id if one exists,
            // otherwise the factory default registration; for example, a seed provider that
            // registers only a local field provider gets its own local fields and the default
            // tracking fields.
            IProvideLocalPatientFieldConfigurationSetService localPatientLocalProvider;
            if(_typeResolverService.IsResolvable<IProvideLocalPatientFieldConfigurationSetService>(seedProviderServiceId))
            {
                localPatientLocalProvider = _typeResolverService.Resolve<IProvideLocalPatientFieldConfigurationSetService>(seedProviderServiceId);
            }
            else
            {
                localPatientLocalProvider = _typeResolverService.Resolve<IProvideLocalPatientFieldConfigurationSetService>(Signatures.FactoryDefaultSettings);
            }
            localConfiguration.LocalPatientFields = localPatientLocalProvider.Get();

            // Resolved with the same rule as the local provider, and independently of it, so one
            // field set can come from the seed provider while the other comes from the defaults.
            IProvideTrackingPatientFieldConfigurationSetService localPatientTrackingProvider;
            if(_typeResolverService.IsResolvable<IProvideTrackingPatientFieldConfigurationSetService>(seedProviderServiceId))
            {
                localPatientTrackingProvider = _typeResolverService.Resolve<IProvideTrackingPatientFieldConfigurationSetService>(seedProviderServiceId);
            }
            else
            {
                localPatientTrackingProvider = _typeResolverService.Resolve<IProvideTrackingPatientFieldConfigurationSetService>(Signatures.FactoryDefaultSettings);
            }
            localConfiguration.TrackingPatientFields = localPatientTrackingProvider.Get();

            // The layout reset runs after both field sets are assigned and before the save, inside
            // the try, so if it throws the save is skipped and the transaction is rolled back.
            _resetPatientDemographicsUiLayoutConfigurationService.Reset();

            // Saving is the last step; if it throws, nothing has been committed yet and the
            // finally block rolls the transaction back.
            _saveConfigurationService.Save(localConfiguration);
        }
        catch (DataStoreException dataStoreException)
        {
            // Data store failures are caught first so they get their own log message; the more
            // general catch below does not see them again.
            _logger.Error(dataStoreException, "Data store failure while seeding DtoPatientManagementConfiguration component.");
            success = false;
            // A bare throw rethrows the same exception with its original stack trace, after the
            // finally block has rolled back.
            throw;
        }
        catch (Exception systemException)
        {
            // Any other exception, such as a null reference or an invalid operation, is logged
            // and rolled back the same way as a data store failure.
            _logger.Error(systemException, "Failure while seeding DtoPatientManagementConfiguration component.");
            success = false;
            throw;
        }
        finally
        {
            // Rollback runs before the rethrown exception leaves the method; commit runs on the
            // normal path and on the early return.
            if (!success)
                dataStoreService.Rollback();
            else
                dataStoreService.Commit();
        }

        // Reached only when the try block finished without returning early and the commit did not
        // throw.
        return Task.CompletedTask;
    }
}
