/*
 * Writes one audit trail entry as a row in the data store registered for audit trails. The
 * synchronous and asynchronous methods follow the same path: they get a started database store,
 * build an insert command through the shared private helper, and execute it as a non-query. Any
 * failure while building or running the command is logged with this layer's logger and then
 * rethrown to the caller.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AuditTrailManagement
{
    internal class AuditTrailDataEntryAddDataAccessService : IAddAuditTrailDataEntryDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;


        public AuditTrailDataEntryAddDataAccessService(IProvideDataStoreFactoryService dataStoreFactoryService, ILogFactoryService logFactoryService)
        {
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            // The logger is created once per instance under the layer-wide logger name, so every
            // error from this service shares that log category.
            _logger = logFactoryService.Create(DataAccessLayerTsqlConstants.LoggerName);
        }


        public void AddAuditTrailDataEntry(AuditTrailDataEntry auditTrailDataEntry)
        {
            if (auditTrailDataEntry == null) throw new ArgumentNullException(nameof(auditTrailDataEntry));

            // The store is obtained outside the try block, so a failure to start the store reaches
            // the caller without this service's log entry.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
            try
            {
                // A new command is built on every call from the current contents of the entry, so
                // no command object is kept between calls.
                var command = GetDbCommand(databaseStoreService, auditTrailDataEntry);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while storing new AuditTrailDataEntry.");
                // A bare throw keeps the original exception and its stack trace after logging.
                throw;
            }
        }
        public async Task AddAuditTrailDataEntryAsync(AuditTrailDataEntry auditTrailDataEntry, CancellationToken cancellationToken)
        {
            if (auditTrailDataEntry == null) throw new ArgumentNullException(nameof(auditTrailDataEntry));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
            try
            {
                var command = GetDbCommand(databaseStoreService, auditTrailDataEntry);
                // The cancellation token only reaches command execution; building the command runs
                // to completion regardless.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while storing new AuditTrailDataEntry async.");
                throw;
            }
        }


        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, AuditTrailDataEntry auditTrailDataEntry)
        {
            // These guards repeat the public methods' checks so that the helper keeps its own
            // precondition if it is called from elsewhere.
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (auditTrailDataEntry == null) throw new ArgumentNullException(nameof(auditTrailDataEntry));

            var dataService = databaseStoreService.GetDataManipulationService<AuditTrailDataEntry>();
            // Selecting all columns makes the insert carry every mapped column of the entry, not a
            // chosen subset.
            var command = dataService
                .UseAllColumns()
                .GetInsertCommand(databaseStoreService, auditTrailDataEntry);
            return command;
        }
    }
}
