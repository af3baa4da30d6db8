using System.Data;
using System.Text;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.SystemConfigurationManagement;

/// <summary>
///     Allows to load audit trail configuration settings as <see cref="SystemConfiguration" /> instances.
/// </summary>
internal class AuditTrailConfigurationSettingsSystemConfigurationDataAccessLoadService : ILoadAuditTrailConfigurationSettingsSystemConfigurationDataAccessService
{
    /// <summary>
    ///     Provides logging functionality
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    ///     Gets the <see cref="IProvideDataStoreFactoryService" /> service.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    ///     The data store connection information provider service
    /// </summary>
    private readonly IProvideDataStoreConnectionInformationService _dataStoreConnectionInformationProviderService;

    /// <summary>
    ///     The schema information service
    /// </summary>
    private readonly IProvideSchemaInformationService _schemaInformationService;

    /// <summary>
    ///     The string service
    /// </summary>
    private readonly IProvideStringExtensionsService _stringService;

    /// <summary>
    ///     The system configuration table
    /// </summary>
    private IDatabaseTable? _systemConfigurationTable;

    /// <summary>
    /// Marks that the SystemConfiguration table schema is cached; read without the lock first, then
    /// re-checked under it.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new();

    /// <summary>
    ///     Initializes a new instance of the <see cref="AuditTrailConfigurationSettingsSystemConfigurationDataAccessLoadService" /> class.
    /// </summary>
    /// <param name="logFactoryService">
    ///     The log provider service used to log failures.
    /// </param>
    /// <param name="typeResolverService">
    ///     The type resolver service.
    /// </param>
    /// <param name="dataStoreFactoryService">
    ///     The data store factory service.
    /// </param>
    /// <param name="dataStoreConnectionInformationProviderService">
    ///     The data store connection information provider service.
    /// </param>
    /// <param name="stringService">
    ///     The string service.
    /// </param>
    /// <exception cref="System.ArgumentNullException">typeResolverService</exception>
    public AuditTrailConfigurationSettingsSystemConfigurationDataAccessLoadService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDataStoreConnectionInformationService dataStoreConnectionInformationProviderService, IProvideStringExtensionsService stringService)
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
        _dataStoreConnectionInformationProviderService = dataStoreConnectionInformationProviderService ?? throw new ArgumentNullException(nameof(dataStoreConnectionInformationProviderService));
        _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
        // The schema service is resolved for the configurations data store, not the
        // patient-and-tests store used by the tag services.
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    ///     Loads the auditTrail configuration settings system configuration(s) matching the specified criteria from database.
    /// </summary>
    /// <param name="componentId">
    ///     The component id from the <see cref="SystemConfiguration.ComponentId" /> correspondent database column.
    /// </param>
    /// <param name="key">
    ///     The key from the <see cref="SystemConfiguration.Key" /> correspondent database column.
    /// </param>
    /// <returns>The audit trail configuration settings instance(s)</returns>
    public IEnumerable<SystemConfiguration> LoadSystemConfigurations(Guid componentId, string key)
    {
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // Initialization must precede command building, which dereferences the cached table
            // with the null-forgiving operator.
            Initialize();

            var query = GetLoadSystemConfigurationCommand(dataStoreService, componentId, key);

            var providerService = dataStoreService.GetEntitiesProviderService<SystemConfiguration>();

            // The result is returned as provided without ToList, so any deferred enumeration
            // happens after this method's try block and its failures are not logged here.
            var auditTrailConfigurations = providerService.Get(query);

            return auditTrailConfigurations;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading {nameof(SystemConfiguration)} ComponentId {componentId} and Key {key} from database.");
            throw;
        }
    }

    /// <summary>
    ///     Loads the auditTrail configuration settings system configuration(s) matching the specified criteria from database.
    /// </summary>
    /// <param name="componentId">
    ///     The component id from the <see cref="SystemConfiguration.ComponentId" /> correspondent database column.
    /// </param>
    /// <param name="key">
    ///     The key from the <see cref="SystemConfiguration.Key" /> correspondent database column.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The audit trail configuration settings instance(s)</returns>
    public async Task<IEnumerable<SystemConfiguration>> LoadSystemConfigurationsAsync(Guid componentId, string key, CancellationToken cancellationToken)
    {
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            Initialize();

            var query = GetLoadSystemConfigurationCommand(dataStoreService, componentId, key);

            var providerService = dataStoreService.GetEntitiesProviderService<SystemConfiguration>();

            var auditTrailConfigurations = await providerService.GetAsync(query, cancellationToken);

            return auditTrailConfigurations;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading {nameof(SystemConfiguration)} ComponentId {componentId} and Key {key} from database async.");
            throw;
        }
    }

    /// <summary>
    ///     Gets the load system configuration command.
    /// </summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <param name="componentId">
    ///     The component id from the <see cref="SystemConfiguration.ComponentId" /> correspondent database column.
    /// </param>
    /// <param name="key">
    ///     The key from the <see cref="SystemConfiguration.Key" /> correspondent database column.
    /// </param>
    /// <returns>A database command</returns>
    /// <exception cref="System.ArgumentNullException">databaseStoreService</exception>
    private IDbCommand? GetLoadSystemConfigurationCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid componentId, string key)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        var tableAlias = "SC";

        var sysConfigColumnNames = databaseStoreService.GetDataManipulationService<SystemConfiguration>().UseAllColumns().GetColumnNames(tableAlias);
        var parameters = new List<IDbDataParameter>();

        // Both filter values are passed as parameters, so the key text is never concatenated into
        // the SQL.
        var componentIdParameter = databaseStoreService.GetDbCommandParameterService().Create("@WhereComponentId", componentId, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
        parameters.Add(componentIdParameter);

        var keyParameter = databaseStoreService.GetDbCommandParameterService().Create("@Key", key, false, DatabaseColumnType.String, null, ParameterDirection.Input);
        parameters.Add(keyParameter);

        var queryStringBuilder = new StringBuilder();
        queryStringBuilder.Append("SELECT ");
        queryStringBuilder.Append($" {sysConfigColumnNames}");
        queryStringBuilder.Append($" FROM [{_systemConfigurationTable!.Name}] AS {tableAlias}");

        // The NOLOCK hint is added only when the configuration store's provider is SQL Server; for
        // other providers, or when no connection information is found, the query is built without
        // it.
        if (_dataStoreConnectionInformationProviderService.Load(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations)?.ProviderId == DataAccessLayerTsqlConstants.MicrosoftSqlServer)
        {
            queryStringBuilder.Append(" WITH (NOLOCK)");
        }

        queryStringBuilder.Append($" WHERE [{tableAlias}].[{_systemConfigurationTable.Columns[nameof(SystemConfiguration.ComponentId)].Name}] = {componentIdParameter.ParameterName}");
        queryStringBuilder.Append($"   AND [{tableAlias}].[{_systemConfigurationTable.Columns[nameof(SystemConfiguration.Key)].Name}] = {keyParameter.ParameterName}");

        // Whitespace is trimmed from the assembled text, which pads pieces with spaces, e.g. the
        // double spaces before AND.
        var query = _stringService.TrimWhiteSpaces(queryStringBuilder.ToString());
        var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null, parameters.ToArray());
        databaseStoreService.AssignTransactionOrConnection(dbCommand);
        return dbCommand;
    }

    /// <summary>
    ///     Initializes this instance.
    /// </summary>
    private void Initialize()
    {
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

            // The table is assigned before the flag so threads skipping the lock never see the
            // flag without a table.
            _systemConfigurationTable = _schemaInformationService[typeof(SystemConfiguration)];
            _isInitialized = true;
        }
    }
}
