/*
 * Counts, for each user account and test type, how many tests had each right and left ear result
 * category within an optional test date range. GetStatisticAsync checks its inputs, creates a SQL
 * Server local temporary table, and fills it in chunks with every pairing of user id and test
 * type. It then runs a grouped join of that table against the audiology tests and drops the table.
 * Because a local temporary table exists only within its session, every command is given the
 * store's connection and transaction before it runs. If any step fails, the error is logged, a
 * drop is attempted that swallows its own errors, and the original exception is rethrown.
 */
namespace QuareVel.DataAccessLayer.Tsql.Statistics;

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using AdoNetCore.Contracts;
using AdoNetCore.Contracts.Services.DataStore;
using AdoNetCore.Contracts.Services.DML;
using AdoNetCore.Contracts.Services.Entities;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using Configuration.Contracts;
using Contracts.Statistics;
using DataStore.Contracts.Services;
using Dto.Statistics;
using Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

internal class UserStatisticDataAccessService : IProvideUserStatisticDataAccessService
{
    /// <summary>
    /// These properties are used only through nameof, as the temporary table's column names and as
    /// result aliases; their values are never read or written.
    /// </summary>
    private static class TemporaryIdTable
    {
        public static Guid? UserAccountId { get; set; }
        public static int TestType { get; set; }
    }

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// The leading # makes this a session-local temporary table, and removing the hyphens keeps the
    /// Guid part a valid identifier. The name is fixed per instance, so every call on this instance
    /// creates and drops the same table name.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPEXSTAT_{Guid.NewGuid().ToString().Replace("-", "_")}";

    public UserStatisticDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        //param checks
        if (logFactoryService == null) { throw new ArgumentNullException(nameof(logFactoryService)); }

        //own values
        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        //derived values
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    public async Task<IEnumerable<DtoSingleUserTestStatistic>> GetStatisticAsync(IEnumerable<Guid> userAccountIds, DateTime? startDate, DateTime? endDate, IEnumerable<TestType> testTypes,
        CancellationToken cancellationToken)
    {
        //param checks
        if (userAccountIds == null) { throw new ArgumentNullException(nameof(userAccountIds)); }
        if (testTypes == null) { throw new ArgumentNullException(nameof(testTypes)); }

        //convert to array to ensure correct enumeration
        var userAccountIdList = userAccountIds.ToArray();
        var testTypeList = testTypes.ToArray();

        //check on length
        if (!userAccountIdList.Any()) { throw new ArgumentOutOfRangeException(nameof(userAccountIds)); }
        if (!testTypeList.Any()) { throw new ArgumentOutOfRangeException(nameof(testTypes)); }

        //get required services
        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<DtoSingleUserTestStatistic> dtoExaminerStatisticsResult;
        try
        {
            //stopwatch
            var sw = new Stopwatch();
            sw.Start();

            //create temporary table
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(this.GetCreateTemporaryIdTableCommand(databaseStoreService ), cancellationToken);

            //insert user account ids
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                //get next chunk
                var chunkUserAccountIds = userAccountIdList.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkUserAccountIds.Any())
                {
                    //stop execution
                    isDataAvailable = false;
                    continue;
                }

                //create insert command with user account ids
                var insertCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkUserAccountIds, testTypeList);

