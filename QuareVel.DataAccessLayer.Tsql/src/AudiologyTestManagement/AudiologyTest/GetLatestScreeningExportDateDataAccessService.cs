/*
 * Finds the most recent export date recorded on audiology tests for one data exchange system,
 * synchronously or asynchronously. On the first call Initialize caches the audiology test table
 * schema from the schema service. The command builder then uses that table's name and column names
 * to write a SELECT MAX query over the export-date column that belongs to the requested system,
 * limited to a fixed set of test types. The query runs through the store's simple entities service
 * for nullable dates, and the first value is returned. Unknown system IDs throw
 * NotSupportedException, and every failure inside the try block is logged with the system ID and
 * rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest
{
    /// <summary>
    /// Provides means to get the date of the latest test exported to some data exchange system
    /// </summary>
    internal class GetLatestScreeningExportDateDataAccessService :
        IProvideLatestAudiologyTestExportDateDataAccessService
    {
        #region Fields

        private readonly ILogger _logger;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Specialized services for accessing database aspects of execution script
        /// </summary>
        private readonly IProvideSchemaInformationService _schemaInformationService;

        /// <summary>
        /// Schema table for AudiologyTestInformation; it stays null until Initialize runs, and
        /// every query text here is built from its Name and Columns.
        /// </summary>
        private IDatabaseTable _audiologyTestTable;

        /// <summary>
        /// Indicates whether all initialization aspects were executed
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Locker for initialization of this instance
        /// </summary>
        private readonly object _initializationLocker = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// The schema service is resolved once here under the patient-and-tests registration key,
        /// while the table itself is fetched lazily in Initialize.
        /// </summary>
        public GetLatestScreeningExportDateDataAccessService(
            ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService)
        {
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        public DateTime? GetLatest(Guid dataExchangeSystemId)
        {
            // The store is obtained before the try block, so a failure to get it is not logged by
            // this method.
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Initialize has to run before the command is built, because
                // GetLatestAudiologyTestExportDateCommand reads _audiologyTestTable, which is null
                // before the first initialization.
                Initialize();

                IDbCommand command = GetLatestAudiologyTestExportDateCommand(databaseStoreService, dataExchangeSystemId);
                IProvideSimpleEntitiesService<DateTime?> service = databaseStoreService.GetSimpleEntitiesProviderService<DateTime?>();

                var dates = service.Get(command);

                // MAX always produces a single row, which is NULL in SQL when no row matches or no
                // export date is set; FirstOrDefault also gives null if the returned list is
                // empty.
                return dates.FirstOrDefault();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while getting export latest date for tests to export to \"{dataExchangeSystemId}\".");

                throw;
            }
        }

        public async Task<DateTime?> GetLatestAsync(Guid dataExchangeSystemId, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                Initialize();

                IDbCommand command = GetLatestAudiologyTestExportDateCommand(databaseStoreService, dataExchangeSystemId);
                IProvideSimpleEntitiesService<DateTime?> service = databaseStoreService.GetSimpleEntitiesProviderService<DateTime?>();
            
                // The token goes to the simple entities service; a cancellation that surfaces as
                // an exception is logged and rethrown like any other failure.
                var dates = await service.GetAsync(command, cancellationToken);

                return dates.FirstOrDefault();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while getting export latest date for tests to export to \"{dataExchangeSystemId}\" (async).");

                throw;
            }
        }

        /// <summary>
        /// Builds a text command whose only variable part is the export-date column, chosen by
        /// comparing the system ID with five registered constants in turn.
        /// </summary>
        private IDbCommand GetLatestAudiologyTestExportDateCommand(
            IProvideDatabaseDataStoreService databaseStoreService, Guid dataExchangeSystemId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            // An empty ID is rejected before any system comparison, so it never reaches the
            // NotSupportedException branch.
            if (dataExchangeSystemId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(dataExchangeSystemId));
            }
            
            StringBuilder queryBuilder = new StringBuilder();

            if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeAnnaXimple)
            {
                queryBuilder.Append($"SELECT MAX(AT.{_audiologyTestTable.Columns["ExportXmlDate"].Name}) FROM {_audiologyTestTable.Name} AS AT");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeHiTrackCsv)
            {
                // Example: an ID equal to DataExchangeHiTrackCsv skips the first branch and
                // produces "SELECT MAX(AT.x) FROM t AS AT", where x is the column named by the
                // ExportHiTrackDate entry and t is the table name, both taken from the schema
                // table.
                queryBuilder.Append($"SELECT MAX(AT.{_audiologyTestTable.Columns["ExportHiTrackDate"].Name}) FROM {_audiologyTestTable.Name} AS AT");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeOz7)
            {
                queryBuilder.Append($"SELECT MAX(AT.{_audiologyTestTable.Columns["ExportOzDate"].Name}) FROM {_audiologyTestTable.Name} AS AT");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeZalrorioAudble)
            {
                queryBuilder.Append($"SELECT MAX(AT.{_audiologyTestTable.Columns["ExportAudbleDate"].Name}) FROM {_audiologyTestTable.Name} AS AT");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeExcel)
            {
                queryBuilder.Append($"SELECT MAX(AT.{_audiologyTestTable.Columns["ExportExcelDate"].Name}) FROM {_audiologyTestTable.Name} AS AT");
            }
            else
            {
                // Any ID other than the five constants ends here; GetLatest and GetLatestAsync
                // then log the failure and rethrow it.
                throw new NotSupportedException($"Can't evaluate latest test export date for data exchange system \"{dataExchangeSystemId}\".");

            }

            // The leading space keeps WHERE apart from the alias AT; the test types are cast to
            // int and written into the text as literals, so the same filter applies to every
            // system branch.
            queryBuilder.Append($" WHERE AT.{_audiologyTestTable.Columns["TestType"].Name} IN ({(int)TestType.STSFixed}, {(int)TestType.DPAFD}, {(int)TestType.DPOAFE} , {(int)TestType.DPOAE}, {(int)TestType.STS})");

            string query = queryBuilder.ToString();

            // The command is created with connection and transaction set to null, so it relies on
            // the following call on the store to bind it before it is executed.
            IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, connection: null, transaction: null);
            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Initializes this instance - does nothing if already initialized
        /// </summary>
        private void Initialize()
        {
            // Double-checked initialization: the unlocked check skips the lock after the first
            // success, and the check inside the lock stops a thread that waited on the lock from
            // fetching the table a second time.
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                // Partial instatialization of data entities
                _audiologyTestTable = _schemaInformationService[typeof(AudiologyTestInformation)];

                // The flag is set only after the table is assigned, so an exception from the
                // schema lookup leaves the instance uninitialized and the next call tries again.
                _isInitialized = true;
            }
        }
        #endregion
    }
}
