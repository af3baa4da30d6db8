/*
 * Wraps the database update as an automatic job. The constructor builds the job metadata once,
 * taking its version from the application system information. RunAsync first decides whether the
 * job may run. Unless the CanRun delegate allows it, the job is held back when any of the
 * patient-and-tests, configuration or audit-trail stores uses Microsoft SQL Server, or when that
 * check fails. Otherwise it calls the update service and maps its boolean result, or any
 * exception, to a Successfully or Failure flag on the returned JobExecutionInformation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Infrastructure.DatabaseUpdate
{
    internal class DatabaseUpdateJobProviderService : IProvideAsyncJobService, IProvideAsyncGuardedJobService
    {
        #region fields

        private readonly ILogger _logger;
        private readonly IProvideRunDatabaseUpdateService _databaseUpdateService;
        private readonly IProvideDataStoreConnectionInformationService _provideDataStoreConnectionInformationService;

        #endregion

        #region constructors and destructors

        public DatabaseUpdateJobProviderService(
            ILogFactoryService logFactoryService,
            IProvideRunDatabaseUpdateService databaseUpdateService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideDataStoreConnectionInformationService provideDataStoreConnectionInformationService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _databaseUpdateService = databaseUpdateService ?? throw new ArgumentNullException(nameof(databaseUpdateService));
            _provideDataStoreConnectionInformationService = provideDataStoreConnectionInformationService ?? throw new ArgumentNullException(nameof(provideDataStoreConnectionInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);

            // The version is read once here, so JobInformation.Version stays fixed for the
            // lifetime of this instance.
            var applicationSystemInformation = applicationSystemInformationService.Get();

            var applicationVersion = applicationSystemInformation.Version;

            // IsExecutionRequired always reports Required and IsAutomaticExecution is true, so the
            // metadata marks the job to run without a user starting it.
            JobInformation = new JobInformation
            {
                Name = ModelResources.DatabaseUpdateJobProviderService_ServiceName,
                Description = ModelResources.DatabaseUpdateJobProviderService_ServiceDescription,
                Signature = Signatures.DataStoreMaintenanceJob,
                Version = applicationVersion,
                DependencyIds = Array.Empty<Guid>(),
                AccessPermissions = Array.Empty<Guid>(),
                IsExecutionRequired = () => JobRequirementState.Required,
                IsAutomaticExecution = true
            };
        }

        #endregion

        #region IProvideAsyncGuardedJobService implementations

        /// <summary>
        /// Assigned from outside and read only in RunAsync. When it is left null it counts as
        /// false, and the data store check decides.
        /// </summary>
        public Func<bool> CanRun { private get; set; }

        #endregion

        #region IProvideAsyncJobService implementations

        public JobInformation JobInformation { get; }

        /// <inheritdoc cref="IProvideAsyncJobService.RunAsync"/>
        public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
        {
            var result = new JobExecutionInformation(JobInformation);

            // When canRun is true, the data store check is bypassed and the update runs even if a
            // store uses Microsoft SQL Server.
            bool canRun = CanRun?.Invoke() ?? false;

            // Because && short-circuits, the store check runs only when canRun is false. A skip
            // sets JobRequiresExecutionManually and returns without touching any store.
            if (!canRun && ShouldSkipExecution())
            {
                result.Result |= JobExecutionResult.JobRequiresExecutionManually;

                return result;
            }

            try
            {
                // Every exception, cancellation included, is logged and reported as Failure
                // instead of being thrown, so the caller always gets a result object.
                var success = await _databaseUpdateService.RunDatabaseUpdateAsync(cancellationToken);
                if (success)
                {
                    result.Result |= JobExecutionResult.Successfully;
                }
                else
                {
                    result.Result |= JobExecutionResult.Failure;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while running job to update database.");
                result.Result |= JobExecutionResult.Failure;
            }

            return result;
        }

        #endregion

        #region methods

        /// <summary>
        /// These are the same three store IDs that RunDatabaseUpdateProviderService updates, so the
        /// check covers every store the update would touch.
        /// </summary>
        private readonly Guid[] _dataStoreIds =
        {
            DependencyRegistrationServices.DataStorePatientAndTests,
            DependencyRegistrationServices.DataStoreConfigurations,
            DependencyRegistrationServices.DataStoreAuditTrail
        };

        private bool ShouldSkipExecution()
        {
            try
            {
                foreach (var dataStoreId in _dataStoreIds)
                {
                    var connectionInformation = _provideDataStoreConnectionInformationService.Load(dataStoreId);
                    // A null connection information compares unequal, so a store without it does
                    // not cause a skip. If patient-and-tests is not SQL Server but configurations
                    // is, the loop returns true on the second ID and never loads the audit-trail
                    // store.
                    if (connectionInformation?.ProviderId == Signatures.MicrosoftSqlServer)
                    {
                        //// NOTE: If a data store uses Microsoft SQL Server: Skip execution
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                // A failing load is treated like SQL Server: it is logged, and the job is held
                // back for manual execution.
                _logger.Error(exception, $"Failure checking permissions to update database.");
                return true;
            }

            return false;
        }

        #endregion
    }
}
