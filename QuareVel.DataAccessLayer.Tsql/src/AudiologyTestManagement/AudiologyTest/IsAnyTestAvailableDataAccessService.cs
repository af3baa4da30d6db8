/*
 * Tells whether the audiology test table holds at least one row, synchronously or asynchronously.
 * On the first call Initialize caches the table schema from the schema service. The command then
 * selects the TOP 1 test detail ID from that table, the store's simple entities service returns
 * the values as Guids, and the result is whether that list has any element. Failures inside the
 * try block are logged and rethrown, with the same message for both forms.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest
{
    /// <summary>
    /// Provides means to verify whether any audiology test is available in database storage
    /// </summary>
    internal class IsAnyTestAvailableDataAccessService :
        IVerifyIsAnyTestAvailableDataAccessService
    {
        #region Fields

        private readonly ILogger _logger;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Specialized services for accessing database aspects of execution script
        /// </summary>
        private readonly IProvideSchemaInformationService _schemaInformationService;

        /// <summary>
        /// Schema table for AudiologyTestInformation; it is null until Initialize runs, and the
        /// query's table and column names are read from it.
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
        /// The schema service is resolved once here under the patient-and-tests registration key;
        /// the table is looked up later in Initialize.
        /// </summary>
        public IsAnyTestAvailableDataAccessService(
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

        public bool IsAnyAudiologyTestAvailable()
        {
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Initialize must come first, because the command builder dereferences
                // _audiologyTestTable, which is null before initialization.
                Initialize();

                IDbCommand command = GetIsAnyTestAvailableCommand(databaseStoreService);
                IProvideSimpleEntitiesService<Guid> service = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();

                var ids = service.Get(command);

                // The query returns at most one row, so the list holds zero or one ID, and Any
                // turns that into false or true.
                return ids.Any();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failure while checking if any audiology test is available.");

                throw;
            }
        }

        public async Task<bool> IsAnyAudiologyTestAvailableAsync(CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                Initialize();

                IDbCommand command = GetIsAnyTestAvailableCommand(databaseStoreService);
                IProvideSimpleEntitiesService<Guid> service = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
            
                // The token goes to the simple entities service; a cancellation that surfaces as
                // an exception is logged and rethrown like other failures.
                var ids = await service.GetAsync(command, cancellationToken);

                return ids.Any();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failure while checking if any audiology test is available.");

                throw;
            }
        }
        
        /// <summary>
        /// No WHERE clause is added, so any row counts, whatever its test type or the value in its
        /// detail ID column.
        /// </summary>
        private IDbCommand GetIsAnyTestAvailableCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            // TOP 1 limits the result to a single row, since only its presence matters; the real
            // column name comes from the schema entry keyed "TestDetailId".
            string query =
                $"SELECT TOP 1 AT.{_audiologyTestTable.Columns["TestDetailId"].Name} FROM {_audiologyTestTable.Name} AS AT";

            // Created with connection and transaction set to null, so the command relies on the
            // next call on the store to bind it before execution.
            IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, connection: null, transaction: null);
            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }
        
        /// <summary>
        /// Initializes this instance - does nothing if already initialized
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            // The second check inside the lock stops a thread that waited here from fetching the
            // table again after another thread finished initializing.
            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                // Partial instatialization of data entities
                _audiologyTestTable = _schemaInformationService[typeof(AudiologyTestInformation)];

                // Set only after the table is assigned, so a failing schema lookup leaves the
                // instance uninitialized and the next call tries again.
                _isInitialized = true;
            }
        }

        #endregion
    }
}
