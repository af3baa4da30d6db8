using System.Collections.Concurrent;
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.Templates;
using QuareVel.AdoNetCore.Contracts.Services.Transaction;
using QuareVel.AdoNetCore.Services.Transaction;
using QuareVel.AdoNetCore.VistaDb.Internal;
using QuareVel.AdoNetCore.VistaDb.Services.Adapter;
using QuareVel.AdoNetCore.VistaDb.Services.Command;
using QuareVel.AdoNetCore.VistaDb.Services.Connection;
using QuareVel.AdoNetCore.VistaDb.Services.DataReader;
using QuareVel.AdoNetCore.VistaDb.Services.DataSet;
using QuareVel.AdoNetCore.VistaDb.Services.Entity;
using QuareVel.AdoNetCore.VistaDb.Services.Templates;
using QuareVel.AdoNetCore.Model;
using QuareVel.AdoNetCore.VistaDb.Model;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using VistaDB.Diagnostic;
using VistaDB.Provider;
using ILogger = QuareVel.Logger.Contracts.Services.ILogger;

namespace QuareVel.AdoNetCore.VistaDb.Services.DataStore
{
    using DataSet = System.Data.DataSet;

    /// <summary>
    /// The data store connection service.
    /// </summary>
    internal class VistaDbDataSourceProviderService : IProvideDatabaseDataStoreService
    {
        /// <summary>
        /// The logger service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The type resolver service.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// The data store connection string service.
        /// </summary>
        private readonly IProvideDataStoreConnectionStringService _dataStoreConnectionStringService;

        /// <summary>
        /// The data date time information service.
        /// </summary>
        private readonly IProvideDateTimeInformation _dataDateTimeInformationService;

        /// <summary>
        /// The audit trail global information storage service.
        /// </summary>
        private readonly IAuditTrailGlobalInformationStorageService _auditTrailGlobalInformationStorageService;

        /// <summary>
        /// The dto audit trail information save service.
        /// </summary>
        private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;

        /// <summary>
        /// The audit trail executed db command parser service.
        /// </summary>
        private readonly IProvideAuditTrailExecutedDbCommandParserService _auditTrailExecutedDbCommandParserService;

        /// <summary>
        /// The audit trail data entry list load service.
        /// </summary>
        private readonly ILoadAuditTrailDataEntryListService _auditTrailDataEntryListLoadService;

        /// <summary>
        /// The audit trail db command execution parameters factory service.
        /// </summary>
        private readonly IProvideAuditTrailDbCommandExecutionParametersFactoryService _auditTrailDbCommandExecutionParametersFactoryService;

        /// <summary>
        /// The audit trail configuration settings service.
        /// </summary>
        private readonly ILoadConfigurationService<AuditTrailConfigurationSettings> _auditTrailConfigurationSettingsService;

        /// <summary>
        /// The track data store nested operation manager service.
        /// </summary>
        private readonly ITrackDataStoreNestedOperationManagerService _trackDataStoreNestedOperationManagerService;

        /// <summary>
        /// The entity serialization provider service.
        /// </summary>
        private readonly IEntitySerializationProviderService<string> _entitySerializationProviderService;

        /// <summary>
        /// The VistaDb connection provider service.
        /// </summary>
        private readonly VistaDbConnectionProviderService _vistaDbConnectionProviderService;

        /// <summary>
        /// The vista db data adapter creation service.
        /// </summary>
        private readonly VistaDbDataAdapterCreationService _vistaDbDataAdapterCreationService;

        /// <summary>
        /// The vista db data reader creation service.
        /// </summary>
        private readonly VistaDbDataReaderCreationService _vistaDbDataReaderCreationService;

        /// <summary>
        /// The vista db data set service.
        /// </summary>
        private readonly VistaDbDataSetCreationService _vistaDbDataSetCreationService;

        /// <summary>
        /// The vista db command creation service.
        /// </summary>
        private readonly VistaDbCommandCreationService _vistaDbCommandCreationService;

        /// <summary>
        /// The vista db command parameter creation service.
        /// </summary>
        private readonly VistaDbCommandParameterCreationService _vistaDbCommandParameterCreationService;

        /// <summary>
        /// The vista db default command parameter add service.
        /// </summary>
        private readonly VistaDbDefaultCommandParametersAddService _vistaDbDefaultCommandParameterAddService;

        /// <summary>
        /// The settings storage service.
        /// </summary>
        private readonly IProvideSettingsStorage _settingsStorageService;

        /// <summary>
        /// The VistaDb command execution service.
        /// </summary>
        private readonly VistaDbCommandExecutionService _vistaDbCommandExecutionService;

        /// <summary>
        /// The current audit trail entries.
        /// </summary>
        private readonly List<DtoAuditTrailDataEntry> _currentAuditTrailEntries;

        /// <summary>
        /// The data store id.
        /// </summary>
        private readonly Guid _dataStoreId;

        /// <summary>
        /// The db connection initialization locker.
        /// </summary>
        private readonly object _dbConnectionInitializationLocker = new();

        /// <summary>
        /// Set to 1 once the VistaDB logging sink has been added to the static logging.
        /// </summary>
        private static int _vistaDbLoggingSinkAdded;

