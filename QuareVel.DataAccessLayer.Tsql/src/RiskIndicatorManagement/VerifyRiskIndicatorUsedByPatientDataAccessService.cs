/*
 * Answers whether any patient uses a given risk indicator by counting the rows that carry that
 * risk indicator id in the patient risk indicator table. The table's schema is looked up lazily
 * under a lock on the first call and then reused to name the table, the column and the parameter
 * in the count query. Both the synchronous and asynchronous methods get a started data store,
 * initialize, build the command and treat a non-zero count as used. Failures are logged and
 * rethrown.
 */
using System.Data;
using System.Text;
using PATH.Database.Contracts.Services.Schema;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.Extensions.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement;

internal class VerifyRiskIndicatorUsedByPatientDataAccessService : IVerifyRiskIndicatorUsedByPatientDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    private readonly IProvideStringExtensionsService _stringService;

    /// <summary>
    /// Stays unset until Initialize runs; GetQueryCommand reads it, so Initialize must come first.
    /// </summary>
    private IDatabaseTable _patientRiskIndicatorsTable =
        null!;

    /// <summary>
    /// Together with the lock object, this flag makes the schema lookup run once per instance.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new();

    public VerifyRiskIndicatorUsedByPatientDataAccessService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService,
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

        _dataStoreFactoryService = dataStoreFactoryService
                                   ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _stringService = stringService
                         ?? throw new ArgumentNullException(nameof(stringService));
        // The schema service is resolved under the same data store key the queries use, so the
        // schema describes the same database.
        _schemaInformationService =
            typeResolverService.Resolve<IProvideSchemaInformationService>(
                DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public bool IsRiskIndicatorUsedByAnyPatient(
        Guid riskIndicatorId)
    {
        var databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService
            >(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            // Initialize runs inside the try, so a failed schema lookup is logged just like a
            // failed query.
            Initialize();
            var queryCommand =
                GetQueryCommand(
                    databaseStoreService,
                    riskIndicatorId);
            IExecuteDbCommandService dbCommandExecutionService =
                databaseStoreService.GetDbCommandExecutionService();
            // COUNT(*) yields an int, which the cast relies on, and a null scalar counts as 0.
            // Example: two patients with this risk indicator give 2 and the method returns true;
            // none gives 0 and false.
            int numberOfRiskIndicatorsUsedByAnyPatient =
                (int)(dbCommandExecutionService.ExecuteScalar(
                          queryCommand) ?? 0);
            return numberOfRiskIndicatorsUsedByAnyPatient != 0;
        }
        catch (Exception ex)
        {
            _logger.Error(ex,
                "Failure while querying number of risk indicators by patient.");
            throw;
        }
    }

    /// <summary>
    /// Works like the synchronous method, but awaits the scalar and passes the token to it.
    /// </summary>
    public async Task<bool> IsRiskIndicatorUsedByAnyPatientAsync(
        Guid riskIndicatorId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService
            >(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            Initialize();
            var queryCommand =
                GetQueryCommand(
                    databaseStoreService,
                    riskIndicatorId);
            IExecuteDbCommandService dbCommandExecutionService =
                databaseStoreService.GetDbCommandExecutionService();
            int numberOfRiskIndicatorsUsedByAnyPatient =
                (int)(await dbCommandExecutionService
                    .ExecuteScalarAsync(queryCommand, cancellationToken) ??
                      0);
            return numberOfRiskIndicatorsUsedByAnyPatient != 0;
        }
        catch (Exception ex)
        {
            _logger.Error(ex,
                "Failure while querying number of risk indicators by patient async.");
            throw;
        }
    }

    private IDbCommand GetQueryCommand(
        IProvideDatabaseDataStoreService databaseStoreService, Guid riskIndicatorId)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        const string whereAlias = "WHERE";
        // The parameter name is built as WHERE followed by the column name, for example
        // WHERERiskIndicatorId. The query text takes parameter.ParameterName, so it always matches
        // the name the parameter service produced.
        var parameter = databaseStoreService.GetDbCommandParameterService()
            .Create(
                whereAlias +
                _patientRiskIndicatorsTable.Columns["RiskIndicatorId"].Name,
                riskIndicatorId,
                false,
                DatabaseColumnType.TSqlUniqueIdentifier,
                null, ParameterDirection.Input);
        const string patientRiskIndicatorAlias = "PRI";
        var commandTextBuilder = new StringBuilder();
        commandTextBuilder.Append("SELECT COUNT(*)");
        commandTextBuilder.Append(
            $" FROM [{_patientRiskIndicatorsTable.Name}] as {patientRiskIndicatorAlias}");
        commandTextBuilder.Append(
            $" WHERE {patientRiskIndicatorAlias}.{_patientRiskIndicatorsTable.Columns["RiskIndicatorId"].Name} = {parameter.ParameterName}");
        var commandText =
            _stringService.TrimWhiteSpaces(
                commandTextBuilder.ToString());
        var command = databaseStoreService.GetDbCommandCreationService()
            .Create(commandText, CommandType.Text, null, null,
                parameter);
        command.Connection = databaseStoreService.GetDbConnection();
        command.Transaction = databaseStoreService.GetDbTransaction();
        return command;
    }

    /// <summary>
    /// The outer check skips the lock once initialized. The inner check stops a thread that was
    /// waiting on the lock from loading the schema a second time.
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

            _patientRiskIndicatorsTable =
                _schemaInformationService[
                    typeof(PatientRiskIndicator)];
            _isInitialized = true;
        }
    }
}
