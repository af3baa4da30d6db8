/*
 * Runs the database update script against three data stores in turn, each in its own transaction,
 * with blocking and awaitable forms that do the same. For each store ID it fetches the store
 * service from the factory, opens a transaction, lets the data-access service run the update for
 * that ID and commits. A failure rolls back only the current store, is logged with the store ID
 * and is rethrown, which stops the loop. Stores already committed keep their update.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.DatabaseUpdate;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Infrastructure.DatabaseUpdate
{
    internal class RunDatabaseUpdateProviderService : IProvideRunDatabaseUpdateService
    {
        #region fields

        private readonly ILogger _logger;
        private readonly IProvideRunDatabaseUpdateDataAccessService _runDatabaseUpdateDataAccessService;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// The array order sets the update order: patient and tests first, then configurations,
        /// then audit trail.
        /// </summary>
        private readonly Guid[] _dataStoreIds =
        {
            DependencyRegistrationServices.DataStorePatientAndTests,
            DependencyRegistrationServices.DataStoreConfigurations,
            DependencyRegistrationServices.DataStoreAuditTrail
        };

        #endregion

        #region constructors and destructors

        public RunDatabaseUpdateProviderService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideRunDatabaseUpdateDataAccessService runDatabaseUpdateDataAccessService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _runDatabaseUpdateDataAccessService = runDatabaseUpdateDataAccessService ?? throw new ArgumentNullException(nameof(runDatabaseUpdateDataAccessService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IProvideRunDatabaseUpdateService implementations

        /// <inheritdoc cref="IProvideRunDatabaseUpdateService.RunDatabaseUpdate"/>
        public bool RunDatabaseUpdate()
        {
            foreach (var dataStoreId in _dataStoreIds)
            {
                // Each ID gets its own store service, so the transaction, commit and rollback
                // apply to that one store.
                var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(dataStoreId);
                try
                {
                    databaseStoreService.StartTransaction(null);

                    // The same ID selects both the store holding the transaction and the target of
                    // the update, which keeps the two in step.
                    _runDatabaseUpdateDataAccessService.RunDatabaseUpdate(dataStoreId);

                    databaseStoreService.Commit();
                }
                catch (Exception exception)
                {
                    databaseStoreService.Rollback();
                    _logger.Error(exception, $"Failure while running database update script in data store with id \"{dataStoreId}\".");
                    // Rethrowing ends the loop. For example, if configurations fails,
                    // patient-and-tests stays committed and the audit-trail store is never
                    // started.
                    throw;
                }
            }

            // Returned only when all three stores have committed; a failure throws rather than
            // returning false.
            return true;
        }

        /// <inheritdoc cref="IProvideRunDatabaseUpdateService.RunDatabaseUpdateAsync"/>
        public async Task<bool> RunDatabaseUpdateAsync(CancellationToken cancellationToken)
        {
            foreach (var dataStoreId in _dataStoreIds)
            {
                var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(dataStoreId);
                try
                {
                    databaseStoreService.StartTransaction(null);

                    // The token goes only to the data-access call. If that call throws, the
                    // current store is rolled back and the exception propagates, so later stores
                    // are not updated.
                    await _runDatabaseUpdateDataAccessService.RunDatabaseUpdateAsync(dataStoreId, cancellationToken);

                    databaseStoreService.Commit();
                }
                catch (Exception exception)
                {
                    databaseStoreService.Rollback();
                    _logger.Error(exception, $"Failure while running database update script in data store with id \"{dataStoreId}\" (async).");
                    throw;
                }
            }

            return true;
        }

        #endregion
    }
}
