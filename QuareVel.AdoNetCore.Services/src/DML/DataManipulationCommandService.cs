using System.ComponentModel;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Extensions;
using QuareVel.AdoNetCore.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Expressions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.DML;

/// <summary>
/// Represents a database command service which is setting up and responsible for the communication between
/// the program and a database. Focuses on DML operations: SELECT, INSERT, UPDATE, DELETE.
/// </summary>
/// <typeparam name="T">GenericType representing the entity on which the database command will act on.</typeparam>
internal class DataManipulationCommandService<T> : IProvideDataManipulationCommandService<T>
{
    #region Fields
    
    private readonly ILogger _logger;
    private readonly IMemberExpressionService _memberExpressionService;
    
    private readonly IProvideSchemaInformationService _schemaInformationService;
    
    private bool _isInitialized;

    /// <summary>
    /// The data store the schema informartion has been retrieved from.
    /// </summary>
    private IDatabaseTable DatabaseSchemaDefinition { get; set; }
    
    /// <summary>
    /// Central definition of Property names and / or numbers to database entities.
    /// </summary>
    private Dictionary<string, PropertyInfo> PropertyInformationDictionary { get; set; }
    
    /// <summary>
    /// List of <see cref="PropertyInfo"/> which have requested by the <see cref="IProvideDataStoreService"/>
    /// consumer.
    /// </summary>
    private List<PropertyInfo> RequestedValuePropertyInfos { get; set; }
    
    /// <summary>
    /// List of <see cref="PropertyInfo"/> and values which are being used in the where-clause of the database
    /// command.
    /// </summary>
    private List<(PropertyInfo PropertyInfo, object DefaultValue)> WhereValuePropertyInfos { get; set; }
    #endregion

    #region Constructor

