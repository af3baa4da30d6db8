/*
 * Loads audit trail data entries for a set of session ids, in a synchronous and an asynchronous
 * form. Each form wraps one data-access call in a transaction on the audit trail data store. Both
 * fetch the store from the factory, start it, call the injected data-access service, commit, and
 * hand back its result unchanged. On any exception they roll back, log the error and rethrow, so
 * the caller gets either the data or the original exception, never a failure report.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AuditTrailManagement
{
    internal class AuditTrailDataEntryListLoadService : ILoadAuditTrailDataEntryListService
    {
        #region Constructors

        /// <summary>
        /// The log factory is checked by hand because it is not stored; it is used only at the end,
        /// to create the logger. A null for any argument therefore throws before a logger exists.
        /// </summary>
        public AuditTrailDataEntryListLoadService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadAuditTrailDataEntryListDataAccessService loadAuditTrailDataEntryListDataAccessService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException("logFactoryService");
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
            _loadAuditTrailDataEntryListDataAccessService = loadAuditTrailDataEntryListDataAccessService ?? throw new ArgumentNullException("loadAuditTrailDataEntryListDataAccessService");
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region ILoadAuditTrailDataEntryListService

        /// <summary>
        /// The session ids go to the data-access service exactly as given; this method does not
        /// check them for null or empty, so that handling is left to the service. Start must come
        /// before the call and Commit after it, before the result is returned.
        /// </summary>
        public IEnumerable<AuditTrailDataEntry> LoadByAuditTrailSessionIds(IEnumerable<Guid> auditTrailSessionIds)
        {
            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

            // Execute
            try
            {
                // Start transaction
                databaseStoreService.Start();

                // Execute function
                var result = _loadAuditTrailDataEntryListDataAccessService.LoadAuditTrailDataEntriesBySessionIds(auditTrailSessionIds);

                // Commit transaction
                databaseStoreService.Commit();

                // Return result
                return result;
            }
            catch (Exception unknownException)
            {
                // Roll back transaction
                databaseStoreService.Rollback();

                // Log exception
                _logger.Error(unknownException, "Failure while loading audit trail data entries by session ids.");

                // Escalate problem
                throw;
            }
        }

        /// <summary>
        /// The awaited call sits inside the try, so a fault from the task, including cancellation
        /// through the token, reaches the catch. There the transaction is rolled back, the error is
        /// logged and the exception is rethrown.
        /// </summary>
        public async Task<IEnumerable<AuditTrailDataEntry>> LoadByAuditTrailSessionIdsAsync(IEnumerable<Guid> auditTrailSessionIds, CancellationToken cancellationToken)
        {
            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

            // Execute
            try
            {
                // Start transaction
                databaseStoreService.Start();

                // Execute function
                var result = await _loadAuditTrailDataEntryListDataAccessService.LoadAuditTrailDataEntriesBySessionIdsAsync(auditTrailSessionIds, cancellationToken);

                // Commit transaction
                databaseStoreService.Commit();

                // Return result
                return result;
            }
            catch (Exception unknownException)
            {
                // Roll back transaction
                databaseStoreService.Rollback();

                // Log exception
                _logger.Error(unknownException, "Failure while loading audit trail data entries by session ids async.");

                // Escalate problem
                throw;
            }
        }

        #endregion

        #region Fields

        private readonly ILogger _logger;
        /// <summary>
        /// Used on each call to get the audit trail store; no store instance is kept between calls.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadAuditTrailDataEntryListDataAccessService _loadAuditTrailDataEntryListDataAccessService;

        #endregion
    }
}