        /// <summary>
        /// The Db Connection (VistaDb specific)
        /// </summary>
        private VistaDBConnection? _dbConnection;

        /// <summary>
        /// The db transaction.
        /// </summary>
        private IDbTransaction? _dbTransaction;

        /// <summary>
        /// The is disposed.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// The is loading audit trail configuration settings.
        /// </summary>
        private bool _isLoadingAuditTrailConfigurationSettings;

        /// <summary>
        /// The current audit trail session.
        /// </summary>
        private AuditTrailSession? _currentAuditTrailSession;

        /// <summary>
        /// Gets a value indicating whether is audit trail enabled.
        /// </summary>
        private bool IsAuditTrailEnabled
        {
            get
            {
                this.LoadAuditTrailConfigurationSetting();

                // When no settings are loaded, auditing defaults to enabled.
                return this.CachedAuditTrailConfigurationSettings?.EnableAuditTrail ?? true;
            }
        }

        /// <summary>
        /// Gets or sets the cached audit trail configuration settings.
        /// </summary>
        private AuditTrailConfigurationSettings? CachedAuditTrailConfigurationSettings
        {
            // The settings are cached in the shared settings storage under a fixed key, not in a
            // field. Every instance that uses the same storage therefore sees the same cached
            // value.
            get => _settingsStorageService.TryGet<AuditTrailConfigurationSettings>(
                "CachedAuditTrailConfigurationSettings",
                out var settings)
                ? settings : null;
            set => _settingsStorageService.TryStore(
                "CachedAuditTrailConfigurationSettings",
                value);
        }

