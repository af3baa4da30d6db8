/*
 * Gives one SQL Server data store a single open connection, an optional tracked transaction and an
 * audit trail of the commands run while a session is open. Start or StartTransaction opens the
 * connection under a lock and registers a tracked operation, keyed by a string built from the
 * calling method. Commands are built and run through the provider services handed out here. The
 * executed-command event handler buffers one audit entry per qualifying command in memory. Commit
 * or Rollback must come from the same calling method as the matching start: only when the tracking
 * manager reports the operation finished is the connection closed and the buffered audit entries
 * saved (on commit) or dropped (on rollback).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.Templates;
using QuareVel.AdoNetCore.Contracts.Services.Transaction;
using QuareVel.AdoNetCore.Model;
using QuareVel.AdoNetCore.Services.Transaction;
using QuareVel.AdoNetCore.SqlServer.Model;
using QuareVel.AdoNetCore.SqlServer.Services.Adapter;
using QuareVel.AdoNetCore.SqlServer.Services.Command;
using QuareVel.AdoNetCore.SqlServer.Services.Connection;
using QuareVel.AdoNetCore.SqlServer.Services.DataReader;
using QuareVel.AdoNetCore.SqlServer.Services.DataSet;
using QuareVel.AdoNetCore.SqlServer.Services.Entity;
using QuareVel.AdoNetCore.SqlServer.Services.Templates;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using AuditTrailExecutedDbCommandParserService = QuareVel.AuditTrail.DataAccessLayer.Contracts.Services.IProvideAuditTrailExecutedDbCommandParserService;
using AuditTrailConfigurationSettings = QuareVel.AuditTrail.Contracts.Model.Settings.AuditTrailConfigurationSettings;
using AuditTrailDbCommandExecutionParametersFactoryService = QuareVel.AuditTrail.DataAccessLayer.Contracts.Services.IProvideAuditTrailDbCommandExecutionParametersFactoryService;
using AuditTrailGlobalInformationStorageService = QuareVel.AuditTrail.Contracts.Services.IAuditTrailGlobalInformationStorageService;
using ILogger = QuareVel.Logger.Contracts.Services.ILogger;

namespace QuareVel.AdoNetCore.SqlServer.Services.DataStore;

using DataSet = System.Data.DataSet;

/// <summary>
/// Keeps per-instance connection, transaction and audit session state, so one instance serves one
/// unit of work at a time for its data store id.
/// </summary>
internal class SqlServerDataStoreProviderService : IProvideDatabaseDataStoreService
{
	#region Constructors

	public SqlServerDataStoreProviderService(
		Guid dataStoreId,
		ILogFactoryService logFactoryService,
		ITypeResolverService typeResolverService,
		IProvideDataStoreConnectionStringService dataStoreConnectionStringService,
		IProvideDateTimeInformation dataDateTimeInformationService,
		AuditTrailGlobalInformationStorageService auditTrailGlobalInformationStorageService,
		ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
		AuditTrailExecutedDbCommandParserService auditTrailExecutedDbCommandParserService,
		ILoadAuditTrailDataEntryListService auditTrailDataEntryListLoadService,
		AuditTrailDbCommandExecutionParametersFactoryService auditTrailDbCommandExecutionParametersFactoryService,
		ILoadConfigurationService<AuditTrailConfigurationSettings> auditTrailConfigurationSettingsService,
		IProvideConnectionInformationStorageTypeService dataStoreStorageTypeService,
		IEntitySerializationProviderService<string> entitySerializationProviderService,
		SqlServerDbConnectionProviderService sqlServerConnectionProviderService,
		SqlServerDataAdapterCreationService sqlServerDataAdapterCreationService,
		SqlServerDataSetCreationService sqlServerDataSetCreationService,
		SqlServerDbCommandCreationService sqlServerDbCommandCreationService,
		SqlServerDbCommandParameterCreationService sqlServerDbCommandParameterCreationService,
		SqlServerDefaultCommandParametersAddService sqlServerDefaultCommandParameterAddService,
		IProvideSettingsStorage settingsStorageService)
	{
		// This service is only used to pick the connection information provider below and is not
		// kept, so it is checked here and not assigned to a field.
		if (dataStoreStorageTypeService == null)
		{
			throw new ArgumentNullException(nameof(dataStoreStorageTypeService));
		}
		_typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));

		_dataStoreConnectionStringService = dataStoreConnectionStringService ??
		                                    throw new ArgumentNullException(nameof(dataStoreConnectionStringService));
		_dataDateTimeInformationService = dataDateTimeInformationService ??
		                                  throw new ArgumentNullException(nameof(dataDateTimeInformationService));
		_auditTrailGlobalInformationStorageService = auditTrailGlobalInformationStorageService ??
		                                             throw new ArgumentNullException(
			                                             nameof(auditTrailGlobalInformationStorageService));
		_auditTrailInformationSaveService = auditTrailInformationSaveService ??
		                                    throw new ArgumentNullException(nameof(auditTrailInformationSaveService));
		_auditTrailExecutedDbCommandParserService = auditTrailExecutedDbCommandParserService ??
		                                            throw new ArgumentNullException(
			                                            nameof(auditTrailExecutedDbCommandParserService));
		_auditTrailDataEntryListLoadService = auditTrailDataEntryListLoadService ??
		                                      throw new ArgumentNullException(nameof(auditTrailDataEntryListLoadService));
		_auditTrailDbCommandExecutionParametersFactoryService = auditTrailDbCommandExecutionParametersFactoryService ??
		                                                        throw new ArgumentNullException(
			                                                        nameof(auditTrailDbCommandExecutionParametersFactoryService));
		_auditTrailConfigurationSettingsService = auditTrailConfigurationSettingsService ??
		                                          throw new ArgumentNullException(nameof(auditTrailConfigurationSettingsService));
		_entitySerializationProviderService =
			entitySerializationProviderService ?? throw new ArgumentNullException(nameof(entitySerializationProviderService));
		_sqlServerConnectionProviderService =
			sqlServerConnectionProviderService ?? throw new ArgumentNullException(nameof(sqlServerConnectionProviderService));
		_sqlServerDataAdapterCreationService =
			sqlServerDataAdapterCreationService ?? throw new ArgumentNullException(nameof(sqlServerDataAdapterCreationService));
		_sqlServerDataSetCreationService =
			sqlServerDataSetCreationService ?? throw new ArgumentNullException(nameof(sqlServerDataSetCreationService));
		_sqlServerDbCommandCreationService =
			sqlServerDbCommandCreationService ?? throw new ArgumentNullException(nameof(sqlServerDbCommandCreationService));
		_sqlServerDbCommandParameterCreationService = sqlServerDbCommandParameterCreationService ??
		                                              throw new ArgumentNullException(
			                                              nameof(sqlServerDbCommandParameterCreationService));
		_sqlServerDefaultCommandParameterAddService = sqlServerDefaultCommandParameterAddService ??
		                                              throw new ArgumentNullException(
			                                              nameof(sqlServerDefaultCommandParameterAddService));
		_settingsStorageService = settingsStorageService ?? throw new ArgumentNullException(nameof(settingsStorageService));

		// The data reader creation and command execution services are resolved per data store id,
		// not injected, so they are bound to the same store as this instance.
		_sqlServerDataReaderCreationService =
			typeResolverService.Resolve<SqlServerDataReaderCreationService>(dataStoreId);
		_sqlServerDbCommandExecutionService =
			typeResolverService.Resolve<SqlServerDbCommandExecutionService>(dataStoreId);

		_logger = logFactoryService.Create(AdoNetCoreSqlServerConstants.LoggerName);

		_currentAuditTrailEntries = new();
		_dataStoreId = dataStoreId;
		_trackDataStoreNestedOperationManagerService =
			_typeResolverService.Resolve<ITrackDataStoreNestedOperationManagerService>(dataStoreId);
		// Subscribing here means every command run through this store's execution service reaches
		// the audit handler; Dispose removes the subscription again.
		_sqlServerDbCommandExecutionService.DbCommandExecuted += DbCommandExecutionServiceOnDbCommandExecuted;

		// The storage type from dataStoreStorageTypeService picks which connection information
		// provider is resolved; a null result from Load fails construction, so later code can rely
		// on the information being present.
		DataStoreConnectionInformation =
			_typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>(dataStoreStorageTypeService.Get())
				.Load(dataStoreId) ??
			throw new InvalidOperationException($"Undefined connection information for data store \"{dataStoreId}\"");
	}

	#endregion

	#region Public Properties

	public bool IsStarted { get; private set; }

	#endregion

	#region Public Methods

	public void Start(AuditTrailSession? session = null)
	{
		try
		{
			// A session is only set up when auditing is enabled, this is not the audit trail store
			// itself, and no session is current yet, so a nested Start keeps the outer session.
			if (IsAuditTrailEnabled &&
			    _dataStoreId != AuditTrailSignatures.DataStoreAuditTrail &&
			    _currentAuditTrailSession == null)
			{
				// With no session passed in, one is built from the user id and login name kept in
				// global audit storage; if TryGet finds nothing, whatever it yields for them is
				// stored unchanged.
				if (session == null)
				{
					_auditTrailGlobalInformationStorageService.TryGet(
						AuditTrailSignatures.AuditTrailGlobalInformationUserId, out Guid? userId);
					_auditTrailGlobalInformationStorageService.TryGet(
						AuditTrailSignatures.AuditTrailGlobalInformationUserLoginName, out string? userLoginName);

					session = new()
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
			// The origin string names the method that called Start, and startNewTransaction false
			// tells the tracking manager to register the operation without asking for a new
			// transaction.
			OpenConnectionCreateTransaction(GetOriginTrackingString(), startNewTransaction: false);
		}
		catch (Exception exc)
		{
			_logger.Error(exc, "Failure while opening connection.");
			throw;
		}
	}

	public void StartTransaction(AuditTrailSession? session = null)
	{
		try
		{
			// Same session set-up as Start; only the request for a new transaction below differs.
			if (IsAuditTrailEnabled &&
			    _dataStoreId != AuditTrailSignatures.DataStoreAuditTrail &&
			    _currentAuditTrailSession == null)
			{
				if (session == null)
				{
					_auditTrailGlobalInformationStorageService.TryGet(
						AuditTrailSignatures.AuditTrailGlobalInformationUserId, out Guid? userId);
					_auditTrailGlobalInformationStorageService.TryGet(
						AuditTrailSignatures.AuditTrailGlobalInformationUserLoginName, out string? userLoginName);

					session = new()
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
			// Passing true asks the tracking manager to begin a transaction for this origin.
			OpenConnectionCreateTransaction(GetOriginTrackingString(), startNewTransaction: true);
		}
		catch (Exception exc)
		{
			_logger.Error(exc, "Failure while opening connection and starting transaction.");
			throw;
		}
	}

	public void Commit()
	{
		// False means the tracking manager did not treat this call as finishing the operation (for
		// example an inner call of a nested pair), so connection and audit state are left for the
		// outer caller.
		var isTransactionCommitted = CommitTransaction(GetOriginTrackingString());
		if (!isTransactionCommitted)
		{
			return;
		}
		CloseConnection();
		// Audit entries are only saved when at least one was buffered and a session exists; with
		// auditing disabled no session is created, so nothing is written.
		if ((_currentAuditTrailEntries?.Any() ?? false) && _currentAuditTrailSession != null)
		{
			var auditTrailInformation = new DtoAuditTrailInformation
			{
				Session = _currentAuditTrailSession,
				Entries = _currentAuditTrailEntries!
			};
			// A failed or throwing save is only logged and not rethrown, because the data
			// transaction has already been committed by this point.
			try
			{
				var (isOk, message) = _auditTrailInformationSaveService.Save(auditTrailInformation);
				if (!isOk)
				{
					throw new ApplicationException($"Audit trail save failed with message: {message}");
				}
			}
			catch (Exception exc)
			{
				_logger.Error(exc, "Failure while saving audit trail information.");
			}
		}
		// Session, buffered entries and sub-entity are reset in every path that reaches here, so
		// the next Start begins a fresh audit session.
		_currentAuditTrailSession = null;
		_currentAuditTrailEntries?.Clear();
		AuditTrailCurrentSubEntity = null;
	}

	public void Rollback()
	{
		// As in Commit, a false result leaves the connection open and the buffered entries
		// untouched for the outer operation.
		var isTransactionRolledBack = RollbackTransaction(GetOriginTrackingString());
		if (!isTransactionRolledBack)
		{
			return;
		}
		CloseConnection();
		// Buffered audit entries are discarded without being saved, matching the undone data
		// changes.
		_currentAuditTrailSession = null;
		_currentAuditTrailEntries?.Clear();
		AuditTrailCurrentSubEntity = null;
	}

	/// <summary>
	/// Copied into each new audit entry's SubEntity when the entry is built, and cleared after
	/// commit or rollback.
	/// </summary>
	public Guid? AuditTrailCurrentSubEntity { get; set; }

	/// <summary>
	/// Throws until Start or StartTransaction has opened the connection, and again after it is
	/// closed.
	/// </summary>
	public IDbConnection GetDbConnection() => _dbConnection ?? throw new InvalidOperationException("DbConnection is undefined.");

	public IDbTransaction? GetDbTransaction() => _dbTransaction;

	/// <summary>
	/// With an active transaction the command takes the transaction's own connection so the pair
	/// always match; otherwise it gets the open connection, which throws if none is open.
	/// </summary>
	public void AssignTransactionOrConnection(IDbCommand dbCommand)
	{
		if (dbCommand == null)
		{
			throw new ArgumentNullException(nameof(dbCommand));
		}
		var dbTransaction = GetDbTransaction();
		if (dbTransaction != null)
		{
			dbCommand.Transaction = dbTransaction;
			dbCommand.Connection = dbTransaction.Connection;
		}
		else
		{
			dbCommand.Connection = GetDbConnection();
		}
	}

	public IDataAdapter CreateDataAdapter(IDbCommand dbCommand) => _sqlServerDataAdapterCreationService.Create(dbCommand);

	public IDataReader CreateDataReader(IDbCommand dbCommand) => _sqlServerDataReaderCreationService.Create(dbCommand);

	public async Task<IDataReader> GetDataReaderServiceAsync(IDbCommand dbCommand, CancellationToken cancellation)
	{
		var dbDataReader = await _sqlServerDataReaderCreationService.CreateAsync(dbCommand, cancellation);

		return dbDataReader;
	}

	public DataSet CreateDataSet(IDbCommand dbCommand) => _sqlServerDataSetCreationService.Create(dbCommand);

	public async Task<DataSet> CreateDataSetAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
		=> await _sqlServerDataSetCreationService.CreateAsync(dbCommand, cancellationToken);

	public ICreateDbCommandService GetDbCommandCreationService() => _sqlServerDbCommandCreationService;

	public ICreateDbCommandParameterService GetDbCommandParameterService() => _sqlServerDbCommandParameterCreationService;

	public IAddDefaultCommandParametersService GetAddDefaultCommandParametersService() => _sqlServerDefaultCommandParameterAddService;

	public IExecuteDbCommandService GetDbCommandExecutionService() => _sqlServerDbCommandExecutionService;

	/// <summary>
	/// Entity, simple entity and hash set providers are resolved per data store id, so each is
	/// bound to this store.
	/// </summary>
	public IProvideEntitiesService<T> GetEntitiesProviderService<T>() where T : class, new()
		=> _typeResolverService.Resolve<SqlServerEntitiesProviderService<T>>(_dataStoreId);

	public IProvideSimpleEntitiesService<T> GetSimpleEntitiesProviderService<T>() where T : new()
		=> _typeResolverService.Resolve<SqlServerSimpleEntitiesProviderService<T>>(_dataStoreId);

	public IProvideHashSetService<T> GetHashsetProviderService<T>() where T : new()
		=> _typeResolverService.Resolve<SqlServerHashSetProviderService<T>>(_dataStoreId);

	/// <summary>
	/// Unlike the other providers, the template service is resolved without the data store id.
	/// </summary>
	public IProvideSqlStatementTemplateService GetSqlStatementTemplateService()
		=> _typeResolverService.Resolve<SqlServerSqlStatementTemplateProviderService>();

	public IProvideDataManipulationCommandService<T> GetDataManipulationService<T>()
		=> _typeResolverService.Resolve<IProvideDataManipulationCommandService<T>>(_dataStoreId);

	/// <summary>
	/// Clears the cached settings by storing null and loads them again at once, so a changed
	/// configuration is picked up.
	/// </summary>
	public void Reinitialize()
	{
		CachedAuditTrailConfigurationSettings = null;
		LoadAuditTrailConfigurationSetting();
	}

	#endregion

	/// <summary>
	/// Reading this may trigger a settings load; while nothing is loaded (for example during a
	/// re-entrant load) it reports auditing as enabled.
	/// </summary>
	private bool IsAuditTrailEnabled
	{
		get
		{
			LoadAuditTrailConfigurationSetting();

			return CachedAuditTrailConfigurationSettings?.EnableAuditTrail ?? true;
		}
	}

	/// <summary>
	/// The settings are kept in the settings storage under a fixed key, not in a field; a failed
	/// TryGet reads as null, which makes the next load attempt fetch them.
	/// </summary>
	private AuditTrailConfigurationSettings? CachedAuditTrailConfigurationSettings
	{
		get => _settingsStorageService.TryGet(
			"CachedAuditTrailConfigurationSettings", out AuditTrailConfigurationSettings? cachedAuditTrailConfigurationSettings) ? cachedAuditTrailConfigurationSettings : null;
		set => _settingsStorageService.TryStore(
			"CachedAuditTrailConfigurationSettings", value);
	}

	private void LoadAuditTrailConfigurationSetting()
	{
		// The loading flag stops re-entry if loading the configuration itself runs commands that
		// reach this property again. The flag is reset even if the load fails, so a later call
		// can try again.
		if (_isLoadingAuditTrailConfigurationSettings || CachedAuditTrailConfigurationSettings != null)
		{
			return;
		}
		try
		{
			_isLoadingAuditTrailConfigurationSettings = true;
			// If Load itself returns null, the cache stays empty and the next read of
			// IsAuditTrailEnabled tries to load again.
			CachedAuditTrailConfigurationSettings = _auditTrailConfigurationSettingsService.Load();
		}
		catch (Exception exc)
		{
			_logger.Error(exc, "Failure while loading audit trail configuration settings");
			throw;
		}
		finally
		{
			_isLoadingAuditTrailConfigurationSettings = false;
		}
	}

	#region Cleanup

	/// <summary>
	/// The finalizer call is suppressed because all cleanup runs here.
	/// </summary>
	public void Dispose()
	{
		Dispose(isDisposing: true);
		GC.SuppressFinalize(this);
	}

	private void Dispose(bool isDisposing)
	{
		// A second Dispose after a successful one does nothing.
		if (_isDisposed)
		{
			return;
		}
		if (isDisposing)
		{
			try
			{
				// A pending tracked operation registered under the disposing origin string is
				// rolled back before the connection is closed; with a null or empty string this
				// step is skipped.
				if (!string.IsNullOrEmpty(TrackDataStoreNestedOperationManagerService.DisposingTrackOriginString))
				{
					RollbackTransaction(TrackDataStoreNestedOperationManagerService.DisposingTrackOriginString);
				}
				CloseConnection();
				_sqlServerDbCommandExecutionService.DbCommandExecuted -= DbCommandExecutionServiceOnDbCommandExecuted;
				_trackDataStoreNestedOperationManagerService.Dispose();
			}
			catch (Exception exc)
			{
				_logger.Error(exc, "Failure while disposing data store.");
				// On failure the error is rethrown and _isDisposed stays false, so a later Dispose
				// call runs the whole cleanup again.
				throw;
			}
			_isDisposed = true;
		}
	}

	#endregion

	#region Private Fields

	private readonly ILogger _logger;
	private readonly ITypeResolverService _typeResolverService;
	private readonly IProvideDataStoreConnectionStringService _dataStoreConnectionStringService;
	private readonly IProvideDateTimeInformation _dataDateTimeInformationService;
	private readonly AuditTrailGlobalInformationStorageService _auditTrailGlobalInformationStorageService;
	private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;
	private readonly AuditTrailExecutedDbCommandParserService _auditTrailExecutedDbCommandParserService;
	private readonly ILoadAuditTrailDataEntryListService _auditTrailDataEntryListLoadService;
	private readonly AuditTrailDbCommandExecutionParametersFactoryService _auditTrailDbCommandExecutionParametersFactoryService;
	private readonly ILoadConfigurationService<AuditTrailConfigurationSettings> _auditTrailConfigurationSettingsService;
	private readonly ITrackDataStoreNestedOperationManagerService _trackDataStoreNestedOperationManagerService;
	private readonly IEntitySerializationProviderService<string> _entitySerializationProviderService;
	private readonly SqlServerDbConnectionProviderService _sqlServerConnectionProviderService;
	private readonly SqlServerDataAdapterCreationService _sqlServerDataAdapterCreationService;
	private readonly SqlServerDataReaderCreationService _sqlServerDataReaderCreationService;
	private readonly SqlServerDataSetCreationService _sqlServerDataSetCreationService;
	private readonly SqlServerDbCommandCreationService _sqlServerDbCommandCreationService;
	private readonly SqlServerDbCommandParameterCreationService _sqlServerDbCommandParameterCreationService;
	private readonly SqlServerDefaultCommandParametersAddService _sqlServerDefaultCommandParameterAddService;
	private readonly SqlServerDbCommandExecutionService _sqlServerDbCommandExecutionService;
	private readonly IProvideSettingsStorage _settingsStorageService;
	/// <summary>
	/// Holds the audit entries of the current session until Commit saves them or Rollback drops
	/// them; it is never replaced, only cleared.
	/// </summary>
	private readonly List<DtoAuditTrailDataEntry> _currentAuditTrailEntries;
	/// <summary>
	/// Guards the open and close steps so that two threads cannot both open or both close the
	/// connection.
	/// </summary>
	private readonly object _dbConnectionInitializationLocker = new();
	private readonly Guid _dataStoreId;
	/// <summary>
	/// Only non-null while IsStarted is true, apart from a failed close that leaves both unchanged.
	/// </summary>
	private Microsoft.Data.SqlClient.SqlConnection? _dbConnection;
	/// <summary>
	/// Set by CreateTransaction and cleared only when the tracking manager reports the operation
	/// committed or rolled back.
	/// </summary>
	private IDbTransaction? _dbTransaction;
	private bool _isDisposed;
	private bool _isLoadingAuditTrailConfigurationSettings;
	private AuditTrailSession? _currentAuditTrailSession;

	private DataStoreConnectionInformation DataStoreConnectionInformation { get; }

	#endregion

	#region Private Methods

	/// <summary>
	/// Double-checked: the first IsStarted test avoids taking the lock when already open, the
	/// second inside the lock stops a racing thread opening a second connection.
	/// </summary>
	private void OpenConnection()
	{
		if (IsStarted)
		{
			return;
		}

		lock (_dbConnectionInitializationLocker)
		{
			if (IsStarted)
			{
				return;
			}
			if (DataStoreConnectionInformation == null)
			{
				throw new InvalidOperationException("DataStore Connection Information is undefined.");
			}

			var connectionString = _dataStoreConnectionStringService.Get(DataStoreConnectionInformation);
			if (string.IsNullOrEmpty(connectionString))
			{
				throw new InvalidOperationException("Undefined connecting string for data store.");
			}
			// The provider's open connection must be a SqlConnection; a null or other connection
			// type fails here and IsStarted stays false.
			_dbConnection = _sqlServerConnectionProviderService.GetOpen(connectionString) as Microsoft.Data.SqlClient.SqlConnection ??
			                throw new InvalidOperationException("Connection to data store is invalid.");

			// Set only after the connection is open, so a failure above leaves the instance not
			// started and a retry opens anew.
			IsStarted = true;
		}
	}

	/// <summary>
	/// Same double-checked pattern as OpenConnection, in reverse.
	/// </summary>
	private void CloseConnection()
	{
		if (!IsStarted)
		{
			return;
		}

		lock (_dbConnectionInitializationLocker)
		{
			if (!IsStarted)
			{
				return;
			}

			try
			{
				// If Close throws, the error is rethrown before disposal, so the connection is
				// kept and IsStarted stays true.
				_dbConnection?.Close();
			}
			catch (Exception exc)
			{
				_logger.Error(exc, "Failure while closing connection.");
				throw;
			}

			_dbConnection?.Dispose();
			_dbConnection = null;

			IsStarted = false;
		}
	}

	/// <summary>
	/// Requires OpenConnection to have run first; the manager keys the operation by the origin
	/// string and its returned transaction becomes the one AssignTransactionOrConnection hands out.
	/// </summary>
	private void CreateTransaction(string dataStoreOriginTrackingString, bool startNewTransaction)
	{
		if (_dbConnection == null)
		{
			throw new InvalidOperationException("Transaction can't be created without a connection.");
		}
		try
		{
			_dbTransaction = _trackDataStoreNestedOperationManagerService.StartTracking(_dbConnection, dataStoreOriginTrackingString, startNewTransaction);
		}
		catch (Exception exc)
		{
			_logger.Error(exc, "Failure while starting transaction.");
			throw;
		}
	}

	private bool CommitTransaction(string dataStoreOriginTrackingString)
	{
		try
		{
			// The manager decides, by origin string, whether this finish ends the operation; only
			// then is the stored transaction dropped.
			var isTransactionCommitted = _trackDataStoreNestedOperationManagerService.FinishSuccess(dataStoreOriginTrackingString);
			if (isTransactionCommitted)
			{
				_dbTransaction = null;
			}
			return isTransactionCommitted;
		}
		catch (Exception exc)
		{
			_logger.Error(exc, "Failure while committing transaction.");
			throw;
		}
	}

	private bool RollbackTransaction(string dataStoreOriginTrackingString)
	{
		try
		{
			// Mirrors CommitTransaction, using the manager's failure path.
			var isTransactionRolledBack = _trackDataStoreNestedOperationManagerService.FinishFail(dataStoreOriginTrackingString);
			if (isTransactionRolledBack)
			{
				_dbTransaction = null;
			}
			return isTransactionRolledBack;
		}
		catch (Exception exc)
		{
			_logger.Error(exc, "Failure while rolling back transaction.");
			throw;
		}
	}

	/// <summary>
	/// The connection information check comes before opening, so no connection is opened for a
	/// store without it.
	/// </summary>
	private void OpenConnectionCreateTransaction(string dataStoreOriginTrackingString, bool startNewTransaction)
	{
		if (DataStoreConnectionInformation == null)
		{
			throw new InvalidOperationException("Undefined connection information for data store.");
		}
		OpenConnection();
		CreateTransaction(dataStoreOriginTrackingString, startNewTransaction);
	}

	/// <summary>
	/// Runs for each executed command and turns qualifying ones into buffered audit entries;
	/// nothing is recorded without a current session or for commands of the audit trail store.
	/// </summary>
	private void DbCommandExecutionServiceOnDbCommandExecuted(object? sender, DbCommandExecutedEventArgs? e)
	{
		if (_currentAuditTrailSession == null ||
		    e == null ||
		    e.Command == null ||
		    e.DataStoreId == AuditTrailSignatures.DataStoreAuditTrail)
		{
			return;
		}
		try
		{
			// Exclusion parameters come from the cached settings; if the factory or its result is
			// null, the command is not audited.
			var auditTrailDbCommandExecutionParameters = _auditTrailDbCommandExecutionParametersFactoryService.Create()?.Get(CachedAuditTrailConfigurationSettings);
			if (auditTrailDbCommandExecutionParameters == null)
			{
				return;
			}

			var (auditTrailOperation, entityNamesEnumerable, tableNamesEnumerable) =
				_auditTrailExecutedDbCommandParserService.Parse(e.Command);
			var entityNamesList = entityNamesEnumerable?.ToList();
			// Commands the parser maps to no operation or to no entity names are skipped.
			if (auditTrailOperation == AuditTrailOperation.None ||
			    entityNamesEnumerable == null ||
			    !entityNamesList!.Any())
			{
				return;
			}

			if (auditTrailDbCommandExecutionParameters.AuditTrailOperationNamesToExclude?.Any(operationNameToExclude =>
					auditTrailOperation == operationNameToExclude) ?? false)
			{
				return;
			}
			// Prefix and name matches ignore case: a prefix "tmp" excludes a command touching
			// "TmpOrders", and if any one entity name of the command matches, the whole command is
			// skipped.
			if (auditTrailDbCommandExecutionParameters.AuditTrailEntityNamePrefixesToExclude?.Any(
					prefix => entityNamesList!.Any(entityName =>
						entityName?.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase) ?? false)) ?? false)
			{
				return;
			}
			if (auditTrailDbCommandExecutionParameters.AudiTrailEntitiesToExclude?.Any(entityNameToExclude =>
					entityNamesList!.Any(entityName =>
						string.Equals(entityNameToExclude, entityName,
							StringComparison.InvariantCultureIgnoreCase))) ?? false)
			{
				return;
			}

			var auditTrailEntityFields = new List<AuditTrailEntityField>();
			var newAuditTrailEntryId = Guid.NewGuid();
			if (e.Command?.Parameters != null)
			{
				// Each parameter with a non-empty name that matches no excluded prefix becomes one
				// field holding its serialized value, linked to the new entry through DataEntryId.
				foreach (var dbDataParameterObject in e.Command.Parameters)
				{
					if (dbDataParameterObject is IDataParameter dataParameter &&
					    !string.IsNullOrEmpty(dataParameter.ParameterName) &&
					    !(auditTrailDbCommandExecutionParameters.AuditTrailParameterNamePrefixesToExclude
						    ?.Any(prefix =>
							    dataParameter.ParameterName?.StartsWith(prefix,
								    StringComparison.InvariantCultureIgnoreCase) ?? false) ?? false))
					{
						var dataParameterValue =
							_entitySerializationProviderService.Serialize(dataParameter.Value);
						auditTrailEntityFields.Add(new()
						{
							Id = Guid.NewGuid(),
							DataEntryId = newAuditTrailEntryId,
							Name = dataParameter.ParameterName,
							Value = dataParameterValue
						});
					}
				}
			}

			// Example: with 3 entries already stored for this session and 2 buffered in memory,
			// the new entry gets sequence 5.
			var auditTrailDataEntriesCurrentlyInSession =
				_auditTrailDataEntryListLoadService.LoadByAuditTrailSessionIds(new[] { _currentAuditTrailSession.Id })
					.Count();
			var newAuditTrailDataEntrySequence = auditTrailDataEntriesCurrentlyInSession
			                                     + (_currentAuditTrailEntries?.Count ??
			                                        0); // Since audit trail is saved only when it is time to commit whole transaction, current count of audit entries must be added up to already existing entries in the audit trail.
			var auditTrailEntry = new DtoAuditTrailDataEntry()
			{
				Id = newAuditTrailEntryId,
				SessionId = _currentAuditTrailSession.Id,
				Operation = auditTrailOperation,
				EntityName = string.Join(",", entityNamesList!),
				Sequence = newAuditTrailDataEntrySequence,
				SubEntity = AuditTrailCurrentSubEntity,
				Fields = auditTrailEntityFields
			};
			_currentAuditTrailEntries?.Add(auditTrailEntry);
		}
		catch (Exception exc)
		{
			// The error is logged with the command text and rethrown out of the handler.
			_logger.Error(exc,
				$"Failure while preparing audit trail entry.{Environment.NewLine}CommandText: {e.Command?.CommandText}{Environment.NewLine}Operation: {e.Operation}");
			throw;
		}
	}

	/// <summary>
	/// Frame 0 is this method and frame 1 is the public method that called it, so frame 2 is the
	/// code that called Start, Commit or Rollback; the result joins that method's handle (16 hex
	/// digits), declaring type name and method name with "+", so a start and its finish from the
	/// same method share the same key.
	/// </summary>
	private static string GetOriginTrackingString()
	{
		var currentStackFrame = new StackTrace().GetFrame(2);
		var caller = currentStackFrame?.GetMethod();
		var result = $"{caller?.MethodHandle.Value.ToString("x16")}+{caller?.ReflectedType?.FullName}+{caller?.Name}";

		return result;
	}

	#endregion
}
