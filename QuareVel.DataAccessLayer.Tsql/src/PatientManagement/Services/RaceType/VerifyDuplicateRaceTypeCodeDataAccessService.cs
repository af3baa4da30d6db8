namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.RaceType;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;

/// <summary>
///     The class represents a service for verifying a race type code value against its uniqness
///     while using a t-SQL based database.
/// </summary>
/// <remarks>
///     <para>
///         This class is thread-safe.
///     </para>
/// </remarks>
/// <threadsafety static="true" instance="true" />
internal class VerifyDuplicateRaceTypeCodeDataAccessService : IVerifyDuplicateRaceTypeCodeDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    private readonly IProvideStringExtensionsService _stringService;
    /// <summary>
    /// Guards the one-time lookup of the table schema; the flag is read before locking and read
    /// again inside the lock.
    /// </summary>
    private readonly object _initializationLocker = new object();

    /// <summary>
    /// Set once by Initialize and read by GetQueryCommand, so Initialize must run before any
    /// command is built.
    /// </summary>
    private IDatabaseTable _raceTypeTable;
    private bool _isInitialized;

    public VerifyDuplicateRaceTypeCodeDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ITypeResolverService typeResolverService,
        IProvideStringExtensionsService stringService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        this._stringService = stringService ?? throw new System.ArgumentNullException(nameof(stringService));
        // The schema service is resolved once here with the same configuration the data store
        // uses, so table and column names match the database that is queried.
        this._schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region IVerifyDuplicateRaceTypeCodeDataAccessService

    /// <inheritdoc cref="IVerifyDuplicateRaceTypeCodeDataAccessService.IsRaceTypeCodeDuplicate" />
    public bool IsRaceTypeCodeDuplicate(string raceTypeCode, Guid? ownerId)
    {
        IProvideDatabaseDataStoreService dataStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            // Initialize must run before GetQueryCommand, which reads table and column names from
            // _raceTypeTable.
            this.Initialize();

            IDbCommand dbCommand = GetQueryCommand(dataStoreService, raceTypeCode, ownerId);

            IExecuteDbCommandService dbCommandExecutionService = dataStoreService.GetDbCommandExecutionService();
            // A null scalar counts as zero; COUNT(*) returns an int, so the cast holds for SQL
            // Server results.
            var raceTypeCodeNumber = (int)(dbCommandExecutionService.ExecuteScalar(dbCommand) ?? 0);

            // Any match other than the owner's own row makes the code a duplicate; for example a
            // count of 1 returns true.
            bool result = raceTypeCodeNumber != 0;
            return result;
        }
        catch (Exception e)
        {
            this._logger.Error(e, "Failure while querying number of race type by race type code.");
            throw;
        }
    }

    /// <inheritdoc cref="IVerifyDuplicateRaceTypeCodeDataAccessService.IsRaceTypeCodeDuplicateAsync" />
    public async Task<bool> IsRaceTypeCodeDuplicateAsync(string raceTypeCode, Guid? ownerId, CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService dataStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            this.Initialize();

            IDbCommand dbCommand = GetQueryCommand(dataStoreService, raceTypeCode, ownerId);

            IExecuteDbCommandService dbCommandExecutionService = dataStoreService.GetDbCommandExecutionService();
            var raceTypeCodeNumber = (int)(await dbCommandExecutionService.ExecuteScalarAsync(dbCommand, cancellationToken) ?? 0);

            bool result = raceTypeCodeNumber != 0;
            return result;
        }
        catch (Exception e)
        {
            this._logger.Error(e, "Failure while querying number of race type by race stype code async.");
            throw;
        }
    }

    #endregion

    #region private methods

    /// <summary>
    ///     Gets a database command to execute in order to query the number of race types
    ///     matching the given race type code.
    /// </summary>
    /// <param name="databaseStoreService">The <see cref="IProvideDatabaseDataStoreService" /> implementation for database based data store services.</param>
    /// <param name="raceTypeCode">The race type code to query the number of matching race types for.</param>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="databaseStoreService" /> is <see langword="null" />.
    ///     <para>-or-</para>
    ///     <para><paramref name="raceTypeCode" /> is <see langword="null" />.</para>
    /// </exception>
    /// <returns>The database command to use when querying race types for the given race type code.</returns>
    /// <remarks>
    ///     <para>
    ///         SQL command with <paramref name="ownerId" /> having a value:
    ///     </para>
    ///     <code>
    ///         SELECT COUNT(*)
    ///         FROM [RaceType] as RT
    ///         WHERE RT.Code = @Code AND RT.Id &lt;&gt; @Id
    ///     </code>
    ///     <para>
    ///         SQL command with <paramref name="ownerId" /> without a value:
    ///     </para>
    ///     <code>
    ///         SELECT COUNT(*)
    ///         FROM [RaceType] as RT
    ///         WHERE RT.Code = @Code
    ///     </code>
    /// </remarks>
    private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, string raceTypeCode, Guid? ownerId)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (raceTypeCode == null)
        {
            throw new System.ArgumentNullException(nameof(raceTypeCode));
        }

        IDbDataParameter? dbParameterForId = null;
        var parameters = new List<IDbDataParameter>();

        // The parameter names get this prefix, for example "WHERE" plus column "Code" gives
        // "WHERECode", before the parameter service adds its own formatting.
        string parameterPrefix = "WHERE";

        IDbDataParameter dbParameterForCode = databaseStoreService.GetDbCommandParameterService().Create(
            $"{parameterPrefix}{this._raceTypeTable.Columns["Code"].Name}",
            raceTypeCode,
            false,
            DatabaseColumnType.Text);
        parameters.Add(dbParameterForCode);

        // With an owner id, the owner's own row is excluded so that saving an unchanged code on an
        // existing race type is not reported as a duplicate.
        if (ownerId.HasValue)
        {
            dbParameterForId = databaseStoreService.GetDbCommandParameterService().Create(
                $"{parameterPrefix}{this._raceTypeTable.Columns["Id"].Name}",
                ownerId,
                false,
                DatabaseColumnType.UniqueIdentifier);
            parameters.Add(dbParameterForId);
        }

        string aliasTableRaceType = "RT";
        var commandBuilder = new StringBuilder();
        commandBuilder.Append("SELECT COUNT(*)");
        commandBuilder.Append($" FROM [{this._raceTypeTable.Name}] as {aliasTableRaceType}");
        commandBuilder.Append($" WHERE {aliasTableRaceType}.{this._raceTypeTable.Columns["Code"].Name} = {dbParameterForCode.ParameterName}");

        if (ownerId.HasValue)
        {
            // dbParameterForId is always set when ownerId has a value, which is why the
            // null-forgiving operator holds here.
            commandBuilder.Append($" AND {aliasTableRaceType}.{this._raceTypeTable.Columns["Id"].Name} <> {dbParameterForId!.ParameterName}");
        }

        // Whitespace is trimmed from the assembled text before the command is created.
        string commandText = this._stringService.TrimWhiteSpaces(commandBuilder.ToString());
        IDbCommand result = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text, null, null, parameters.ToArray());
        // The command is attached to the store's current connection and transaction so the count
        // sees uncommitted changes made in the same transaction.
        result.Connection = databaseStoreService.GetDbConnection();
        result.Transaction = databaseStoreService.GetDbTransaction();
        return result;
    }

    /// <summary>
    ///     Initializes the instance's properties.
    /// </summary>
    private void Initialize()
    {
        // Fast path without taking the lock once the table has been loaded.
        if (this._isInitialized)
        {
            return;
        }

        lock (this._initializationLocker)
        {
            // Checked again under the lock because another thread may have finished initializing
            // while this one waited.
            if (this._isInitialized)
            {
                return;
            }

            this._raceTypeTable = this._schemaInformationService[typeof(QuareVel.PatientManagement.Model.RaceType)];

            // The flag is set last so no thread sees it as true before _raceTypeTable has been
            // assigned.
            this._isInitialized = true;
        }
    }

    #endregion
}
