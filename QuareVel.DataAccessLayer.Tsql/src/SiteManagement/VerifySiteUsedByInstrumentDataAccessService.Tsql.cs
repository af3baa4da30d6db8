namespace QuareVel.DataAccessLayer.Tsql.SiteManagement;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
///     Task = VerifySiteUsedByInstrumentDataAccessService for database communication.
/// </summary>
internal class VerifySiteUsedByInstrumentDataAccessService : IVerifySiteUsedByInstrumentDataAccessService
{
    /// <summary>
    /// The logger, data store factory, schema service and string service are all assigned once in
    /// the constructor and never replaced afterwards.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    private readonly IProvideStringExtensionsService _stringService;
    /// <summary>
    /// This stays null until Initialize runs, so every query path has to call Initialize before it
    /// builds a command.
    /// </summary>
    private IDatabaseTable _instrumentTable;
    /// <summary>
    /// This flag is read outside the lock as a fast path; it is set only after _instrumentTable has
    /// been assigned inside the lock.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new object();

	/// <summary>
	///     Creates an instance of <see cref="VerifySiteUsedByInstrumentDataAccessService" />.
	/// </summary>
	/// <param name="logFactoryService">
	///     The service used to create the logger.
	/// </param>
	/// <param name="dataStoreFactoryService">
	///     The service providing the database store to execute the database commands.
	/// </param>
	/// <param name="typeResolverService">
	///     The service used to resolve the service providing information about database schema.
	/// </param>
	/// <param name="stringService">
	///     The service to work with string type.
	/// </param>
    public VerifySiteUsedByInstrumentDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService, IProvideStringExtensionsService stringService)
    {
        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (logFactoryService is null) {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
        // The schema service is resolved once under the data store configuration key, so the table
        // metadata comes from the same configuration as the data store.
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

	/// <summary>
	///     Checks if the site is used by any instrument.
	/// </summary>
	/// <param name="siteId">
	///     The Id of the selected site.
	/// </param>
	/// <returns>
	///     Returns <c>true</c> if the site used by any instrument, otherwise it returns <c>false</c>.
	/// </returns>
    public bool IsSiteUsedByAnyInstrument(Guid siteId)
    {
        // The data store is taken before the try block, so a failure while getting it is neither
        // logged here nor wrapped.
        var dbDataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // This has to run before GetQueryCommand, because that method reads column names from
            // _instrumentTable.
            Initialize();

            var comand = GetQueryCommand(dbDataStore, siteId);

            var service = dbDataStore.GetDbCommandExecutionService();
            // A null scalar is read as zero, so a missing result counts as no instruments. The
            // cast expects the result to be a boxed int, which is what SQL Server COUNT(*)
            // returns.
            int numberOfInstruments = (int)(service.ExecuteScalar(comand) ?? default(int));

            // Any count other than zero, for example 3, means the site is still referenced.
            return numberOfInstruments != default(int);
        }
        catch (Exception exception)
        {
            // The failure is logged and then rethrown unchanged, so callers still see the original
            // exception and its stack trace.
            _logger.Error(exception, "Failure while querying number of site by instrument.");

            throw;
        }
    }

	/// <summary>
	///     Asynchronously checks if the site is used by any instrument.
	/// </summary>
	/// <param name="siteId">
	///     The Id of the selected site.
	/// </param>
	/// <param name="cancellationToken">
	///     The cancellationToken.
	/// </param>
	/// <returns>
	///     Returns <c>true</c> if the site used by any instrument, otherwise it returns <c>false</c>.
	/// </returns>
    public async Task<bool> IsSiteUsedByAnyInstrumentAsync(Guid siteId, CancellationToken cancellationToken)
    {
        var dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // This runs on the calling thread before the first await, so the table metadata is
            // ready before the command is built.
            Initialize();

            var queryCommand = GetQueryCommand(dataStore, siteId);

            var service = dataStore.GetDbCommandExecutionService();
            // The cancellation token is passed only to the execution step; building the command
            // does not observe it.
            int numberOfInstruments = (int)(await service.ExecuteScalarAsync(queryCommand, cancellationToken) ?? default(int));

            return numberOfInstruments != default(int);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while querying number of site by instrument async.");

            throw;
        }
    }

	/// <summary>
	///     Gets an <see cref="IDbCommand" /> object.
	/// </summary>
	/// <param name="databaseStoreService">
	///     The <see cref="IProvideDatabaseDataStoreService" /> to execute the database command.
	/// </param>
	/// <param name="siteId">
	///     The Id of the selected site.
	/// </param>
	/// <returns>
	///     Returns an <see cref="IDbCommand" /> instance.
	/// </returns>
    private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid siteId)
    {
        if (databaseStoreService is null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        // The parameter name is the prefix followed by the column name. For a column named SiteId
        // this gives "WHERESiteId".
        const string WHERE = "WHERE";
        const string TABLE_ALILAS = "S";
        // The site id is bound as a Guid parameter rather than written into the SQL text.
        var parameter = databaseStoreService.GetDbCommandParameterService().Create($"{WHERE}{_instrumentTable.Columns["SiteId"].Name}", siteId, false, DatabaseColumnType.Guid);

        var stringBuilder = new StringBuilder();
        stringBuilder.Append("SELECT COUNT(*)");
        // The table name is wrapped in brackets, so names that are reserved words or contain
        // spaces still parse.
        stringBuilder.Append($" FROM [{_instrumentTable.Name}] as {TABLE_ALILAS}");
        stringBuilder.Append($" WHERE {TABLE_ALILAS}.{_instrumentTable.Columns["SiteId"].Name} = {parameter.ParameterName}");

        // Extra whitespace is trimmed after the text is assembled; the fragments depend on their
        // leading spaces to stay apart until then.
        var commandText = _stringService.TrimWhiteSpaces(stringBuilder.ToString());
        var command = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text, null, null, parameter);
        // The command uses the data store's current connection and transaction, so the count also
        // sees rows written but not yet committed in that transaction.
        command.Connection = databaseStoreService.GetDbConnection();
        command.Transaction = databaseStoreService.GetDbTransaction();

        return command;
    }

    /// <summary>
    ///     Initializes the table metadata.
    /// </summary>
    private void Initialize()
    {
        // This is double-checked locking: the cheap check skips the lock once initialization is
        // done, and the second check inside the lock stops two threads from initializing at the
        // same time.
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

            // The indexer is given the Instrument model type, so it depends on a schema that has
            // registered that type.
            _instrumentTable = _schemaInformationService[typeof(Instrument)];
            _isInitialized = true;
        }
    }
}