    /// <summary>
    /// Default Constructor.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public DataManipulationCommandService(Guid dataStoreId, ITypeResolverService typeResolverService,
        ILogFactoryService logFactoryService, IMemberExpressionService memberExpressionService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }
        
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        
        _memberExpressionService = memberExpressionService ?? throw new ArgumentNullException(nameof(memberExpressionService));
        
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(dataStoreId);
        _logger = logFactoryService.Create(AdoNetCoreConstants.LoggerName);
    }
    #endregion

    #region IProvideDataManipulationCommandService<T>

    /// <inheritdoc />
    public IDatabaseTable GetSchema()
    {
        Initialize();
        
        return DatabaseSchemaDefinition;
    }

    /// <inheritdoc />
    public IProvideDataManipulationCommandService<T> UseAllColumns()
    {
        Initialize();
        
        // just a list of all the selectable properties
        RequestedValuePropertyInfos = PropertyInformationDictionary.Values.ToList();
        return this;
    }

    /// <inheritdoc />
    public IProvideDataManipulationCommandService<T> UseColumn(Expression<Func<T, object>> propertyExpression)
    {
        if (propertyExpression == null)
        {
            throw new ArgumentNullException(nameof(propertyExpression));
        }

        // adding a single selectable property
        Initialize();
        var property = _memberExpressionService.FirstMemberName(propertyExpression);

        if (!string.IsNullOrEmpty(property) && PropertyInformationDictionary.ContainsKey(property))
        {
            var propertyinfo = PropertyInformationDictionary[property];
            // Duplicates are not filtered; calling UseColumn twice for one property adds it twice,
            // and the parameter dictionary built from the list then throws on the repeated key.
            RequestedValuePropertyInfos.Add(propertyinfo);
        }
        else
        {
            _logger.Error($"The property {property} is not defined in the schema of {DatabaseSchemaDefinition.Name}");
            throw new ArgumentException($"Failure while setting up column configuration for database access. The column / property \"{property}\" has been requested but the type \"{typeof(T)}\" doesn't contain this column.");
        }

        return this;
    }

    /// <inheritdoc />
    public IProvideDataManipulationCommandService<T> IgnoreColumn(Expression<Func<T, object>> propertyExpression)
    {
        if (propertyExpression == null)
        {
            throw new ArgumentNullException(nameof(propertyExpression));
        }

        Initialize();
        
        // removing a single selectable property
        var property = _memberExpressionService.FirstMemberName(propertyExpression);

        // Silently does nothing for unknown or unselected properties; List.Remove takes out only
        // the first occurrence of a duplicate.
        if (!string.IsNullOrWhiteSpace(property) && PropertyInformationDictionary.TryGetValue(property, out var propertyinfo) && propertyinfo != null && RequestedValuePropertyInfos.Contains(propertyinfo))
        {
            RequestedValuePropertyInfos.Remove(propertyinfo);
        }
        
        return this;
    }

    /// <inheritdoc />
    public string GetColumnNames(string columnNamePrefix)
    {
        Initialize();

        var columnNames = GetRequestedColumnList(DatabaseSchemaDefinition).ToList();

        var seperator = "";
        var prefix = string.Empty;
        var prefixSupplied = false;

        if (!string.IsNullOrWhiteSpace(columnNamePrefix))
        {
            // A prefix of "t" yields "t.ColA,t.ColB"; an empty or whitespace prefix yields
            // "ColA,ColB".
            prefix = columnNamePrefix + ".";
            prefixSupplied = true;
        }

        // creating StringBuilder to improve performance when joining column names
        var stringBuilder = new StringBuilder();

        if (columnNames.Any())
        {
            foreach (var member in columnNames)
            {
                if (!prefixSupplied)
                {
                    // append name of member

                    stringBuilder.Append($"{seperator}{member.SanitizeTsql()}");
                }
                else
                {
                    // append name of member with prefix
                    stringBuilder.Append($"{seperator}{prefix}{member.SanitizeTsql()}");
                }
                
                // The separator starts empty so no leading comma precedes the first column.
                seperator = ",";
            }
        }

        return stringBuilder.ToString();
    }

    /// <inheritdoc />
    public IProvideDataManipulationCommandService<T> WhereColumnValue(Expression<Func<T, object>> propertyExpression, object value)
    {
        // A body of "new { x.A, x.B }" is a NewExpression and selects several columns at once; any
        // other body is treated as a single member.
        var multiMemberExpression = propertyExpression.Body is NewExpression;

        return multiMemberExpression ? 
            WhereMultipleColumnValue(propertyExpression, value) : 
            WhereSingleColumnValue(propertyExpression, value);
    }

    /// <summary>
    /// Defines a value for a specific property as part of a where statement value to be used in the where clause of the
    /// database command.
    /// This supplied property has to be defined as a column in the IDatabaseTable/Schema.
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    private IProvideDataManipulationCommandService<T> WhereSingleColumnValue(Expression<Func<T, object>> propertyExpression, object value)
    {
        Initialize();
        
        // adding a single selectable property
        var property = _memberExpressionService.FirstMemberName(propertyExpression);
        // Unlike UseColumn, an empty or null member name is not screened first, so a null name
        // makes ContainsKey throw ArgumentNullException.
        if (PropertyInformationDictionary.ContainsKey(property))
        {
            var propertyinfo = PropertyInformationDictionary[property];
            WhereValuePropertyInfos.Add((propertyinfo, value));
            
        }
        else
        {
            _logger.Error($"The property {property} is not defined in the schema of {DatabaseSchemaDefinition.Name}");
            throw new ArgumentException($"Failure while setting up column configuration for database access. The column / property \"{property}\" has been requested but the type \"{typeof(T)}\" doesn't contain this column.");
        }

        return this;
    }

    /// <summary>
    /// Defines the value of multiple items (as specified by the IDatabaseTable/Schema).
    /// The return object value provided must contain all columns defined in the propertyExpression.
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    private IProvideDataManipulationCommandService<T> WhereMultipleColumnValue(Expression<Func<T, object>> propertyExpression, object valueObject)
    {
        Initialize();

        // valueObject must be non-null; a null here throws NullReferenceException rather than
        // ArgumentNullException.
        var objectType = valueObject.GetType();
        var valueObjectPropertyNames = objectType.GetProperties().Select(pi => pi.Name);

        var multiMemberPropertyNames = _memberExpressionService.AllMemberNames(propertyExpression);

        // make sure properties in valueObject match properties in propertyExpression
        if (!multiMemberPropertyNames.All(valueObjectPropertyName => valueObjectPropertyNames.Contains(valueObjectPropertyName)))
        {
            var names = string.Join("\", \"", multiMemberPropertyNames);
            var valueNames = string.Join("\", \"", valueObjectPropertyNames);
            
            _logger.Error($"The value object {valueObject} does not contain all properties ({valueNames}) in property expression ({names})");
            throw new ArgumentException($"The provided value object of type \"{valueObject}\" does not contain all properties (\"{valueNames}\") as the returned object in the property expression (\"{names}\").");
        }
        
        foreach(var property in multiMemberPropertyNames)
        {
            // adding multiple selectable properties
            if (PropertyInformationDictionary.ContainsKey(property))
            {
                var propertyinfo = PropertyInformationDictionary[property];    
                
                // Values are read by matching property name, e.g. for x => new { x.Id } the value
                // object must expose a property named Id.
                var valueForProperty = objectType.GetProperty(property)?.GetValue(valueObject);
                WhereValuePropertyInfos.Add((propertyinfo, valueForProperty));
            }
            else
            {
                _logger.Error($"The property {property} is not defined in the schema of {DatabaseSchemaDefinition.Name}");
                throw new ArgumentException($"Failure while setting up column configuration for database access. The column / property \"{property}\" has been requested but the type \"{typeof(T)}\" doesn't contain this column.");
            }
        }

        return this;
    }
    
    /// <inheritdoc />
    public IProvideDataManipulationCommandService<T> Reset()
    {
        // Only clears the flag; the lists are rebuilt lazily by the next call that runs
        // Initialize.
        lock (_initializationLocker)
        {
            _isInitialized = false;
        }

        return this;
    }

    #endregion

    #region IProvideDataStoreCommandService

    /// <inheritdoc />
    public IDbCommand GetSelectCommand(IProvideDataStoreService dataStoreService)
    {
        IDbCommand dbCommand;
        
        // Each command kind has its own lock, so a select and an insert can be built concurrently
        // while two selects are built one after the other.
        lock (_isSelectCommandInitializedLocker)
        {
            dbCommand = CreateSelectCommand(dataStoreService);
        }
        
        return dbCommand;
    }

    /// <inheritdoc />
    public IDbCommand GetInsertCommand(IProvideDataStoreService dataStoreService, T entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }
        
        IDbCommand dbCommand;
        
        lock (_isInsertCommandInitializedLocker)
        {
            dbCommand = CreateInsertCommand(dataStoreService, entity);
        }
        
        return dbCommand;
    }

    /// <inheritdoc />
    public IDbCommand GetUpdateCommand(IProvideDataStoreService dataStoreService, T entity)
    {
        IDbCommand dbCommand;

        lock (_isUpdateCommandInitializedLocker)
        {
            dbCommand = CreateUpdateCommand(dataStoreService, entity);
        }
        
        return dbCommand;
    }

    /// <inheritdoc />
    public void RefreshUpdateCommand(IProvideDataStoreService dataStoreService, IDbCommand dbCommand, T entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }
        
        RefreshCommandParameters(dataStoreService, dbCommand, entity);
    }

    /// <inheritdoc />
    public IDbCommand GetDeleteCommand(IProvideDataStoreService dataStoreService)
    {
        IDbCommand dbCommand;
        
        lock (_isDeleteCommandInitializedLocker)
        {
            dbCommand = CreateDeleteCommand(dataStoreService);
        }
        
        return dbCommand;
    }

    /// <summary>
    /// Creates a IDbCommand to execute a select DML command against a database.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    private IDbCommand CreateSelectCommand(IProvideDataStoreService dataStoreService)
    {
        if (dataStoreService == null)
        {
            throw new ArgumentNullException(nameof(dataStoreService));
        }
        
        Initialize();
        
        if (dataStoreService is not IProvideDatabaseDataStoreService database)
        {
            throw new InvalidOperationException("A database related service has been called but the data store provider has a different type.");
        }

        // create list of column names based on the previously specified IDatabaseTable 
        var columnNames = GetRequestedColumnList(DatabaseSchemaDefinition);

        var whereParameters = GetWhereDbParameterList(database, DatabaseSchemaDefinition);
        
        var sqlQueryString = database.GetSqlStatementTemplateService().GetSelectStatement(DatabaseSchemaDefinition, columnNames, whereParameters);
        var dbCommand =  database.GetDbCommandCreationService().Create(sqlQueryString, CommandType.Text, null, null, whereParameters.Values.ToArray());
        
        // if there is an active IDbTransaction on the data store, assign this transaction object 
        database.AssignTransactionOrConnection(dbCommand);
        
        return dbCommand;
    }

    /// <summary>
    /// Creates a IDbCommand to execute a insert DML command against a database.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    private IDbCommand CreateInsertCommand(IProvideDataStoreService dataStoreService, T entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }
        
        Initialize();
        
        if (dataStoreService is not IProvideDatabaseDataStoreService database)
        {
            throw new InvalidOperationException("A database related service has been called but the data store provider has a different type.");
        }

        var parameters = GetDbParameterList(database, DatabaseSchemaDefinition, entity);
         
        var sqlQueryString = database.GetSqlStatementTemplateService().GetInsertStatement(DatabaseSchemaDefinition, parameters);
        var dbCommand = database.GetDbCommandCreationService().Create(sqlQueryString, CommandType.Text, null, null, parameters.Values.ToArray());
        database.AssignTransactionOrConnection(dbCommand);
        
        return dbCommand;
    }

    /// <summary>
    /// Creates a IDbCommand to execute a update DML command against a database.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    private IDbCommand CreateUpdateCommand(IProvideDataStoreService dataStoreService, T entity)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }
        
        Initialize();
        
        if (dataStoreService is not IProvideDatabaseDataStoreService database)
        {
            throw new InvalidOperationException("A database related service has been called but the data store provider has a different type.");
        }

        var parameters = GetDbParameterList(database, DatabaseSchemaDefinition, entity);
        var whereParameters = GetWhereDbParameterList(database, DatabaseSchemaDefinition);

        // Set values come first, then where values, matching the order of the two dictionaries
        // handed to GetUpdateStatement.
        var dbCommandParameters = parameters.Concat(whereParameters).Select(x => x.Value).ToArray();

        var sqlQueryString = database.GetSqlStatementTemplateService().GetUpdateStatement(DatabaseSchemaDefinition, parameters, whereParameters);
        var dbCommand = database.GetDbCommandCreationService().Create(sqlQueryString, CommandType.Text, null, null, dbCommandParameters);
        database.AssignTransactionOrConnection(dbCommand);
        
        return dbCommand;
    }

    /// <summary>
    /// Creates a IDbCommand to execute a delete DML command against a database.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    private IDbCommand CreateDeleteCommand(IProvideDataStoreService dataStoreService)
    {
        if (dataStoreService == null)
        {
            throw new ArgumentNullException(nameof(dataStoreService));
        }
        
        Initialize();
        
        if (dataStoreService is not IProvideDatabaseDataStoreService database)
        {
            throw new InvalidOperationException("A database related service has been called but the data store provider has a different type.");
        }
     
        var whereParameters = GetWhereDbParameterList(database, DatabaseSchemaDefinition);
        
        var sqlQueryString = database.GetSqlStatementTemplateService().GetDeleteStatement(DatabaseSchemaDefinition, whereParameters);
        var dbCommand = database.GetDbCommandCreationService().Create(sqlQueryString, CommandType.Text, null, null, whereParameters.Values.ToArray());
        database.AssignTransactionOrConnection(dbCommand);
        
        return dbCommand;
    }

    /// <summary>
    /// Refreshes the command parameter of the provided <see cref="IDbCommand"/>
    /// with properties of the specified entity.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    private void RefreshCommandParameters(IProvideDataStoreService dataStoreService, IDbCommand dbCommand, T entity)
    {
        if (dbCommand == null)
        {
            throw new ArgumentNullException(nameof(dbCommand));
        }
        
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }
        
        Initialize();
        
        // Parameters are rebuilt from scratch, so an existing command is reused with the current
        // entity's values; where parameters are added back after the set values.
        dbCommand.Parameters?.Clear();
        
        // we are setting the parameters (values / definition of used properties in this case)
        var parameters = GetDbParameterList(dataStoreService, DatabaseSchemaDefinition, entity);
        var whereParameters = GetWhereDbParameterList(dataStoreService, DatabaseSchemaDefinition);
        var parameterValues = parameters.Values.Concat(whereParameters.Values).ToArray();

        foreach (var p in parameterValues)
        {
            if (p != null)
            {
                dbCommand.Parameters?.Add(p);
            }
        }
    }

    /// <summary>
    /// Creates a list of string-based column names which have been requested by the user.
    /// </summary>
    private IEnumerable<string> GetRequestedColumnList(IDatabaseTable databaseSchemaDefinition)
    {
        var columnNames = new List<string>();

        foreach (var p in RequestedValuePropertyInfos)
        {
            if (p == null)
            {
                continue;
            }
                    
            var propertyName = p.Name;
            // The Columns indexer is looked up by property name; a requested property with no
            // column there is not caught in this method.
            var dbColumn = databaseSchemaDefinition.Columns[propertyName];

            columnNames.Add(dbColumn.Name);
        }

        return columnNames;
    }

    /// <summary>
    /// Creates a list of IDbDataParameter objects based on the specified on IDatabaseTable (schema of the table / view)
    /// and the provided entity object of the generic type T.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    private Dictionary<string, IDbDataParameter> GetDbParameterList(IProvideDataStoreService dataStoreService, IDatabaseTable databaseSchemaDefinition, T entity)
    {
        if (databaseSchemaDefinition == null)
        {
            throw new ArgumentNullException(nameof(databaseSchemaDefinition));
        }

        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }
        
        var dbCommandParameters = new Dictionary<string, IDbDataParameter>();

        if (dataStoreService is not IProvideDatabaseDataStoreService database)
        {
            throw new InvalidOperationException("A database related service has been called but the data store provider has a different type.");
        }

        foreach (var p in RequestedValuePropertyInfos)
        {
            if (p == null)
            {
                continue;
            }

            var propertyInfo = p;
            var propertyName = propertyInfo.Name;
            var propertyValue = propertyInfo.GetValue(entity);

            var dbColumn = databaseSchemaDefinition.Columns[propertyName];

            // Parameter names use the property name, while the dictionary key uses the column
            // name; the parameter is nullable exactly when the column is not required.
            var dbCommandParameter = database.GetDbCommandParameterService().Create("@" + propertyName, propertyValue, !dbColumn.IsRequired, dbColumn.DbType);
            dbCommandParameters.Add(dbColumn.Name, dbCommandParameter);
        }
        
        return dbCommandParameters;
    }
    
    /// <summary>
    /// Creates a list of IDbDataParameter objects based on the specified on IDatabaseTable (schema of the table / view).
    /// The values of the generated cmd parameters are created by the previously defined where clause.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    private Dictionary<string, IDbDataParameter> GetWhereDbParameterList(IProvideDataStoreService dataStoreService, IDatabaseTable databaseSchemaDefinition)
    {
        if (databaseSchemaDefinition == null)
        {
            throw new ArgumentNullException(nameof(databaseSchemaDefinition));
        }

        const string prefix = "Where";
        
        var dbCommandParameters = new Dictionary<string, IDbDataParameter>();

        if (dataStoreService is not IProvideDatabaseDataStoreService database)
        {
            throw new InvalidOperationException("A database related service has been called but the data store provider has a different type.");
        }

        foreach (var wvpi in WhereValuePropertyInfos)
        {
            var propertyName = wvpi.PropertyInfo.Name;
            var propertyValue = wvpi.DefaultValue;
            
            try 
            {

                var dbColumn = databaseSchemaDefinition.Columns[propertyName];

                // The "Where" prefix keeps names such as @WhereId distinct from @Id when an update
                // carries the same property both as a set value and as a filter.
                var dbCommandParameter = database.GetDbCommandParameterService().Create("@" + prefix + propertyName, propertyValue, !dbColumn.IsRequired, dbColumn.DbType);
                dbCommandParameters.Add(dbColumn.Name, dbCommandParameter);
            }
            catch (InvalidOperationException ioe)
            {
                _logger.Error(ioe, $"Insert command skips property \"{propertyName}\" since it is not defined in the schema of \"{databaseSchemaDefinition.Name}\"");
            }
        }
        
        return dbCommandParameters;
    }
    #endregion
    #region initialization

    /// <summary>
    /// Explicitly lock, for singleton purpose.
    /// </summary>
    private readonly object _initializationLocker = new();
    
    /// <summary>
    /// Centralized initialization method.
    /// </summary>
    private void Initialize()
    {
        // Unlocked fast path; a second check under the lock below keeps two threads from both
        // building the state and one discarding the other's column selections.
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

            // Re-initializing after Reset() drops every column chosen with UseColumn and every
            // where value, so a caller must configure them again after Reset.
            RequestedValuePropertyInfos = new List<PropertyInfo>();
            WhereValuePropertyInfos = new();
            
            PropertyInformationDictionary = new Dictionary<string, PropertyInfo>();
            
            // pack property names in a dictionary
            DatabaseSchemaDefinition = _schemaInformationService[typeof(T)];

            // With no schema for T the dictionary stays empty, so every UseColumn and
            // WhereColumnValue call then fails with ArgumentException.
            if (DatabaseSchemaDefinition != null)
            {
                // Keyed by the CLR property name, not the column name, so lookups from member
                // expressions match property names; two columns mapped to one property would make
                // ToDictionary throw.
                PropertyInformationDictionary = DatabaseSchemaDefinition.Columns.Where(x => x != null).ToDictionary(x => x.PropertyInfo.Name, x => x.PropertyInfo);
            }

            _isInitialized = true;
        }
    }
    
    private readonly object _isSelectCommandInitializedLocker = new();
    private readonly object _isInsertCommandInitializedLocker = new();
    private readonly object _isUpdateCommandInitializedLocker = new();
    private readonly object _isDeleteCommandInitializedLocker = new();
    
    #endregion
}