        /// <summary>
        /// Gets the data store connection information.
        /// </summary>
        private DataStoreConnectionInformation DataStoreConnectionInformation { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VistaDbDataSourceProviderService"/> class.
        /// </summary>
        /// <param name="dataStoreId">
        /// The data store ID.
        /// </param>
        /// <param name="logFactoryService">
        /// The log factory service.
        /// </param>
        /// <param name="typeResolverService">
        /// The type resolver service.
        /// </param>
        /// <param name="dataStoreConnectionStringService">
        /// The data store connection string service.
        /// </param>
        /// <param name="dataDateTimeInformationService">
        /// The data date time information service.
        /// </param>
        /// <param name="auditTrailGlobalInformationStorageService">
        /// The audit trail global information storage service.
        /// </param>
        /// <param name="auditTrailInformationSaveService">
        /// The audit trail information save service.
        /// </param>
        /// <param name="auditTrailExecutedDbCommandParserService">
        /// The audit trail executed db command parser service.
        /// </param>
        /// <param name="auditTrailDataEntryListLoadService">
        /// The audit trail data entry list load service.
        /// </param>
        /// <param name="auditTrailDbCommandExecutionParametersFactoryService">
        /// The audit trail db command execution parameters factory service.
        /// </param>
        /// <param name="auditTrailConfigurationSettingsService">
        /// The audit trail configuration settings service.
        /// </param>
        /// <param name="dataStoreStorageTypeService">
        /// The data store storage type service.
        /// </param>
        /// <param name="entitySerializationProviderService">
        /// The entity serialization provider service.
        /// </param>
        /// <param name="vistaDbConnectionProviderService">
        /// The VistaDb connection provider service.
        /// </param>
        /// <param name="vistaDbDataAdapterCreationService">
        /// The VistaDb data adapter creation service.
        /// </param>
        /// <param name="vistaDbDataSetCreationService">
        /// The VistaDb data set creation service.
        /// </param>
        /// <param name="vistaDbCommandCreationService">
        /// The VistaDb command creation service.
        /// </param>
        /// <param name="vistaDbCommandParameterCreationService">
        /// The VistaDb command parameter creation service.
        /// </param>
        /// <param name="vistaDbDefaultCommandParameterAddService">
        /// The VistaDb default add command parameter service.
        /// </param>
        /// <param name="settingsStorageService">
        /// The settings storage service.
        /// </param>
        public VistaDbDataSourceProviderService(
            Guid dataStoreId,
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideDataStoreConnectionStringService dataStoreConnectionStringService,
            IProvideDateTimeInformation dataDateTimeInformationService,
            IAuditTrailGlobalInformationStorageService auditTrailGlobalInformationStorageService,
            ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
            IProvideAuditTrailExecutedDbCommandParserService auditTrailExecutedDbCommandParserService,
            ILoadAuditTrailDataEntryListService auditTrailDataEntryListLoadService,
            IProvideAuditTrailDbCommandExecutionParametersFactoryService auditTrailDbCommandExecutionParametersFactoryService,
            ILoadConfigurationService<AuditTrailConfigurationSettings> auditTrailConfigurationSettingsService,
            IProvideConnectionInformationStorageTypeService dataStoreStorageTypeService,
            IEntitySerializationProviderService<string> entitySerializationProviderService,
            VistaDbConnectionProviderService vistaDbConnectionProviderService,
            VistaDbDataAdapterCreationService vistaDbDataAdapterCreationService,
            VistaDbDataSetCreationService vistaDbDataSetCreationService,
            VistaDbCommandCreationService vistaDbCommandCreationService,
            VistaDbCommandParameterCreationService vistaDbCommandParameterCreationService,
            VistaDbDefaultCommandParametersAddService vistaDbDefaultCommandParameterAddService,
            IProvideSettingsStorage settingsStorageService)
        {
            // This service is used only in the constructor, to choose the connection information
            // provider, so it is checked here but not stored.
            if (dataStoreStorageTypeService == null)
                throw new ArgumentNullException(nameof(dataStoreStorageTypeService));

            _typeResolverService = typeResolverService
                                   ?? throw new ArgumentNullException(nameof(typeResolverService));
            _dataStoreConnectionStringService = dataStoreConnectionStringService
                                                   ?? throw new ArgumentNullException(nameof(dataStoreConnectionStringService));
            _dataDateTimeInformationService = dataDateTimeInformationService ?? throw new ArgumentNullException(
                                                  nameof(dataDateTimeInformationService));
            _auditTrailGlobalInformationStorageService = auditTrailGlobalInformationStorageService
                                                         ?? throw new ArgumentNullException(
                                                             nameof(auditTrailGlobalInformationStorageService));
            _auditTrailInformationSaveService = auditTrailInformationSaveService
                                                ?? throw new ArgumentNullException(
                                                    nameof(auditTrailInformationSaveService));
            _auditTrailExecutedDbCommandParserService = auditTrailExecutedDbCommandParserService
                                                        ?? throw new ArgumentNullException(
                                                            nameof(auditTrailExecutedDbCommandParserService));
            _auditTrailDataEntryListLoadService =
                auditTrailDataEntryListLoadService
                ?? throw new ArgumentNullException(nameof(auditTrailDataEntryListLoadService));
            _auditTrailDbCommandExecutionParametersFactoryService = auditTrailDbCommandExecutionParametersFactoryService
                                                                    ?? throw new ArgumentNullException(
                                                                        nameof(auditTrailDbCommandExecutionParametersFactoryService));
            _auditTrailConfigurationSettingsService = auditTrailConfigurationSettingsService
                                                      ?? throw new ArgumentNullException(
                                                          nameof(auditTrailConfigurationSettingsService));
            _entitySerializationProviderService = entitySerializationProviderService
                                                  ?? throw new ArgumentNullException(
                                                      nameof(entitySerializationProviderService));
            _vistaDbConnectionProviderService = vistaDbConnectionProviderService
                                                ?? throw new ArgumentNullException(nameof(vistaDbConnectionProviderService));
            _vistaDbDataAdapterCreationService = vistaDbDataAdapterCreationService
                                                 ?? throw new ArgumentNullException(nameof(vistaDbDataAdapterCreationService));
            _vistaDbDataSetCreationService =
                vistaDbDataSetCreationService ?? throw new ArgumentNullException(nameof(vistaDbDataSetCreationService));
            _vistaDbCommandCreationService =
                vistaDbCommandCreationService ?? throw new ArgumentNullException(nameof(vistaDbCommandCreationService));
            _vistaDbCommandParameterCreationService = vistaDbCommandParameterCreationService
                                                      ?? throw new ArgumentNullException(
                                                          nameof(vistaDbCommandParameterCreationService));
            _vistaDbDefaultCommandParameterAddService = vistaDbDefaultCommandParameterAddService
                                                        ?? throw new ArgumentNullException(
                                                            nameof(vistaDbDefaultCommandParameterAddService));
            _settingsStorageService = settingsStorageService
                                      ?? throw new ArgumentNullException(nameof(settingsStorageService));
            // These two services are resolved per data store rather than injected. This ties each
            // one to this store's id.
            _vistaDbDataReaderCreationService =
                typeResolverService.Resolve<VistaDbDataReaderCreationService>(dataStoreId);
            _vistaDbCommandExecutionService =
                typeResolverService.Resolve<VistaDbCommandExecutionService>(dataStoreId);
            _logger = logFactoryService.Create(AdoNetCoreVistaDbConstants.LoggerName);
            _currentAuditTrailEntries = new List<DtoAuditTrailDataEntry>();
            _dataStoreId = dataStoreId;

            // A VistaDB logging sink is added to the library's static logging and set to errors
            // only. This affects the whole process, and the sink is added only once per process.
            if (Interlocked.CompareExchange(ref _vistaDbLoggingSinkAdded, 1, 0) == 0)
            {
                Logging.Add(new VistaDbLoggingService(logFactoryService));
            }
            Logging.LoggingLevel = LogLevel.Error;

            _trackDataStoreNestedOperationManagerService =
                _typeResolverService.Resolve<ITrackDataStoreNestedOperationManagerService>(_dataStoreId);

            // The handler is attached here and detached in Dispose. Without detaching it, the
            // execution service would keep this instance alive and keep feeding it events.
            _vistaDbCommandExecutionService.DbCommandExecuted += this.DbCommandExecutionServiceOnDbCommandExecuted;

            var dataStoreConnectionInformationService =
                _typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>(dataStoreStorageTypeService.Get());

            var dataStoreConnectionInformation = dataStoreConnectionInformationService
                .Load(dataStoreId);

            // The missing connection information is detected here, at construction, rather than on
            // the first Start.
            if (dataStoreConnectionInformation == null)
            {
                throw new InvalidOperationException($"Undefined connection information for data store \"{dataStoreId}\"");
            }

            this.DataStoreConnectionInformation = dataStoreConnectionInformation;
        }

        /// <summary>
        /// Gets a value indicating whether is started.
        /// </summary>
        public bool IsStarted { get; private set; }

        /// <summary>
        /// The start.
        /// </summary>
        /// <param name="session">
        /// The session.
        /// </param>
        public void Start(AuditTrailSession? session = null)
        {
            try
            {
                // A session is opened only when auditing is enabled, the store is not the audit
                // trail store, and no session is already active. Nested Start calls therefore keep
                // the outer session.
                if (IsAuditTrailEnabled &&
                    _dataStoreId != AuditTrailSignatures.DataStoreAuditTrail &&
                    _currentAuditTrailSession == null)
                {
                    // If no session is supplied, one is built from the user id and login name held
                    // in global storage. A missing value leaves that property null or default.
                    if (session == null)
                    {
                        _auditTrailGlobalInformationStorageService.TryGet<Guid?>(
                            AuditTrailSignatures.AuditTrailGlobalInformationUserId,
                            out var userId);

                        _auditTrailGlobalInformationStorageService.TryGet<string>(
                            AuditTrailSignatures.AuditTrailGlobalInformationUserLoginName,
                            out var userLoginName);

                        session = new AuditTrailSession
                        {
                            Id = Guid.NewGuid(),
                            Origin = AuditTrailSignatures.SessionOriginDefault,
                            Timestamp = _dataDateTimeInformationService.Now,
                            UserId = userId,
                            UserLoginName = userLoginName
                        };
                    }
                    _currentAuditTrailSession = session;
                }

                // The caller's identity is the tracking key, so the matching Commit or Rollback
                // must come from the same method. Passing false means a new transaction is not
                // forced.
                this.OpenConnectionCreateTransaction(GetOriginTrackingString(), false);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while opening connection.");
                throw;
            }
        }

        /// <summary>
        /// The start transaction.
        /// </summary>
        /// <param name="session">
        /// The session.
        /// </param>
        public void StartTransaction(AuditTrailSession? session = null)
        {
            try
            {
                if (IsAuditTrailEnabled &&
                    _dataStoreId != AuditTrailSignatures.DataStoreAuditTrail &&
                    _currentAuditTrailSession == null)
                {
                    if (session == null)
                    {
                        _auditTrailGlobalInformationStorageService.TryGet<Guid?>(
                            AuditTrailSignatures.AuditTrailGlobalInformationUserId,
                            out var userId);

                        _auditTrailGlobalInformationStorageService.TryGet<string>(
                            AuditTrailSignatures.AuditTrailGlobalInformationUserLoginName,
                            out var userLoginName);

                        session = new AuditTrailSession
                        {
                            Id = Guid.NewGuid(),
                            Origin = AuditTrailSignatures.SessionOriginDefault,
                            Timestamp = _dataDateTimeInformationService.Now,
                            UserId = userId,
                            UserLoginName = userLoginName
                        };
                    }
                    _currentAuditTrailSession = session;
                }

                // Passing true asks the nested tracker to start a real transaction for this scope.
                this.OpenConnectionCreateTransaction(GetOriginTrackingString(), true);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while opening connection and starting transaction.");
                throw;
            }
        }

        /// <summary>
        /// The commit.
        /// </summary>
        public void Commit()
        {
            // The commit only takes effect when the tracker reports that the outermost scope has
            // finished. An inner commit returns false and changes nothing here.
            if (this.CommitTransaction(GetOriginTrackingString()))
            {
                // The connection is closed before the audit trail is saved. The save therefore
                // runs outside this store's transaction, and a failed save cannot undo data that
                // is already committed.
                this.CloseConnection();

                if (_currentAuditTrailEntries.Any() &&
                    _currentAuditTrailSession != null)
                {
                    var auditTrailInformation = new DtoAuditTrailInformation
                    {
                        Session = _currentAuditTrailSession,
                        Entries = _currentAuditTrailEntries
                    };

                    try
                    {
                        // A save that reports failure is turned into an exception, so both failure
                        // paths end at the single log below.
                        var (success, message) = _auditTrailInformationSaveService.Save(auditTrailInformation);

                        if (!success)
                        {
                            throw new ApplicationException($"Audit trail save failed with message: {message}");
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failed audit save is logged and swallowed. The data commit stands, and
                        // the pending entries are discarded below.
                        _logger.Error(exception, "Failure while saving audit trail information.");
                    }
                }

                // Session state is reset only after the outermost commit. Entries gathered by
                // nested scopes build up until then.
                _currentAuditTrailSession = null;
                _currentAuditTrailEntries.Clear();
                this.AuditTrailCurrentSubEntity = null;
            }
        }

        /// <summary>
        /// The rollback.
        /// </summary>
        public void Rollback()
        {
            // As with commit, only the outermost rollback closes the connection and discards the
            // pending audit entries.
            if (this.RollbackTransaction(GetOriginTrackingString()))
            {
                this.CloseConnection();
                _currentAuditTrailSession = null;
                _currentAuditTrailEntries.Clear();
                this.AuditTrailCurrentSubEntity = null;
            }
        }

        /// <summary>
        /// Gets or sets the audit trail current sub-entity.
        /// </summary>
        public Guid? AuditTrailCurrentSubEntity { get; set; }

        #region data store connection service methods implementations

        /// <summary>
        /// The get db connection.
        /// </summary>
        /// <returns>
        /// The <see cref="IDbConnection"/>.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Db connection is invalid.
        /// </exception>
        public IDbConnection GetDbConnection()
        {
            // This throws when called before Start or StartTransaction, or after the connection
            // has been closed.
            return _dbConnection ?? throw new InvalidOperationException("DbConnection is undefined.");
        }

        /// <summary>
        /// Gets the current db transaction or null.
        /// </summary>
        /// <returns>The current transaction or null if it is unavailable.</returns>
        public IDbTransaction? GetDbTransaction()
        {
            return _dbTransaction;
        }

        /// <summary>
        /// The assign transaction or connection.
        /// </summary>
        /// <param name="dbCommand">
        /// The db command.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// The db connection is not opened
        /// </exception>
        public void AssignTransactionOrConnection(IDbCommand dbCommand)
        {
            if (dbCommand == null)
                throw new ArgumentNullException(nameof(dbCommand));

            var transaction = this.GetDbTransaction();

            // Inside a transaction, the command takes its connection from the transaction so the
            // two always match.
            if (transaction != null)
            {
                dbCommand.Transaction = transaction;
                dbCommand.Connection = transaction.Connection;
            }
            else
            {
                dbCommand.Connection = this.GetDbConnection();
            }
        }

        /// <summary>
        /// The create data adapter.
        /// </summary>
        /// <param name="dbCommand">
        /// The db command.
        /// </param>
        /// <returns>
        /// The <see cref="IDataAdapter"/>.
        /// </returns>
        public IDataAdapter CreateDataAdapter(IDbCommand dbCommand)
        {
            return _vistaDbDataAdapterCreationService.Create(dbCommand);
        }

        /// <summary>
        /// The create data reader.
        /// </summary>
        /// <param name="dbCommand">
        /// The db command.
        /// </param>
        /// <returns>
        /// The <see cref="IDataReader"/>.
        /// </returns>
        public IDataReader CreateDataReader(IDbCommand dbCommand)
        {
            return _vistaDbDataReaderCreationService.Create(dbCommand);
        }

        /// <summary>
        /// The create data reader async.
        /// </summary>
        /// <param name="dbCommand">
        /// The db command.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The task.
        /// </returns>
        public async Task<IDataReader> GetDataReaderServiceAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
        {
            var result = await _vistaDbDataReaderCreationService.CreateAsync(dbCommand, cancellationToken);

            return result;
        }

        /// <summary>
        /// The create data set.
        /// </summary>
        /// <param name="dbCommand">
        /// The db command.
        /// </param>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public DataSet CreateDataSet(IDbCommand dbCommand)
        {
            return _vistaDbDataSetCreationService.Create(dbCommand);
        }

        /// <summary>
        /// The create data set async.
        /// </summary>
        /// <param name="dbCommand">
        /// The db command.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task{DataSet}"/>.
        /// </returns>
        public async Task<DataSet> CreateDataSetAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
        {
            var result = await _vistaDbDataSetCreationService.CreateAsync(dbCommand, cancellationToken);

            return result;
        }

        /// <summary>
        /// The get db command creation service.
        /// </summary>
        /// <returns>
        /// The <see cref="ICreateDbCommandService"/>.
        /// </returns>
        public ICreateDbCommandService GetDbCommandCreationService()
        {
            return _vistaDbCommandCreationService;
        }

        /// <summary>
        /// The get db command parameter service.
        /// </summary>
        /// <returns>
        /// The <see cref="ICreateDbCommandParameterService"/>.
        /// </returns>
        public ICreateDbCommandParameterService GetDbCommandParameterService()
        {
            return _vistaDbCommandParameterCreationService;
        }

        /// <summary>
        /// The get db command parameter service with default values.
        /// </summary>
        /// <returns>
        /// The <see cref="IAddDefaultCommandParametersService"/>.
        /// </returns>
        public IAddDefaultCommandParametersService GetAddDefaultCommandParametersService()
        {
            return _vistaDbDefaultCommandParameterAddService;
        }

        /// <summary>
        /// The db command execution service.
        /// </summary>
        /// <returns>
        /// The <see cref="IExecuteDbCommandService"/>.
        /// </returns>
        public IExecuteDbCommandService GetDbCommandExecutionService()
        {
            return _vistaDbCommandExecutionService;
        }

        /// <summary>
        /// Gets the entities provider service.
        /// </summary>
        /// <typeparam name="T">
        /// The type with default constructor and properties marked with
        ///     attribute inherited from <see cref="T:QuareVel.AdoNetCore.Model.Entities.EntityPropertyBaseAttribute" />
        /// </typeparam>
        /// <returns>
        /// The <see cref="IProvideEntitiesService{T}" />.
        /// </returns>
        public IProvideEntitiesService<T> GetEntitiesProviderService<T>() where T : class, new()
        {
            return _typeResolverService.Resolve<VistaDbEntitiesProviderService<T>>(_dataStoreId);
        }

        /// <summary>
        /// Gets the simple entities provider service.
        /// </summary>
        /// <typeparam name="T"> The type with default constructor and only public read-write properties</typeparam>
        /// <returns>
        /// The <see cref="IProvideSimpleEntitiesService{T}" />.
        /// </returns>
        public IProvideSimpleEntitiesService<T> GetSimpleEntitiesProviderService<T>() where T : new()
        {
            return _typeResolverService.Resolve<VistaDbSimpleEntitiesProviderService<T>>(_dataStoreId);
        }

        /// <summary>
        /// Gets the hash set provider service.
        /// </summary>
        /// <typeparam name="T"> The type with default constructor and only public read-write properties</typeparam>
        /// <returns>
        /// The <see cref="IProvideHashSetService{T}" />.
        /// </returns>
        public IProvideHashSetService<T> GetHashsetProviderService<T>() where T : new()
        {
            return _typeResolverService.Resolve<VistaDbHashsetProviderService<T>>(_dataStoreId);
        }

        /// <summary>
        /// Gets the sql statement template service.
        /// </summary>
        /// <returns></returns>
        public IProvideSqlStatementTemplateService GetSqlStatementTemplateService()
        {
            return _typeResolverService.Resolve<VistaDbSqlStatementTemplateProviderService>(null);
        }

        /// <summary>
        /// Gets data manipulation command service.
        /// </summary>
        /// <typeparam name="T">
        /// The entity type. Should be a class with default constructor and properties marked with
        ///     attribute inherited from <see cref="T:QuareVel.AdoNetCore.Model.Entities.EntityPropertyBaseAttribute" />
        /// </typeparam>
        /// <returns>
        /// Data manipulation command service.
        /// </returns>
        public IProvideDataManipulationCommandService<T> GetDataManipulationService<T>()
        {
            return _typeResolverService.Resolve<IProvideDataManipulationCommandService<T>>(_dataStoreId);
        }

        /// <summary>
        /// The reinitialize.
        /// </summary>
        public void Reinitialize()
        {
            // The shared cache is cleared first, so the load below fetches fresh settings instead
            // of returning early.
            this.CachedAuditTrailConfigurationSettings = null;
            this.LoadAuditTrailConfigurationSetting();
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region private and protected methods

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="isDisposing">
        /// The is disposing.
        /// </param>
        private void Dispose(bool isDisposing)
        {
            if (this._isDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                try
                {
                    // A nonempty disposing origin string rolls back any transaction still open
                    // under that key before the connection closes.
                    if (!string.IsNullOrEmpty(TrackDataStoreNestedOperationManagerService.DisposingTrackOriginString))
                    {
                        this.RollbackTransaction(TrackDataStoreNestedOperationManagerService.DisposingTrackOriginString);
                    }

                    this.CloseConnection();

                    _vistaDbCommandExecutionService.DbCommandExecuted -=
                        this.DbCommandExecutionServiceOnDbCommandExecuted;
                    _trackDataStoreNestedOperationManagerService.Dispose();
                }
                catch (Exception exception)
                {
                    _logger.Error(exception, "Failure while disposing data store.");
                    // If cleanup fails, the error propagates and the instance is not marked
                    // disposed, so Dispose can be tried again.
                    throw;
                }

                this._isDisposed = true;
            }
        }

        /// <summary>
        /// The open connection.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Undefined connection string for data store.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Connection to data store is invalid.
        /// </exception>
        private void OpenConnection()
        {
            // This is double-checked locking. The unlocked check avoids taking the lock once the
            // connection is open; the check repeated inside the lock stops two threads from both
            // opening one.
            if (this.IsStarted)
                return;

            lock (_dbConnectionInitializationLocker)
            {
                if (this.IsStarted)
                    return;

                if (this.DataStoreConnectionInformation == null)
                {
                    throw new InvalidOperationException("DataStore Connection Information is undefined.");
                }

                var connectingString = _dataStoreConnectionStringService.Get(this.DataStoreConnectionInformation);

                if (string.IsNullOrEmpty(connectingString))
                {
                    throw new InvalidOperationException("Undefined connecting string for data store.");
                }

                var connection = _vistaDbConnectionProviderService.GetOpen(connectingString);

                // Any connection that is not a VistaDBConnection is rejected, because later code
                // relies on the concrete type.
                this._dbConnection = connection as VistaDBConnection;

                if (this._dbConnection == null)
                {
                    throw new InvalidOperationException("Connection to data store is invalid.");
                }

                this.IsStarted = true;
            }
        }

        /// <summary>
        /// The close connection.
        /// </summary>
        private void CloseConnection()
        {
            if (!this.IsStarted)
                return;

            lock (_dbConnectionInitializationLocker)
            {
                if (!this.IsStarted)
                    return;

                try
                {
                    // If Close throws, the exception propagates before Dispose runs. IsStarted
                    // then stays true, and the connection field stays set.
                    this._dbConnection?.Close();
                }
                catch (Exception exception)
                {
                    _logger.Error(exception, "Failure while closing connection.");
                    throw;
                }

                this._dbConnection?.Dispose();
                this._dbConnection = null;
                this.IsStarted = false;
            }
        }

        /// <summary>
        /// The create transaction.
        /// </summary>
        /// <param name="dataStoreOriginTrackingString">
        /// The data store origin tracking string.
        /// </param>
        /// <param name="startNewTransaction">
        /// The start new transaction.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// Transaction can't be created without a connection.
        /// </exception>
        private void CreateTransaction(string dataStoreOriginTrackingString, bool startNewTransaction)
        {
            if (this._dbConnection == null)
            {
                throw new InvalidOperationException("Transaction can't be created without a connection.");
            }

            try
            {
                // The tracker decides whether to reuse the outer transaction or begin a new one.
                // Its return value replaces the current transaction.
                this._dbTransaction = _trackDataStoreNestedOperationManagerService.StartTracking(
                    this._dbConnection, dataStoreOriginTrackingString, startNewTransaction);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while starting transaction.");
                throw;
            }
        }

        /// <summary>
        /// The commit transaction.
        /// </summary>
        /// <param name="dataStoreOriginTrackingString">
        /// The data store origin tracking string.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CommitTransaction(string dataStoreOriginTrackingString)
        {
            try
            {
                var committed = _trackDataStoreNestedOperationManagerService.FinishSuccess(dataStoreOriginTrackingString);

                // The transaction reference is cleared only when the tracker actually finished it.
                // An inner scope leaves it in place for the outer one.
                if (committed)
                {
                    this._dbTransaction = null;
                }

                return committed;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while committing transaction.");
                throw;
            }
        }

        /// <summary>
        /// The rollback transaction.
        /// </summary>
        /// <param name="dataStoreOriginTrackingString">
        /// The data store origin tracking string.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool RollbackTransaction(string dataStoreOriginTrackingString)
        {
            try
            {
                var rolledBack = _trackDataStoreNestedOperationManagerService.FinishFail(dataStoreOriginTrackingString);

                // As with commit, an inner rollback leaves the transaction for the outer scope to
                // finish.
                if (rolledBack)
                {
                    this._dbTransaction = null;
                }

                return rolledBack;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while rolling back transaction.");
                throw;
            }
        }

        /// <summary>
        /// The open connection create transaction.
        /// </summary>
        /// <param name="dataStoreOriginTrackingString">
        /// The data store origin tracking string.
        /// </param>
        /// <param name="startNewTransaction">
        /// The start new transaction.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// The exception.
        /// </exception>
        private void OpenConnectionCreateTransaction(string dataStoreOriginTrackingString, bool startNewTransaction)
        {
            if (this.DataStoreConnectionInformation == null)
            {
                throw new InvalidOperationException("Undefined connection information for data store.");
            }

            // The connection must be open before the transaction is created, because
            // CreateTransaction throws when there is no connection.
            this.OpenConnection();

            this.CreateTransaction(dataStoreOriginTrackingString, startNewTransaction);
        }

        /// <summary>
        /// The db command execution service on db command executed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void DbCommandExecutionServiceOnDbCommandExecuted(object? sender, DbCommandExecutedEventArgs e)
        {
            // Nothing is recorded without an active session, and commands against the audit
            // trail's own store are never recorded. Recording those would make writing the audit
            // trail produce more audit entries.
            if (_currentAuditTrailSession == null ||
                e == null ||
                e.Command == null ||
                e.DataStoreId == AuditTrailSignatures.DataStoreAuditTrail)
            {
                return;
            }

            try
            {
                this.LoadAuditTrailConfigurationSetting();

                // If the factory or its Get returns null, the command goes unrecorded rather than
                // raising an error.
                var auditTrailExecutionParameters = _auditTrailDbCommandExecutionParametersFactoryService.Create()?.
                        Get(this.CachedAuditTrailConfigurationSettings);

                if (auditTrailExecutionParameters == null)
                {
                    return;
                }

                var (operation, entityNames, _) =
                    _auditTrailExecutedDbCommandParserService.Parse(e.Command);

                var entityNamesList = entityNames?.ToList();

                // Commands the parser cannot classify, or that touch no entity, are ignored.
                if (operation == AuditTrailOperation.None ||
                    entityNames == null ||
                    !entityNamesList!.Any())
                {
                    return;
                }

                // exclude enlisted items
                if (auditTrailExecutionParameters.AuditTrailOperationNamesToExclude?.
                        Any(operationNameToExclude => operation == operationNameToExclude) == true)
                {
                    return;
                }

                // A prefix match on any single entity name excludes the whole command, even when
                // it touches other entities that are not excluded. The comparison ignores case.
                if (auditTrailExecutionParameters.AuditTrailEntityNamePrefixesToExclude?.
                    Any(prefix => entityNamesList!.Any(entityName =>
                        entityName?.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase) == true)) == true)
                {
                    return;
                }

                // Likewise, an exact name match (ignoring case) on any one entity excludes the
                // whole command.
                if (auditTrailExecutionParameters.AudiTrailEntitiesToExclude?.Any(entityNameToExclude =>
                        entityNamesList!.Any(entityName =>
                            string.Equals(entityNameToExclude, entityName, StringComparison.InvariantCultureIgnoreCase)))
                    == true)
                {
                    return;
                }

                var auditTrailEntityFields = new List<AuditTrailEntityField>();
                // The entry id is created first so that each field can point to its entry before
                // the entry exists.
                var auditTrailEntryId = Guid.NewGuid();

                if (e.Command?.Parameters != null)
                {
                    foreach (var parameter in e.Command.Parameters)
                    {
                        // Parameters that are unnamed, empty-named or not IDataParameter are
                        // skipped. Only named parameters produce field records.
                        if (parameter is IDataParameter { ParameterName: not null and not "" } dataParameter)
                        {
                            // exclude parameters
                            if (auditTrailExecutionParameters.AuditTrailParameterNamePrefixesToExclude?
                                    .Any(prefix =>
                                        dataParameter.ParameterName?.StartsWith(
                                            prefix,
                                            StringComparison.InvariantCultureIgnoreCase) == true) == true)
                            {
                                continue;
                            }

                            // Each value is serialized to a string so that every field is stored
                            // in the same form whatever its type.
                            var serializedParameterValue =
                                _entitySerializationProviderService.Serialize(dataParameter.Value);

                            auditTrailEntityFields.Add(new AuditTrailEntityField
                            {
                                Id = Guid.NewGuid(),
                                DataEntryId = auditTrailEntryId,
                                Name = dataParameter.ParameterName!,
                                Value = serializedParameterValue
                            });
                        }
                    }
                }

                // The sequence counts the entries already saved for this session plus those still
                // pending in memory. For example, 3 stored plus 2 pending gives sequence 5. A
                // reused session therefore keeps counting from where it left off instead of
                // restarting at 0.
                var maximumSequence =
                    _auditTrailDataEntryListLoadService
                        .LoadByAuditTrailSessionIds(new[] { _currentAuditTrailSession.Id })
                        .Count();

                maximumSequence += _currentAuditTrailEntries.Count;

                var auditTrailEntry = new DtoAuditTrailDataEntry
                {
                    Id = auditTrailEntryId,
                    SessionId = _currentAuditTrailSession.Id,
                    Operation = operation,
                    EntityName = string.Join(",", entityNamesList!),
                    Sequence = maximumSequence,
                    SubEntity = this.AuditTrailCurrentSubEntity,
                    Fields = auditTrailEntityFields
                };

                _currentAuditTrailEntries.Add(auditTrailEntry);
            }
            catch (Exception exception)
            {
                _logger.Error(exception,
                    $"Failure while preparing audit trail entry.{Environment.NewLine}" +
                    $"CommandText: {e.Command?.CommandText}{Environment.NewLine}" +
                    $"Operation: {e.Operation}");
                // Rethrowing makes a failure in audit preparation propagate to the code that
                // raised the command event.
                throw;
            }
        }

        /// <summary>
        /// The get origin tracking string.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private static string GetOriginTrackingString()
        {
            // Frame 0 is this method and frame 1 is Start, StartTransaction, Commit or Rollback,
            // so frame 2 is the external caller. The caller's identity becomes the tracking key. A
            // Start and its matching Commit or Rollback must therefore be called from the same
            // method, or the nested operation manager will not pair them. Adding another wrapper
            // layer between the caller and this method shifts the frame index.
            var frame = new System.Diagnostics.StackTrace().GetFrame(2);
            var method = frame?.GetMethod();

            // The key combines the method handle (as 16 hex digits), the declaring type and the
            // method name. For example, a handle of 0x1A2B gives "0000000000001a2b+Ns.Type+Save".
            // If the frame is missing, the key collapses to "++", and all such callers share it.
            var result =
                $"{method?.MethodHandle.Value.ToString("x16")}+{method?.ReflectedType?.FullName}+{method?.Name}";
            return result;
        }

        /// <summary>
        /// The load settings.
        /// </summary>
        private void LoadAuditTrailConfigurationSetting()
        {
            // This is a re-entrancy guard. Loading the settings can run commands on this store,
            // and their execution events call back here; without the guard that would recurse
            // forever. The flag is reset even if Load throws, so a later call can try again.
            if (_isLoadingAuditTrailConfigurationSettings)
            {
                return;
            }

            // A non-null cached value means the settings are already loaded. Reinitialize clears
            // the cache to force a reload.
            if (this.CachedAuditTrailConfigurationSettings != null)
            {
                return;
            }

            try
            {
                _isLoadingAuditTrailConfigurationSettings = true;
                this.CachedAuditTrailConfigurationSettings = _auditTrailConfigurationSettingsService.Load();
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading audit trail configuration settings");
                throw;
            }
            finally
            {
                _isLoadingAuditTrailConfigurationSettings = false;
            }
        }
        #endregion
    }
}