                //execute
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                //count processed ids
                processedIds += chunkUserAccountIds.Count;
            }

            //get load command
            var command = this.GetLoadExaminerStatisticCommand(databaseStoreService, startDate, endDate);

            //execute and get result
            var contactEntitiesService = databaseStoreService.GetEntitiesProviderService<DtoSingleUserTestStatistic>();
            // The rows are materialised before the drop, so reading results never depends on the
            // temporary table still existing.
            dtoExaminerStatisticsResult = (await contactEntitiesService.GetAsync(command, cancellationToken)).ToList();

            //restart stopwatch
            sw.Restart();

            //drop temporary table
            var dropCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

            //stop stopwatch
            sw.Stop();
            sw.Stop();
            this._logger.Debug($"Loading examiner statistics for {userAccountIdList.Length} users took {sw.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            //log
            this._logger.Error(exception, "Failure while loading examiner statistics.");

            // Runs synchronously and logs its own failure instead of throwing, so the rethrow
            // below still carries the original exception.
            TryDropTemporaryIdTable(databaseStoreService);

            //and rethrow
            throw;
        }

        return dtoExaminerStatisticsResult;
    }

    #region Command Generation

    /// <summary>
    /// Groups by user account and test type, so the result has one row per pairing that has at
    /// least one matching test. Because of the INNER JOIN, pairings without tests return no row at
    /// all.
    /// </summary>
    private IDbCommand GetLoadExaminerStatisticCommand(IProvideDatabaseDataStoreService databaseStoreService, DateTime? startDate, DateTime? endDate)
    {
        //aliases
        var atiAlias = "ATI";
        var tempIdsAlias = "TMPIDS";

        //get schemas
        var atiManipulationService = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>();
        var atiSchema = atiManipulationService.GetSchema();

        //columns
        var userAccountIdColumn = $"{atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.UserAccountId))}";
        var testTypeColumn = $"{atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}";
        var rightEarResultType = $"{atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.RightEarTestResult))}";
        var LeftEarResultType = $"{atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.LeftEarTestResult))}";

        //collect db parameter
        var parameter = new List<IDbDataParameter>();

        //where start date
        var whereStartDateParameterKey = "@WhereStartDate";
        if (startDate.HasValue)
        {
            //prepare parameter
            var parameterWhereStartDate = databaseStoreService.GetDbCommandParameterService().Create(whereStartDateParameterKey, startDate, false, DatabaseColumnType.DateTime2);

            //add to parameter
            parameter.Add(parameterWhereStartDate);
        }

        //where end date
        var whereEndDateParameterKey = "@WhereEndDate";
        if (endDate.HasValue)
        {
            //prepare parameter
            var parameterWhereEndDate = databaseStoreService.GetDbCommandParameterService().Create(whereEndDateParameterKey, endDate, false, DatabaseColumnType.DateTime2);

            //add to parameter
            parameter.Add(parameterWhereEndDate);
        }

        //get command
        var sqlCommand = new StringBuilder();

        //select
        sqlCommand.Append($"SELECT {userAccountIdColumn} AS {nameof(TemporaryIdTable.UserAccountId)}");
        sqlCommand.Append($", {atiAlias}.{nameof(TestType)} AS {nameof(TestType)}");
        // A right ear value of 2 or 32 counts as pass, 4 or 64 as refer, and 8, 128 or 16 as
        // incomplete. Any other value, including NULL, adds to none of the three sums; the left
        // ear columns below use the same mapping.
        sqlCommand.Append($" , SUM(CASE WHEN ({rightEarResultType} = 2 OR {rightEarResultType} = 32) THEN 1 ELSE 0 END) AS {nameof(DtoSingleUserTestStatistic.ResultsRightEarPass)}");
        sqlCommand.Append($" , SUM(CASE WHEN ({rightEarResultType} = 4 OR {rightEarResultType} = 64) THEN 1 ELSE 0 END) AS {nameof(DtoSingleUserTestStatistic.ResultsRightEarRefer)}");
        sqlCommand.Append($" , SUM(CASE WHEN ({rightEarResultType} = 8 OR {rightEarResultType} = 128 OR {rightEarResultType} = 16) THEN 1 ELSE 0 END) AS {nameof(DtoSingleUserTestStatistic.ResultsRightEarIncomplete)}");
        sqlCommand.Append($" , SUM(CASE WHEN ({LeftEarResultType} = 2 OR {LeftEarResultType} = 32) THEN 1 ELSE 0 END) AS {nameof(DtoSingleUserTestStatistic.ResultsLeftEarPass)}");
        sqlCommand.Append($" , SUM(CASE WHEN ({LeftEarResultType} = 4 OR {LeftEarResultType} = 64) THEN 1 ELSE 0 END) AS {nameof(DtoSingleUserTestStatistic.ResultsLeftEarRefer)}");
        sqlCommand.Append($" , SUM(CASE WHEN ({LeftEarResultType} = 8 OR {LeftEarResultType} = 128 OR {LeftEarResultType} = 16) THEN 1 ELSE 0 END) AS {nameof(DtoSingleUserTestStatistic.ResultsLeftEarIncomplete)}");
        sqlCommand.Append($" FROM {this._temporaryTableName} as {tempIdsAlias}");
        sqlCommand.Append($" INNER JOIN AudiologyTestInformation as {atiAlias}");
        // The join matches on both user account and test type, so only tests whose type was
        // requested for that user are counted.
        sqlCommand.Append($" ON  {userAccountIdColumn} = {tempIdsAlias}.{nameof(TemporaryIdTable.UserAccountId)}");
        sqlCommand.Append($" AND {testTypeColumn}      = {tempIdsAlias}.{nameof(TemporaryIdTable.TestType)}");
         
        // BETWEEN includes both ends. When neither date is set no WHERE clause is added, and tests
        // of any date are counted.
        if (startDate.HasValue && endDate.HasValue)
        {
            sqlCommand.Append($" WHERE ATI.TestDate BETWEEN {whereStartDateParameterKey} AND {whereEndDateParameterKey}");
        }
        else if(startDate.HasValue)
        {
            sqlCommand.Append($" WHERE ATI.TestDate >= {whereStartDateParameterKey}");
        }
        else if(endDate.HasValue)
        {
            sqlCommand.Append($" WHERE ATI.TestDate <= {whereEndDateParameterKey}");
        }

        sqlCommand.Append($" GROUP BY {userAccountIdColumn}, {testTypeColumn}");

        //get sql
        var sql = sqlCommand.ToString();

        //create command
        var command = databaseStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text);

        //assign parameter
        foreach (var dbParameter in parameter)
        {
            command.Parameters?.Add(dbParameter);
        }

        //assign transaction or connection
        databaseStoreService.AssignTransactionOrConnection(command);

        //report
        return command;
    }

    /// <summary>
    /// Both columns are NOT NULL, and the pair forms the primary key, whose constraint name gets a
    /// fresh Guid suffix on each call. Because of that key, a user id repeated in the input
    /// produces a duplicate pairing, and its insert fails.
    /// </summary>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var command = new StringBuilder();
        command.Append($"CREATE TABLE {this._temporaryTableName} (");
        command.Append($" [{nameof(TemporaryIdTable.UserAccountId)}] uniqueIdentifier NOT NULL");
        command.Append($",[{nameof(TemporaryIdTable.TestType)}] smallint NOT NULL);");
        command.Append($" ALTER TABLE {this._temporaryTableName} ADD CONSTRAINT [PK_{this._temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.UserAccountId)}, {nameof(TemporaryIdTable.TestType)}  ASC)");
        var statement = command.ToString();
        var createTemporaryTableCommand = dataStoreService.GetDbCommandCreationService().Create(statement, commandType: CommandType.Text);
        createTemporaryTableCommand.Connection = dataStoreService.GetDbConnection();
        createTemporaryTableCommand.Transaction = dataStoreService.GetDbTransaction();
        return createTemporaryTableCommand;
    }

    /// <summary>
    /// Errors are logged here and not rethrown, so a failed drop never replaces the exception that
    /// led to the cleanup.
    /// </summary>
    private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
    {
        try
        {
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryIdTableCommand(dataStoreService));
        }
        catch (Exception dropException)
        {
            _logger.Error(dropException, $"Dropping temporary table \"{_temporaryTableName}\" failed.");
        }
    }

    /// <summary>
    /// Like the create command, this one is bound to the store's connection and transaction, so it
    /// reaches the same session-local table.
    /// </summary>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var command = new StringBuilder();
        command.Append($"DROP TABLE {this._temporaryTableName};");
        var statement = command.ToString();
        var dropTemporaryTableCommand = dataStoreService.GetDbCommandCreationService().Create(statement, commandType: CommandType.Text);
        dropTemporaryTableCommand.Connection = dataStoreService.GetDbConnection();
        dropTemporaryTableCommand.Transaction = dataStoreService.GetDbTransaction();
        return dropTemporaryTableCommand;
    }

    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> userAccountIds, IEnumerable<TestType> testTypes)
    {
        //prepare insert statement
        var insertCommand = new StringBuilder();
        insertCommand.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.UserAccountId)}], [{nameof(TemporaryIdTable.TestType)}])");

        //collect parameter
        var parameter = new List<IDbDataParameter>();

        //create parameter
        var userAccountIdIndex = 0;
        var testTypeIdIndex = 0;
        var prefix = " ";
        // The test types are enumerated once per user id, so they are materialised up front unless
        // they already arrive as an array.
        var testTypeList = testTypes as TestType[] ?? testTypes.ToArray();
        foreach (var userAccountId in userAccountIds)
        {
            //create key
            var userAccountIdKey = $"@{nameof(TemporaryIdTable.UserAccountId)}{userAccountIdIndex++}";

            //create parameter
            var userAccountIdParameter = dataStoreService.GetDbCommandParameterService().Create(userAccountIdKey, userAccountId, parameterType: DatabaseColumnType.Guid);
            parameter.Add(userAccountIdParameter);

            foreach (var testType in testTypeList)
            {
                //create key
                var testTypeKey = $"@{nameof(TemporaryIdTable.TestType)}{testTypeIdIndex++}";

                //create parameter
                var testTypeParameter = dataStoreService.GetDbCommandParameterService().Create(testTypeKey, (int)(short) testType, parameterType: DatabaseColumnType.Int16);
                parameter.Add(testTypeParameter);

                //append insert command
                insertCommand.Append($"{prefix} SELECT {userAccountIdKey}, {testTypeKey}");

                //update prefix
                prefix = " UNION ALL ";
            }
        }

        //get sql
        var sql = insertCommand.ToString();

        //create command
        var command = dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text);

        //assign parameter
        foreach (var dbParameter in parameter)
        {
            command.Parameters?.Add(dbParameter);
        }

        //assign transaction or connection
        command.Connection = dataStoreService.GetDbConnection();
        command.Transaction = dataStoreService.GetDbTransaction();

        //report
        return command;
    }

    #endregion

}
