/*
 * Supplies and stores the ABR screening viewer's settings during seeding. The factory-default
 * provider returns a new AbrScreeningWpfTestViewerSettings object. The seed component resolves
 * whichever provider is registered under the Guid it is given, asks it for settings and saves them
 * through the configuration save service. This work runs inside a transaction on the
 * configurations data store, which is committed on success and rolled back when a data store or
 * system exception is caught.
 */
using System;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Abr.Screening.Wpf.Services.Configurations.Abr
{
    // component, which creates the factory default test viewer settings
    internal class FactoryDefaultAbrScreeningWpfTestViewerSettingsComponentSeedProviderService : PatientManagement.Contracts.Services.Seeding.IProvideComponentSeedService<AbrScreeningWpfTestViewerSettings>
    {
        /// <summary>
        /// Returns a freshly constructed settings object, so the factory defaults are whatever that
        /// type's own initializers set.
        /// </summary>
        public AbrScreeningWpfTestViewerSettings Get(ApplicationManagement.Model.ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            AbrScreeningWpfTestViewerSettings settings = new AbrScreeningWpfTestViewerSettings();
            
            return settings;
        }
    }

    // seed component - load and store it in configuration file
    internal class SeedAbrScreeningWpfTestViewerSettingsComponentService : ISeedComponentService
    {
        private readonly ILogger _logger;        
        private readonly ITypeResolverService _typeResolverService;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ISaveConfigurationService<AbrScreeningWpfTestViewerSettings> _saveConfigurationService;

        /// <summary>
        /// Every dependency is required; the logger is created last, under the shared logger name
        /// from Constants.
        /// </summary>
        public SeedAbrScreeningWpfTestViewerSettingsComponentService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ISaveConfigurationService<AbrScreeningWpfTestViewerSettings> saveConfigurationService
            )
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _saveConfigurationService = saveConfigurationService ?? throw new ArgumentNullException(nameof(saveConfigurationService));
            _logger = logFactoryService.Create(Constants.LoggerName);            
        }
        /// <summary>
        /// Runs synchronously and returns an already completed task, so exceptions surface directly
        /// from this call rather than through the task.
        /// </summary>
        public Task SeedAsync(Guid seedProviderServiceId, ApplicationManagement.Model.ApplicationInitializationConfiguration applicationInitializationConfiguration, System.Threading.CancellationToken cancellationToken)
        {
            if (applicationInitializationConfiguration == null)
            {
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));
            }

            // The transaction is opened on the store obtained under the configurations signature
            // before any provider is resolved.
            IProvideDataStoreService dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(
                Signatures.DataStoreConfigurations);

            // Prevent concurrency issues
            dataStore.StartTransaction();

            // Starts true and is cleared only by the two catch blocks, and the finally block
            // commits or rolls back based on it. Exceptions of any other type leave it true, so
            // the transaction is committed while such an exception propagates.
            bool successProgress = true;

            try
            {
                bool isSeedServiceResolved =
                    _typeResolverService.IsResolvable<PatientManagement.Contracts.Services.Seeding.IProvideComponentSeedService<AbrScreeningWpfTestViewerSettings>>(
                        seedProviderServiceId);

                // When no provider is registered for the Guid, nothing is saved; this return still
                // passes through finally, which commits the transaction.
                if (!isSeedServiceResolved)
                {
                    return Task.CompletedTask;
                }

                // --- get seed provider
                PatientManagement.Contracts.Services.Seeding.IProvideComponentSeedService<AbrScreeningWpfTestViewerSettings> seedProvider =
                    _typeResolverService
                        .Resolve<PatientManagement.Contracts.Services.Seeding.IProvideComponentSeedService<AbrScreeningWpfTestViewerSettings>>(seedProviderServiceId);

                AbrScreeningWpfTestViewerSettings abrScreeningWpfTestViewerSettings = seedProvider.Get(applicationInitializationConfiguration);

                // The save happens while the transaction is open, so a caught data store or system
                // failure here ends in rollback.
                _saveConfigurationService.Save(abrScreeningWpfTestViewerSettings);
            }
            catch (DataStore.Contracts.Model.DataStoreException dsEx)
            {
                _logger.Error(dsEx, "Data store failure while seeding AlgoCommonSettings component.");
                successProgress = false;
                // Rethrowing keeps the original stack trace; the finally block rolls back before
                // the exception reaches the caller.
                throw;
            }
            catch (System.SystemException ex)
            {
                _logger.Error(ex, "Failure while seeding AlgoCommonSettings component.");    
                successProgress = false;
                throw;
            }
            finally
            {
                // Always commit or rollback the transaction.
                if (!successProgress)
                {
                    dataStore.Rollback();
                }
                else
                {
                    dataStore.Commit();
                }
            }

            return Task.CompletedTask;
        }
    }
}
