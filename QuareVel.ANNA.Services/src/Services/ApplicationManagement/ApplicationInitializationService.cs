/*
 * Runs application start-up by handing each step to the common initialization service, and reports
 * whether the stored tracking system differs from the configured one. InitializeAsync awaits three
 * steps in a fixed order: data store, then seed component, then seed data. Each step gets the same
 * configuration and token. An exception in any step is logged and rethrown, so the later steps
 * never run. GetCurrentTrackingSystemState turns two boolean checks on the same service into one
 * of three states.
 */
using System;
using QuareVel.ANNA.Services.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Logger.Contracts.Services;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement
{
    /// <inheritdoc cref="IInitializeApplicationService" />
    internal class ApplicationInitializationService : IInitializeApplicationService
    {
        #region Private Fields

        /// <summary>
        /// Created from the factory under the shared logger name and used only in the two catch
        /// blocks.
        /// </summary>
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

        private readonly IInitializeCommonApplicationService _commonApplicationInitializationService;

        #endregion

        #region CTOR

        public ApplicationInitializationService(ILogFactoryService logFactoryService, IInitializeCommonApplicationService commonApplicationInitializationService)
        {
            if(logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            // Both dependencies are checked here, so the methods below can use the fields without
            // null checks.
            _commonApplicationInitializationService = commonApplicationInitializationService ?? throw new ArgumentNullException(nameof(commonApplicationInitializationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public async Task InitializeAsync(ApplicationInitializationConfiguration applicationInitializationConfiguration, CancellationToken cancellationToken)
        {
            if(applicationInitializationConfiguration == null)
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

            try
            {
                // Order matters: the data store is repaired and verified before any seeding, and a
                // failed check there throws, which skips both seed steps.
                await _commonApplicationInitializationService.InitializeDataStoreAsync(applicationInitializationConfiguration, cancellationToken);
                await _commonApplicationInitializationService.InitializeSeedComponentAsync(applicationInitializationConfiguration, cancellationToken);
                await _commonApplicationInitializationService.InitializeSeedDataAsync(applicationInitializationConfiguration, cancellationToken);
            }
            catch(Exception exception)
            {
                _logger.Error(exception, "Failure while running application initialization.");
                // A bare throw keeps the original exception and stack trace for the caller after
                // logging.
                throw;
            }
        }

        /// <inheritdoc />
        public CurrentTrackingSystemState GetCurrentTrackingSystemState(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            if(applicationInitializationConfiguration == null)
                throw new ArgumentNullException(nameof(applicationInitializationConfiguration));

            try
            {
                // An empty stored tracking system id is checked first and reported as
                // TrackingSystemEmpty, so a first start is never reported as Changed.
                return _commonApplicationInitializationService.IsCurrentTrackingSystemEmpty()
                    ? CurrentTrackingSystemState.TrackingSystemEmpty
                    : _commonApplicationInitializationService.IsCurrentTrackingSystemChanged(applicationInitializationConfiguration)
                        ? CurrentTrackingSystemState.TrackingSystemChanged
                        : CurrentTrackingSystemState.TrackingSystemUnchanged;
            }
            catch(Exception exception)
            {
                // Exceptions from either check are logged and rethrown rather than mapped to a
                // state.
                _logger.Error(exception, "Failure while getting current tracking system state.");
                throw;
            }
        }

        #endregion
    }
}
