/*
 * Tells whether any audiology test row references a given instrument ID, synchronously or
 * asynchronously. On the first call Initialize caches the audiology test table schema. The command
 * selects the TOP 1 test detail ID from rows whose instrument column equals the ID, which is
 * passed as a typed parameter rather than written into the SQL. The store's simple entities
 * service returns the matches as Guids, and the answer is whether any came back. Failures inside
 * the try block are logged with the instrument ID and rethrown.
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
    /// Provides means to verify IDs of any audiology test referencing certain instrument
    /// </summary>
    internal class IsInstrumentReferencedInAnyAudiologyTestDataAccessService :
        IVerifyIsInstrumentReferencedInAudiologyTestDataAccessService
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
        /// The schema service is resolved once here under the patient-and-tests registration key,
        /// while the table is fetched lazily in Initialize.
        /// </summary>
        public IsInstrumentReferencedInAnyAudiologyTestDataAccessService(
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

        public bool IsInstrumentReferencedInAnyTest(Guid instrumentId)
        {
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Initialize has to run before the command is built, because
                // GetIsInstrumentReferencedCommand reads _audiologyTestTable, which is null until
                // then.
                Initialize();

                IDbCommand command = GetIsInstrumentReferencedCommand(databaseStoreService, instrumentId);
                IProvideSimpleEntitiesService<Guid> service = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();

                var ids = service.Get(command);

                // At most one row comes back, so true means at least one test row holds the
                // instrument ID and false means none does.
                return ids.Any();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while checking if instrument \"{instrumentId}\" is referenced inside an audiology test.");

                throw;
            }
        }

        public async Task<bool> IsInstrumentReferencedInAnyTestAsync(Guid instrumentId, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                Initialize();

                IDbCommand command = GetIsInstrumentReferencedCommand(databaseStoreService, instrumentId);
                IProvideSimpleEntitiesService<Guid> service = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
            
                // The token goes to the simple entities service; a cancellation that surfaces as
                // an exception is logged and rethrown like other failures.
                var ids = await service.GetAsync(command, cancellationToken);

                return ids.Any();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while checking if instrument \"{instrumentId}\" is referenced inside an audiology test (async).");

                throw;
            }
        }
        
        /// <summary>
        /// Only the store is null-checked; an empty instrument ID is not rejected and is queried
        /// like any other value.
        /// </summary>
        private IDbCommand GetIsInstrumentReferencedCommand(
            IProvideDatabaseDataStoreService databaseStoreService, Guid instrumentId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            // The table and both column names come from the schema entries keyed "TestDetailId"
            // and "InstrumentId", while the ID itself stays in the @instrumentId placeholder.
            string query =
                $"SELECT TOP 1 AT.{_audiologyTestTable.Columns["TestDetailId"].Name} FROM {_audiologyTestTable.Name} AS AT WHERE AT.{_audiologyTestTable.Columns["InstrumentId"].Name} = @instrumentId";

            IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, connection: null, transaction: null);

            // The parameter is created from the command itself, and its name must match the
            // @instrumentId placeholder in the query text for the value to be bound.
            IDbDataParameter instrumentIdParameter = command.CreateParameter();
            instrumentIdParameter.ParameterName = "@instrumentId";
            // DbType.Guid matches the Guid value assigned below, so the provider sends it as a
            // unique identifier rather than as text.
            instrumentIdParameter.DbType = DbType.Guid;
            instrumentIdParameter.Value = instrumentId;
            command.Parameters.Add(instrumentIdParameter);

            // Binding happens after the parameter is added; the command was created with
            // connection and transaction set to null and relies on this call before execution.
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
