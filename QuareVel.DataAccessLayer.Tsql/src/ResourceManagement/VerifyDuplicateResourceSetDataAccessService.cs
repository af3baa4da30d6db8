using System;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement;
using QuareVel.ResourceManagement.Model;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using IProvideStringExtensionsService = QuareVel.Extensions.Contracts.Services.IProvideStringExtensionsService;

namespace QuareVel.DataAccessLayer.Tsql.ResourceManagement;

/// <summary>
/// This service provides the access to the data layer.
/// It serves to verify duplicate resource sets.
/// </summary>
internal class VerifyDuplicateResourceSetDataAccessService : IVerifyDuplicateResourceSetDataAccessService
{
    private readonly object _initializationLocker = new();

    #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VerifyDuplicateResourceSetDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logger factory service instance.</param>
        /// <param name="dataStoreFactoryService">The data store factory service instance to retrieve database related services.</param>
        /// <param name="typeResolverService">The type resolver service instance.</param>
        /// <param name="stringService">The string extensions service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The parameter must not be null - typeResolverService
        /// or
        /// To initialize a new instance, you must provide a log factory service instance. - logFactoryService
        /// or
        /// To initialize a new instance, you must provide a data store factory service instance. - dataStoreFactoryService
        /// or 
        /// The parameter must not be null - <paramref name="stringService"/>
        /// </exception>
        public VerifyDuplicateResourceSetDataAccessService(
            ILogFactoryService logFactoryService, 
            IProvideDataStoreFactoryService dataStoreFactoryService, 
            IoC.Contracts.Services.ITypeResolverService typeResolverService, IProvideStringExtensionsService stringService)
        {
            if (typeResolverService is null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
            // The schema service is resolved for the data store configuration; the table lookup
            // itself waits for Initialize.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

    #endregion

    #region Methods
    
        /// <summary>
        /// Verifies that no other resource set has been defined that refers the same resource set name.
        /// </summary>
        /// <param name="resourceSetName">The scope of the resource translation.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="resourceName">The name of the resource translation.</param>
        /// <param name="ownerResourceId">The id of the resource translation.</param>
        /// <returns>Returns true if another resource translation with the same resource set, culture and resource name exists otherwise - false.</returns>
        /// <exception cref="System.ArgumentException"><paramref name="resourceSetName"/> is an empty string (""). - resourceSetName</exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        public bool IsResourceSetDuplicate(string resourceSetName, string culture, string resourceName, int ownerResourceId)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Initialize runs inside try so a schema lookup failure is logged like a query
                // failure.
                Initialize();
                var command = GetQueryCommand(databaseStoreService, resourceSetName, culture, resourceName, ownerResourceId);
                var commandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                // A null scalar is read as zero; the cast expects the count to come back as an
                // int.
                var result = (int)(commandExecutionService.ExecuteScalar(command) ?? 0);
                var exists = result != 0;

                return exists;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of resource sets.");
                throw;
            }
        }

