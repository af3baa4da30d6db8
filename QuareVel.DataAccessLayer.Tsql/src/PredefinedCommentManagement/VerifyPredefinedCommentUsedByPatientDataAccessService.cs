/*
 * Answers whether a predefined comment is referenced by any association whose reference ID matches
 * an existing patient row, by running a COUNT query over the association table inner-joined to the
 * patient table. Table and column names come from the schema information service resolved for the
 * patient-and-tests store; they are looked up once, lazily, by Initialize and cached in fields.
 * Both public methods get a started store, call Initialize, build the parameterized query with
 * GetQueryCommand and turn the scalar count into a bool, logging and rethrowing any failure.
 */
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;

using QuareVel.CommentManagement.Model;
using QuareVel.PatientManagement.Model;

#nullable enable
namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement;

/// <inheritdoc />
internal class VerifyPredefinedCommentUsedByPatientDataAccessService
    : IVerifyPredefinedCommentUsedByPatientDataAccessService
{
    #region Fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Resolved in the constructor with the DataStorePatientAndTests key; its indexer maps a model
    /// type to its database table.
    /// </summary>
    private readonly IProvideSchemaInformationService _patientSchemaInformationService;
    private readonly IProvideStringExtensionsService _stringService;
    /// <summary>
    /// Guards the one-time table lookup in Initialize so concurrent first calls resolve the tables
    /// only once.
    /// </summary>
    private readonly object _initializationLocker = new();

    /// <summary>
    /// Set by Initialize; the null! start means GetQueryCommand must not run before Initialize has
    /// completed.
    /// </summary>
    private IDatabaseTable _predefinedCommentAssociationTable = null!;
    private IDatabaseTable _patientTable = null!;
    /// <summary>
    /// Checked once without the lock as a fast path and again inside it.
    /// </summary>
    private bool _isInitialized;

    #endregion

    /// <summary>
    ///     Initializes a new instance of the <see cref="VerifyPredefinedCommentUsedByPatientDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">
    ///     The log factory service used to obtain a logger instance.
    /// </param>
    /// <param name="dataStoreFactoryService">
    ///     The data store factory service used to obtain specific data stores.
    /// </param>
    /// <param name="typeResolverService">
    ///     The type resolver service used to resolve types of the IoC container.
    /// </param>
    /// <param name="stringService">
    ///     The string extensions service used to trim white spaces of the SQL statement.
    /// </param>
    public VerifyPredefinedCommentUsedByPatientDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ITypeResolverService typeResolverService,
        IProvideStringExtensionsService stringService)
    {
        // The type resolver and log factory are only used inside the constructor, so they are
        // checked but not stored.
        if (typeResolverService == null)
            throw new ArgumentNullException(nameof(typeResolverService));

        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));

        _patientSchemaInformationService = typeResolverService
            .Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        _logger = logFactoryService
            .Create(Constants.LoggerName);
    }

    #region Implementation of IVerifyPredefinedCommentUsedByPatientDataAccessService

    /// <inheritdoc />
    public bool IsPredefinedCommentUsedByAnyPatient(Guid predefinedCommentId)
    {
        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>
            (DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // Must come before GetQueryCommand, which reads the cached tables; being inside the
            // try, schema lookup failures are logged too.
            Initialize();

            IDbCommand command = GetQueryCommand(databaseStoreService, predefinedCommentId);

            IExecuteDbCommandService executeDbCommandService = databaseStoreService.GetDbCommandExecutionService();
            // A null scalar becomes 0, and any non-zero count means used: two associations with
            // this predefined comment whose reference IDs match patients give 2 and true, while
            // associations whose reference ID matches no patient row are dropped by the inner join
            // and give false.
            int result = (int?)executeDbCommandService.ExecuteScalar(command) ?? 0;
            return result != 0;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while querying number of predefined comments by patient.");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<bool> IsPredefinedCommentUsedByAnyPatientAsync(Guid predefinedCommentId, CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>
            (DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            Initialize();

            IDbCommand command = GetQueryCommand(databaseStoreService, predefinedCommentId);

            IExecuteDbCommandService executeDbCommandService = databaseStoreService.GetDbCommandExecutionService();
            // Same conversion as the synchronous method: a null result counts as 0 and only 0
            // yields false.
            int result = (int?)await executeDbCommandService.ExecuteScalarAsync(command, cancellationToken) ?? 0;
            return result != 0;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while querying number of predefined comments by patient async.");
            throw;
        }
    }

    #endregion



    private IDbCommand GetQueryCommand(
        IProvideDatabaseDataStoreService databaseStoreService,
        Guid predefinedCommentId)
    {
        if (databaseStoreService == null)
            throw new ArgumentNullException(nameof(databaseStoreService));

        // The parameter name is the text WHERE joined to the predefined comment ID column name;
        // the SQL below uses the ParameterName the parameter service reports, so the statement and
        // the parameter match.
        string whereClause = "WHERE";
        IDbDataParameter predefinedCommentIdParameter = databaseStoreService.GetDbCommandParameterService().Create(
            whereClause + _predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.PredefinedCommentId)].Name,
            predefinedCommentId,
            false,
            DatabaseColumnType.Uuid);

        string pcaAlias = "PCA";
        string patientAlias = "P";

        StringBuilder stringBuilder = new();

        stringBuilder.Append("SELECT COUNT(*)");
        stringBuilder.Append($" FROM [{_predefinedCommentAssociationTable.Name}] as {pcaAlias}");
        stringBuilder.Append($" INNER JOIN [{_patientTable.Name}] as {patientAlias} ON");
        stringBuilder.Append($" {pcaAlias}.{_predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.ReferenceId)].Name}");
        stringBuilder.Append(" =");
        stringBuilder.Append($" {patientAlias}.{_patientTable.Columns[nameof(Patient.Id)].Name}");
        stringBuilder.Append($" WHERE {pcaAlias}.{_predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.PredefinedCommentId)].Name} = {predefinedCommentIdParameter.ParameterName}");

        // The assembled text is passed through TrimWhiteSpaces before it becomes the command text.
        string sqlStatement = _stringService.TrimWhiteSpaces(stringBuilder.ToString());

        IDbCommand command = databaseStoreService
            .GetDbCommandCreationService()
            .Create(sqlStatement, CommandType.Text, null, null, predefinedCommentIdParameter);

        // The created command is bound to the store's connection and current transaction here,
        // before it is returned to be executed.
        command.Connection = databaseStoreService.GetDbConnection();
        command.Transaction = databaseStoreService.GetDbTransaction();

        return command;
    }

    /// <summary>
    /// Double-checked lazy load: the second check inside the lock stops a thread that waited for
    /// the lock from looking up the tables again, and _isInitialized is set only after both tables
    /// are assigned, so if a lookup throws the flag stays false and the next call tries again.
    /// </summary>
    private void Initialize()
    {
        if (_isInitialized)
            return;

        lock (_initializationLocker)
        {
            if (_isInitialized)
                return;

            _predefinedCommentAssociationTable = _patientSchemaInformationService[typeof(PredefinedCommentAssociation)];
            _patientTable = _patientSchemaInformationService[typeof(Patient)];

            _isInitialized = true;
        }
    }
}
