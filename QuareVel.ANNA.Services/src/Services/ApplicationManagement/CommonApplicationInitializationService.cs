using QuareVel.ANNA.Services.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement
{
    /// <inheritdoc cref="IInitializeCommonApplicationService" />
    internal class CommonApplicationInitializationService : IInitializeCommonApplicationService
    {
        #region Private Fields

        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

        private readonly ITypeResolverService _typeResolverService;

        private readonly IRunMaintenanceJobsService _runMaintenanceJobService;

        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;

        #endregion

        #region CTOR

        public CommonApplicationInitializationService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IRunMaintenanceJobsService runMaintenanceJobService, ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            if(logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _runMaintenanceJobService = runMaintenanceJobService ?? throw new ArgumentNullException(nameof(runMaintenanceJobService));
            _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public async Task InitializeDataStoreAsync(ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
        {
            if(applicationInitializationConfiguration == null)
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

            try
            {
                //Run maintenance jobs to repair data store, write data store maintenance execution info if specified by app config
                var dataStoreRepairResults = await _runMaintenanceJobService.RunMaintenanceAsync(true, Signatures.DataStoreMaintenanceJob, CancellationToken.None);

                // A missing (null) job result counts as a failure, as does a failed or critically
                // failed job; it is thrown, so the caller stops before seeding.
                if(HasFailedOrMissingResult(dataStoreRepairResults))
                    throw new InvalidOperationException("Data store repair failed.");

                //Run maintenance jobs to verify data store, write data store maintenance execution info if specified by app config
                var dataStoreVerificationResults = await _runMaintenanceJobService.RunMaintenanceAsync(false, Signatures.DataStoreVerificationJob, CancellationToken.None);

                // A failed verification is thrown as well.
                if(HasFailedOrMissingResult(dataStoreVerificationResults))
                    throw new InvalidOperationException("Data store verification failed.");
            }
            catch(Exception exception)
            {
                _logger.Error(exception, "Failure while initializing data stores");
                throw;
            }
        }

        /// <inheritdoc />
        public bool IsCurrentTrackingSystemEmpty()
        {
            try
            {
                // A stored configuration with no id counts as empty; this check decides whether a
                // tracking system was ever set.
                return !_loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId.HasValue;
            }
            catch(Exception exception)
            {
                _logger.Error(exception, "Failure while checking tracking system configuration empty.");
                throw;
            }
        }

        /// <inheritdoc />
        public bool IsCurrentTrackingSystemChanged(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            if(applicationInitializationConfiguration == null)
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

            try
            {
                // The comparison uses nullable equality, so a stored null compared with a
                // configured id counts as changed.
                return _loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId != applicationInitializationConfiguration.TrackingSystemId;
            }
            catch(Exception exception)
            {
                _logger.Error(exception, "Failure while checking tracking system configuration change.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task InitializeSeedComponentAsync(ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
        {
            if(applicationInitializationConfiguration == null)
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

            //NOTE: If this is a tracking system seeding, we should bypass False - It's resolving problem otherwise method will stop before seeding process begins.
            var serviceId = applicationInitializationConfiguration.TrackingSystemId;
            
            //If not exist that service, just return
            if(!_typeResolverService.IsResolvable<IInitializeSeedComponentService>(serviceId)) return;

            // The seed component service is resolved by the tracking system id, so each tracking
            // system seeds its own components.
            var seedService = _typeResolverService.Resolve<IInitializeSeedComponentService>(serviceId);

            await seedService.InitializeSeedComponentAsync(applicationInitializationConfiguration, cancellationToken);
        }

        /// <inheritdoc />
        public async Task InitializeSeedDataAsync(ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
        {
            if(applicationInitializationConfiguration == null)
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

            //NOTE: If this is a tracking system seeding, we should bypass False - It's resolving problem otherwise method will stop before seeding process begins.
            var serviceId = applicationInitializationConfiguration.TrackingSystemId;

            //If not exist that service, just return
            if(!_typeResolverService.IsResolvable<IInitializeSeedDataService>(serviceId)) return;

            var seedService = _typeResolverService.Resolve<IInitializeSeedDataService>(serviceId);

            await seedService.InitializeSeedDataAsync(cancellationToken);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// True when a job gave no result, or a failed or critically failed one.
        /// </summary>
        private static bool HasFailedOrMissingResult(Dictionary<Guid, JobExecutionInformation> jobResults)
        {
            return jobResults.Any(x => x.Value?.Result == null
                || x.Value.Result.Value.HasFlag(JobExecutionResult.Failure)
                || x.Value.Result.Value.HasFlag(JobExecutionResult.CriticalFailure));
        }

        #endregion
    }
}