        public async Task<bool> IsResourceSetDuplicateAsync(string resourceSetName, string culture, string resourceName, int ownerResourceId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();
                var command = GetQueryCommand(databaseStoreService, resourceSetName, culture, resourceName, ownerResourceId);
                var commandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                var result = (int)(await commandExecutionService.ExecuteScalarAsync(command, cancellationToken) ?? 0);
                var exists = result != 0;

                return exists;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of resource sets async.");
                throw;
            }
        }
    
        /// <summary>
        /// Returns a command to verify that a resource shall not receive multiple resource sets with the same resource set name.
        /// </summary>
        /// <param name="databaseStoreService">The database store service instance.</param>
        /// <param name="resourceSetName">The scope of the resource translation.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="resourceName">The name of the resource translation.</param>
        /// <param name="ownerResourceId">The id of the resource translation.</param>
        /// <returns>Returns a data base command.</returns>
        /// <exception cref="ArgumentNullException">
        /// The parameter must not be null. - <paramref name="databaseStoreService"/>
        /// or 
        /// The parameter must not be null. - <paramref name="resourceSetName"/>
        /// or 
        /// The parameter must not be null. - <paramref name="culture"/>
        /// or 
        /// The parameter must not be null. - <paramref name="resourceName"/>
        /// </exception>
        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, string resourceSetName, string culture, string resourceName, int ownerResourceId)
        {
            if (databaseStoreService is null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }
            
            // Empty strings are rejected with ArgumentNullException as well, not only null values.
            if(string.IsNullOrEmpty(resourceSetName))
            {
                throw new ArgumentNullException(nameof(resourceSetName));
            }

            if (string.IsNullOrEmpty(culture))
            {
                throw new ArgumentNullException(nameof(culture));
            }

            if (string.IsNullOrEmpty(resourceName))
            {
                throw new ArgumentNullException(nameof(resourceName));
            }

            var dbDataParameters = new List<IDbDataParameter>();
            // Used as a prefix on each parameter token, so every token starts with WHERE followed
            // by the column name.
            var columnAliasDelimiter = "WHERE";
            
            // resource set name
            var resourceSetNameParameter = databaseStoreService.GetDbCommandParameterService()
                .Create(parameterName: $"{columnAliasDelimiter}" + _resourceSetTable.Columns[nameof(ResourceTranslation.ResourceSetName)].Name,
                        value: resourceSetName,
                        nullable: false,
                        parameterType: DatabaseColumnType.VARCHAR,
                        size: null,
                        parameterDirection: ParameterDirection.Input);
            dbDataParameters.Add(resourceSetNameParameter);
    
            // resource culture
            var resourceSetCultureParameter = databaseStoreService.GetDbCommandParameterService()
                .Create(parameterName: $"{columnAliasDelimiter}"  + _resourceSetTable.Columns[nameof(ResourceTranslation.Culture)].Name,
                        value: culture,
                        nullable: false,
                        parameterType: DatabaseColumnType.VARCHAR,
                        size: null,
                        parameterDirection: ParameterDirection.Input);
            dbDataParameters.Add(resourceSetCultureParameter);
    
            // resource name
            var resourceParameter = databaseStoreService.GetDbCommandParameterService()
                .Create(parameterName: $"{columnAliasDelimiter}"  + _resourceSetTable.Columns[nameof(ResourceTranslation.ResourceName)].Name, 
                        value: resourceName,
                        nullable: false,
                        parameterType: DatabaseColumnType.VARCHAR,
                        size: null,
                        parameterDirection: ParameterDirection.Input);
            dbDataParameters.Add(resourceParameter);
            
            // resource ID
            var resourceIdParameter = databaseStoreService.GetDbCommandParameterService()
                .Create(parameterName: $"{columnAliasDelimiter}" + _resourceSetTable.Columns[nameof(ResourceTranslation.ResourceId)].Name, 
                        value: ownerResourceId,
                        nullable: false,
                        parameterType: DatabaseColumnType.INT,
                        size: null,
                        parameterDirection: ParameterDirection.Input);
            dbDataParameters.Add(resourceIdParameter);
            
            // Table and column names come from the schema and are written into the SQL text; only
            // the four values travel as parameters.
            var tableAlias = "RS";
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append($"SELECT COUNT(*)");
            commandTextBuilder.Append($" FROM [{_resourceSetTable.Name}] as {tableAlias}");
            commandTextBuilder.Append($" WHERE {tableAlias}.{_resourceSetTable.Columns[nameof(ResourceTranslation.ResourceSetName)].Name} = {resourceSetNameParameter.ParameterName}");
            commandTextBuilder.Append($" AND {tableAlias}.{_resourceSetTable.Columns[nameof(ResourceTranslation.Culture)].Name} = {resourceSetCultureParameter.ParameterName}");
            commandTextBuilder.Append($" AND {tableAlias}.{_resourceSetTable.Columns[nameof(ResourceTranslation.ResourceName)].Name} = {resourceParameter.ParameterName}");
            // Excluding the caller's own id keeps a record from being counted as its own
            // duplicate; for a new record pass an id no row uses.
            commandTextBuilder.Append($" AND {tableAlias}.{_resourceSetTable.Columns[nameof(ResourceTranslation.ResourceId)].Name} <> {resourceIdParameter.ParameterName}");


            // Whitespace in the assembled text is trimmed before the command is created.
            var commandText = _stringService.TrimWhiteSpaces(commandTextBuilder.ToString());
            
            var command = databaseStoreService.GetDbCommandCreationService()
                .Create(commandText: commandText,
                        commandType: CommandType.Text,
                        connection: null, 
                        transaction: null,
                        parameters: dbDataParameters.ToArray());
            // The command is created without a connection, then given the store's connection and
            // current transaction so the check sees uncommitted rows of that transaction.
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();
            
            return command;
        }
        
        /// <summary>
        /// Double-checked lock so the table metadata is looked up once per instance even under
        /// concurrent calls.
        /// </summary>
        private void Initialize()
        {
            // The unlocked read is only a shortcut; the recheck inside the lock decides.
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

                _resourceSetTable = _schemaInformationService[typeof(ResourceTranslation)];
                // The flag is set after the table so a thread that sees true can use the table.
                _isInitialized = true;
            }
        }
    #endregion
    
    #region Fields
    
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;
        private IDatabaseTable _resourceSetTable;
        private bool _isInitialized;
    #endregion
}
