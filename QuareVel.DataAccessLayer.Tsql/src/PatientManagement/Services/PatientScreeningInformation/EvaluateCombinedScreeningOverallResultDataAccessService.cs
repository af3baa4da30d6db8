/*
 * Evaluates a combined result for each ear of each requested patient and test sequence type pair,
 * using the AudiologyTestInformation rows and either a best-result or a last-result rule. Each
 * call creates a session-local temporary table and fills it with every distinct patient id crossed
 * with every distinct test sequence type, 50 ids per insert. It then runs one SELECT that works
 * out both ear columns for each table row through correlated subqueries, loads all rows and drops
 * the table. The sync and async paths match step for step, and the public methods only fix the
 * mode and pass one of the two option values. All commands share the data store's connection and
 * transaction and the instance's table name, so the create must come first and the drop last; on
 * failure the drop is attempted and the exception rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;
using DtoCombinedAudiologyTestResult = QuareVel.Dto.PatientManagement.DtoCombinedAudiologyTestResult;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientScreeningInformation;

using AudiologyTestManagement = QuareVel.AudiologyTestManagement;

/// <summary>
/// An instance keeps one temporary table name for its whole lifetime, so every call on the same
/// instance creates, fills and drops a table with that same name.
/// </summary>
internal class EvaluateCombinedScreeningOverallResultDataAccessService : IEvaluateCombinedScreeningOverallResultDataAccessService
{
    /// <summary>
    /// Created in the constructor from the factory; it receives a Debug timing for each step and
    /// the Error entry when an evaluation fails.
    /// </summary>
    private readonly ILogger                         _logger;
    /// <summary>
    /// Source of the started data store; each evaluation asks it for the patient-and-tests store
    /// once and passes that store to every command builder.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    // Database table structure must match following object
    private static class TemporaryIdTable
    {
        /// <summary>
        /// nameof on these two properties supplies the column names in the primary key, the INSERT
        /// column list and the parameter names, while CREATE TABLE spells the columns out
        /// literally, so a rename has to be made in both places.
        /// </summary>
        public static Guid PatientId       { get; set; }
        public static int  TestSequenceType { get; set; }
    }
        
    /// <summary>
    /// The # prefix makes this a SQL Server local temporary table, seen only by the session that
    /// created it. The Guid's dashes become underscores so the name stays a valid unquoted
    /// identifier: the prefix followed by 32 hex digits and four underscores.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPPATSCRCEV_{Guid.NewGuid().ToString().Replace("-", "_")}";

    public EvaluateCombinedScreeningOverallResultDataAccessService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The factory is checked first because the logger below cannot be created without it; a
        // null data store factory is reported only when the log factory is present.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Best-result mode: the best option sets the order of the CASE branches in
    /// GetBestTestWinsCommand, and the last option is passed as null because only the other branch
    /// reads it.
    /// </summary>
    public IEnumerable<DtoCombinedAudiologyTestResult> EvaluateBestResult(IEnumerable<Guid> patientIds,
        IEnumerable<AudiologyTestManagement.Model.Enums.TestSequenceType> testSequenceTypes, AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption)
    {
        return Evaluate(patientIds, testSequenceTypes, AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation.BestTestResultWins, bestAudiologyTestResultAggregationOption, null);
    }

    /// <summary>
    /// Async counterpart of EvaluateBestResult; the token reaches every awaited database call in
    /// EvaluateAsync, while the drop attempted after a failure runs without it.
    /// </summary>
    public async Task<IEnumerable<DtoCombinedAudiologyTestResult>> EvaluateBestResultAsync(IEnumerable<Guid> patientIds,
        IEnumerable<AudiologyTestManagement.Model.Enums.TestSequenceType> testSequenceTypes, AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption, CancellationToken cancellationToken)
    {
        var result = await EvaluateAsync(patientIds, testSequenceTypes, AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation.BestTestResultWins, bestAudiologyTestResultAggregationOption, null, cancellationToken);

        return result;
    }

    /// <summary>
    /// Last-result mode: GetLastTestWinsCommand tests the option with HasFlag, so a value that
    /// combines bits is handled bit by bit.
    /// </summary>
    public IEnumerable<DtoCombinedAudiologyTestResult> EvaluateLastResult(IEnumerable<Guid> patientIds,
        IEnumerable<AudiologyTestManagement.Model.Enums.TestSequenceType> testSequenceTypes, AudiologyTestManagement.Model.Enums.LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption)
    {
        return Evaluate(patientIds, testSequenceTypes, AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation.LastTestResultWins, null, lastAudiologyTestResultAggregationOption);
    }

    public async Task<IEnumerable<DtoCombinedAudiologyTestResult>> EvaluateLastResultAsync(IEnumerable<Guid> patientIds,
        IEnumerable<AudiologyTestManagement.Model.Enums.TestSequenceType> testSequenceTypes, AudiologyTestManagement.Model.Enums.LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption, CancellationToken cancellationToken)
    {
        var result = await EvaluateAsync(patientIds, testSequenceTypes, AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation.LastTestResultWins, null, lastAudiologyTestResultAggregationOption, cancellationToken);

        return result;
    }

    /// <summary>
    /// Runs create, fill, select and drop synchronously on one data store. It throws
    /// ArgumentNullException for a null list and ArgumentOutOfRangeException when either list is
    /// empty after duplicates are removed. The returned list is fully loaded before the table is
    /// dropped.
    /// </summary>
    private IEnumerable<DtoCombinedAudiologyTestResult> Evaluate(IEnumerable<Guid> patientIds, IEnumerable<AudiologyTestManagement.Model.Enums.TestSequenceType> testSequenceTypes,
        AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation overallScreeningTestResultAggregation, AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption? bestAudiologyTestResultAggregationOption, AudiologyTestManagement.Model.Enums.LastAudiologyTestResultAggregationOption? lastAudiologyTestResultAggregationOption)
    {
        if (patientIds == null)
        {
            throw new ArgumentNullException(nameof(patientIds));
        }

        if (testSequenceTypes == null)
        {
            throw new ArgumentNullException(nameof(testSequenceTypes));
        }

        // Removing duplicates keeps each pair unique for the primary key. For example, ids [A, A,
        // B] with types [T, T] insert only (A, T) and (B, T), and the insert log reports 2 IDs.
        var patientIdList = patientIds.Distinct().ToArray();
        var testTypeList = testSequenceTypes.Distinct().ToArray();

        if (!patientIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(patientIds));
        }

        if (!testTypeList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(testSequenceTypes));
        }

        // The store is fetched only after the argument checks pass, so invalid input throws before
        // any table is created.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<DtoCombinedAudiologyTestResult> dtoPatientScreeningOverallResults;

        try
        {
            var stopwatch = new Stopwatch();

            // Begin create the table
            stopwatch.Start();
            stopwatch.Start();
            // The table must exist before any insert and before the evaluation SELECT, because
            // both of them name it.
            var commandCreateTable = GetCreateTemporaryIdTableCommand(databaseStoreService);

            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(commandCreateTable);
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            // Begin insert the patient ids into the table
            stopwatch.Start();
            // Ids go in 50 at a time. With T distinct types, each full chunk inserts 50 × T rows
            // and binds 50 + 50 × T parameters. For 120 ids and 3 types the chunks hold 50, 50 and
            // 20 ids, which gives 150, 150 and 60 rows; a fourth pass then finds no ids and ends
            // the loop.
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            while (isDataAvailable)
            {
                var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();

                // An empty chunk means every id has been inserted; clearing the flag and
                // continuing leaves the loop at the next test.
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var commandPopulateTempTable = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds, testTypeList);

                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(commandPopulateTempTable);
                // Advancing by the chunk's actual count keeps Skip exact after the shorter last
                // chunk.
                processedIds += chunkPatientIds.Count;
            }

            stopwatch.Stop();
            _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            // Begin create the evaluation command
            stopwatch.Start();
            IDbCommand commandEvaluate;

            // Any aggregation value other than BestTestResultWins takes the last-result branch.
            if (overallScreeningTestResultAggregation == AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation.BestTestResultWins)
            {
                // GetValueOrDefault turns a null option into the enum's zero value. In
                // GetBestTestWinsCommand, a value that matches none of the three named options
                // leaves only the first WHEN in each CASE.
                commandEvaluate = GetBestTestWinsCommand(databaseStoreService, bestAudiologyTestResultAggregationOption.GetValueOrDefault());
            }
            else
            {
                commandEvaluate = GetLastTestWinsCommand(databaseStoreService, lastAudiologyTestResultAggregationOption.GetValueOrDefault());
            }

            var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<DtoCombinedAudiologyTestResult>();

            // ToList reads every row now, before the DROP below removes the table the SELECT reads
            // from.
            dtoPatientScreeningOverallResults = entitiesProviderService.Get(commandEvaluate).ToList();

            stopwatch.Stop();
            _logger.Debug($"Loading {dtoPatientScreeningOverallResults.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            // Drop the temporary table          
            stopwatch.Restart();
            // When an exception is thrown, control goes to the catch, which also drops the table.
            var commandDropTable = GetDropTemporaryIdTableCommand(databaseStoreService);

            // Reached only on the success path; after it the table name is free for the next call
            // on this instance.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(commandDropTable);
            stopwatch.Stop();
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception e)
        {
            // throw below rethrows the original exception with its stack trace. The drop attempt
            // in between cannot replace that exception, because TryDropTemporaryIdTable catches
            // its own errors.
            _logger.Error(e, "Failure while evaluating patient screening information.");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return dtoPatientScreeningOverallResults;
    }

    /// <summary>
    /// Same checks, exceptions and steps as Evaluate, but with awaited database calls that take the
    /// token; a cancellation that throws inside the try passes through the same catch and drop
    /// attempt.
    /// </summary>
    private async Task<IEnumerable<DtoCombinedAudiologyTestResult>> EvaluateAsync(IEnumerable<Guid> patientIds, IEnumerable<AudiologyTestManagement.Model.Enums.TestSequenceType> testSequenceTypes,
         AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation overallScreeningTestResultAggregation, AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption? bestAudiologyTestResultAggregationOption, AudiologyTestManagement.Model.Enums.LastAudiologyTestResultAggregationOption? lastAudiologyTestResultAggregationOption, CancellationToken cancellationToken)
    {
        if (patientIds == null)
        {
            throw new ArgumentNullException(nameof(patientIds));
        }

        if (testSequenceTypes == null)
        {
            throw new ArgumentNullException(nameof(testSequenceTypes));
        }

        // Same duplicate removal and empty-list checks as in Evaluate, done before any store or
        // table is touched.
        var patientIdList = patientIds.Distinct().ToArray();
        var testTypeList = testSequenceTypes.Distinct().ToArray();

        if (!patientIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(patientIds));
        }

        if (!testTypeList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(testSequenceTypes));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<DtoCombinedAudiologyTestResult> dtoPatientScreeningOverallResults;

        try
        {
            var stopwatch = new Stopwatch();

            // Begin create the table
            stopwatch.Start();

            stopwatch.Start();
            var commandCreateTable = GetCreateTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(commandCreateTable, cancellationToken);
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            // Begin insert the patient ids into the table
            stopwatch.Start();
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            while (isDataAvailable)
            {
                // Chunking matches Evaluate: 50 ids per insert, each crossed with every distinct
                // test type.
                var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var commandPopulateTempTable = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds, testTypeList);

                // The cancellation token is passed to each chunk. A cancel between chunks leaves a
                // partly filled table, which the catch below drops.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(commandPopulateTempTable, cancellationToken);

                processedIds += chunkPatientIds.Count;
            }

            stopwatch.Stop();
            _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            // Begin create the evaluation command
            stopwatch.Start();
            IDbCommand commandEvaluate;

            if (overallScreeningTestResultAggregation == AudiologyTestManagement.Model.Enums.OverallScreeningTestResultAggregation.BestTestResultWins)
            {
                commandEvaluate = GetBestTestWinsCommand(databaseStoreService, bestAudiologyTestResultAggregationOption.GetValueOrDefault());
            }
            else
            {
                commandEvaluate = GetLastTestWinsCommand(databaseStoreService, lastAudiologyTestResultAggregationOption.GetValueOrDefault());
            }

            var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<DtoCombinedAudiologyTestResult>();

            // Awaited and copied into a list before the drop, as in Evaluate, so the rows do not
            // depend on the table afterwards.
            dtoPatientScreeningOverallResults = (await entitiesProviderService.GetAsync(commandEvaluate, cancellationToken)).ToList();

            stopwatch.Stop();
            _logger.Debug($"Loading {dtoPatientScreeningOverallResults.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            // Drop the temporary table          
            stopwatch.Restart();
            var commandDropTable = GetDropTemporaryIdTableCommand(databaseStoreService);

            // Because this drop takes the token, a cancel after loading can fail it; the catch
            // then tries the drop again without the token and the loaded rows are not returned.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(commandDropTable, cancellationToken);
            stopwatch.Stop();
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while evaluating patient screening information (async).");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return dtoPatientScreeningOverallResults;
    }

    /// <summary>
    /// Called only from the two catch blocks. It runs synchronously and logs any error at Debug
    /// instead of throwing. If the CREATE itself failed, this DROP fails as well because no table
    /// exists, and only that log entry remains.
    /// </summary>
    private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService databaseStoreService)
    {
        try
        {
            var commandDropTable = GetDropTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(commandDropTable);
        }
        catch (Exception dropException)
        {
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" after a failure did not succeed: {dropException.Message}");
        }
    }

    /// <summary>
    /// Gets the evaluation command for the best test win mode
    /// </summary>
    /// <param name="databaseStoreService">The data store that provides the connection to the database</param>
    /// <param name="bestAudiologyTestResultAggregationOption">The value that sets the best aggregation method.</param>
    /// <returns>An <see cref="IDbCommand"/> instance</returns>
    private IDbCommand GetBestTestWinsCommand(IProvideDatabaseDataStoreService databaseStoreService, AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption)
    {
        // Builds one CASE per ear. Its WHEN branches are tried in order, and the first true one
        // gives the result. Each branch counts the AudiologyTestInformation rows for the row's
        // patient and sequence type that carry given codes. A CASE with no true branch and no ELSE
        // yields NULL for that ear.
        var sb = new StringBuilder();

        // DISTINCT adds nothing beyond the primary key on the temporary table; each table row
        // gives exactly one output row.
        sb.Append("SELECT DISTINCT TMPIDS.PatientId as PatientId, TMPIDS.TestSequenceType as TestSequenceType");
        sb.Append(" , CASE ");
        // Codes 2 or 32 map to 2 and come first under every option, so one such row outranks any
        // other code for the pair.
        sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati2  where ati2.SequenceGroupType  IS NOT NULL AND TMPIDS.PatientId = ati2.PatientId  and TMPIDS.TestSequenceType = ati2.SequenceGroupType  and (RightEarTestSequenceResult = 2       OR RightEarTestSequenceResult = 32))      >= 1 then 2");

        // PassIncompleteRefer tries codes 8, 128 or 16 (all mapped to 8) before 4 or 64 (mapped to
        // 4). Example: rows coded 4 and 16 give 8 here, but 4 under PassReferIncomplete or
        // PassRefer.
        if (bestAudiologyTestResultAggregationOption == AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption.PassIncompleteRefer)
        {
            sb.Append("    WHEN (select count(*) from AudiologyTestInformation ati3  where ati3.SequenceGroupType  IS NOT NULL AND TMPIDS.PatientId = ati3.PatientId  and TMPIDS.TestSequenceType = ati3.SequenceGroupType  and (RightEarTestSequenceResult = 8 OR RightEarTestSequenceResult = 128)) >= 1 then 8");
            sb.Append("    WHEN (select count(*) from AudiologyTestInformation ati3a where ati3a.SequenceGroupType IS NOT NULL AND TMPIDS.PatientId = ati3a.PatientId and TMPIDS.TestSequenceType = ati3a.SequenceGroupType and (RightEarTestSequenceResult = 16                                                                                 )) >= 1 then 8");
            sb.Append("    WHEN (select count(*) from AudiologyTestInformation ati4  where ati4.SequenceGroupType  IS NOT NULL  AND TMPIDS.PatientId = ati4.PatientId  and TMPIDS.TestSequenceType = ati4.SequenceGroupType  and (RightEarTestSequenceResult = 4      OR RightEarTestSequenceResult = 64))    >= 1 then 4");
        }
        else if (bestAudiologyTestResultAggregationOption == AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption.PassReferIncomplete)
        {
            // PassReferIncomplete checks 4 or 64 before the group of 8, 128 and 16, the reverse of
            // the order above.
            sb.Append("    WHEN (select count(*) from AudiologyTestInformation ati4  where ati4.SequenceGroupType  IS NOT NULL AND TMPIDS.PatientId = ati4.PatientId  and TMPIDS.TestSequenceType = ati4.SequenceGroupType  and (RightEarTestSequenceResult = 4      OR RightEarTestSequenceResult = 64))    >= 1 then 4");
            sb.Append("    WHEN (select count(*) from AudiologyTestInformation ati3  where ati3.SequenceGroupType  IS NOT NULL AND TMPIDS.PatientId = ati3.PatientId  and TMPIDS.TestSequenceType = ati3.SequenceGroupType  and (RightEarTestSequenceResult = 8 OR RightEarTestSequenceResult = 128)) >= 1 then 8");
            sb.Append("    WHEN (select count(*) from AudiologyTestInformation ati3a where ati3a.SequenceGroupType IS NOT NULL AND TMPIDS.PatientId = ati3a.PatientId and TMPIDS.TestSequenceType = ati3a.SequenceGroupType and (RightEarTestSequenceResult = 16                                                                                 )) >= 1 then 8");
        }
        else if (bestAudiologyTestResultAggregationOption == AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption.PassRefer)
        {
            // PassRefer has no branch for 8, 128 or 16, so a pair whose rows carry only those
            // codes gets NULL for this ear.
            sb.Append("    WHEN (select count(*) from AudiologyTestInformation ati4 where ati4.SequenceGroupType IS NOT NULL AND TMPIDS.PatientId = ati4.PatientId and TMPIDS.TestSequenceType = ati4.SequenceGroupType    and (RightEarTestSequenceResult = 4      OR RightEarTestSequenceResult = 64))    >= 1 then 4");
        }

        sb.Append("   END AS RightEarCombinedTestResult");

        sb.Append(" , CASE ");
        // The left ear CASE repeats the right ear branches against LeftEarTestSequenceResult, in
        // the same order for each option.
        sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati5 where ati5.SequenceGroupType IS NOT NULL AND TMPIDS.PatientId = ati5.PatientId and TMPIDS.TestSequenceType = ati5.SequenceGroupType        and (LeftEarTestSequenceResult = 2       OR LeftEarTestSequenceResult = 32))      >= 1 then 2");

        if (bestAudiologyTestResultAggregationOption == AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption.PassIncompleteRefer)
        {
            sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati6  where ati6.SequenceGroupType  IS NOT NULL AND TMPIDS.PatientId = ati6.PatientId and TMPIDS.TestSequenceType = ati6.SequenceGroupType   and (LeftEarTestSequenceResult = 8 OR LeftEarTestSequenceResult = 128)) >= 1 then 8");
            sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati6a where ati6a.SequenceGroupType IS NOT NULL AND TMPIDS.PatientId = ati6a.PatientId and TMPIDS.TestSequenceType = ati6a.SequenceGroupType and (LeftEarTestSequenceResult = 16                                                                                )) >= 1 then 8");
            sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati7  where ati7.SequenceGroupType  IS NOT NULL AND TMPIDS.PatientId = ati7.PatientId and TMPIDS.TestSequenceType = ati7.SequenceGroupType   and (LeftEarTestSequenceResult = 4      OR LeftEarTestSequenceResult = 64))    >= 1 then 4");
        }
        else if (bestAudiologyTestResultAggregationOption == AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption.PassReferIncomplete)
        {
            sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati7  where ati7.SequenceGroupType IS NOT NULL  AND  TMPIDS.PatientId = ati7.PatientId and TMPIDS.TestSequenceType = ati7.SequenceGroupType   and (LeftEarTestSequenceResult = 4      OR LeftEarTestSequenceResult = 64))    >= 1 then 4");
            sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati6  where ati6.SequenceGroupType IS NOT NULL  AND TMPIDS.PatientId = ati6.PatientId and TMPIDS.TestSequenceType = ati6.SequenceGroupType   and (LeftEarTestSequenceResult = 8 OR LeftEarTestSequenceResult = 128)) >= 1 then 8");
            sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati6a where ati6a.SequenceGroupType IS NOT NULL AND TMPIDS.PatientId = ati6a.PatientId and TMPIDS.TestSequenceType = ati6a.SequenceGroupType and (LeftEarTestSequenceResult = 16                                                                                )) >= 1 then 8");
        }
        else if (bestAudiologyTestResultAggregationOption == AudiologyTestManagement.Model.Enums.BestAudiologyTestResultAggregationOption.PassRefer)
        {
            sb.Append("        WHEN (select count(*) from AudiologyTestInformation ati7 where ati7.SequenceGroupType IS NOT NULL AND TMPIDS.PatientId = ati7.PatientId and TMPIDS.TestSequenceType = ati7.SequenceGroupType    and (LeftEarTestSequenceResult = 4      OR LeftEarTestSequenceResult = 64))    >= 1 then 4");
        }

        sb.Append("   END AS LeftEarCombinedTestResult");
        // Subqueries are correlated on TMPIDS, so a pair with no test rows still appears, with
        // both ear results NULL.
        sb.Append($" FROM {_temporaryTableName} TMPIDS");

        var command = sb.ToString();
        var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(command, CommandType.Text, null, null);

        // Binding the store's connection and transaction lets the command see the # table, which
        // exists only in the session that created it.
        dbCommand.Connection = databaseStoreService.GetDbConnection();
        dbCommand.Transaction = databaseStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Gets the evaluation command for the last test win mode.
    /// </summary>
    /// <param name="databaseStoreService">The data store that provides the connection to the database</param>
    /// <param name="lastAudiologyTestResultAggregationOptions">The value that sets the last aggregation method.</param>
    /// <returns>An <see cref="IDbCommand"/> instance</returns>
    private IDbCommand GetLastTestWinsCommand(IProvideDatabaseDataStoreService databaseStoreService, AudiologyTestManagement.Model.Enums.LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOptions)
    {
        // Each ear is a scalar subquery that takes the newest row by TestDate for the pair,
        // filtered by TestObject; no matching row gives NULL.
        var sb = new StringBuilder();

        sb.Append("SELECT DISTINCT TMPIDS.PatientId as PatientId, TMPIDS.TestSequenceType as TestSequenceType");

        // Right ear
        sb.Append(", (");
        sb.Append(" SELECT TOP 1 ati1.RightEarTestSequenceResult");
        sb.Append(" FROM AudiologyTestInformation ati1");
        sb.Append(" WHERE ati1.PatientId         = TMPIDS.PatientId");
        sb.Append("   AND ati1.SequenceGroupType IS NOT NULL AND ati1.SequenceGroupType = TMPIDS.TestSequenceType");
        sb.Append("   AND ati1.TestObject        = 2");

        // HasFlag treats the option as a bit set, so this applies whenever the IgnoreIncompleteAudiologyTests
        // bit is set, even alongside other bits. Excluding codes 8, 128 and 16 lets an older row
        // with another code become the result.
        if (lastAudiologyTestResultAggregationOptions.HasFlag(AudiologyTestManagement.Model.Enums.LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests))
        {
            sb.Append(" AND ati1.RightEarTestSequenceResult <> 8 AND ati1.RightEarTestSequenceResult <> 128");
            sb.Append(" AND ati1.RightEarTestSequenceResult <> 16");
        }

        // Example: the newest row has code 8 and an older row has code 4. The result is 8 without
        // the flag and 4 with IgnoreIncompleteAudiologyTests.
        sb.Append("  ORDER BY ati1.TestDate DESC) AS RightEarCombinedTestResult");

        // Left ear
        sb.Append(", (");
        sb.Append(" SELECT TOP 1 ati2.LeftEarTestSequenceResult");
        sb.Append(" FROM AudiologyTestInformation ati2");
        sb.Append(" WHERE ati2.PatientId         = TMPIDS.PatientId");
        sb.Append("   AND ati2.SequenceGroupType IS NOT NULL AND ati2.SequenceGroupType = TMPIDS.TestSequenceType");
        sb.Append("   AND ati2.TestObject        = 1");

        if (lastAudiologyTestResultAggregationOptions.HasFlag(AudiologyTestManagement.Model.Enums.LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests))
        {
            sb.Append(" AND ati2.LeftEarTestSequenceResult <> 8 AND ati2.LeftEarTestSequenceResult <> 128");
            sb.Append(" AND ati2.LeftEarTestSequenceResult <> 16");
        }

        // The left ear subquery uses the same newest-row rule and flag handling as the right ear
        // one.
        sb.Append(" ORDER BY ati2.TestDate DESC) AS LeftEarCombinedTestResult");

        sb.Append($" FROM {_temporaryTableName} TMPIDS");

        var command = sb.ToString();
        var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(command, CommandType.Text, null, null);

        dbCommand.Connection = databaseStoreService.GetDbConnection();
        dbCommand.Transaction = databaseStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Gets a database command that creates the temporary ID storage table
    /// </summary>
    /// <param name="dataStoreService">The data store that provides the connection to the database</param>
    /// <returns>An <see cref="IDbCommand"/> instance that represents this commands.</returns>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sb = new StringBuilder();

        // Both columns are NOT NULL, which the primary key added next requires.
        sb.Append($"CREATE TABLE {_temporaryTableName} (");
        sb.Append(" [PatientId]         uniqueIdentifier NOT NULL");
        sb.Append(",[TestSequenceType]  int              NOT NULL);");
        // The primary key covers the pair of PatientId and TestSequenceType. Patient ids and test
        // sequence types are made distinct before the insert, so no pair is inserted twice.
        sb.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)}, {nameof(TemporaryIdTable.TestSequenceType)}  ASC)");

        // CREATE and ALTER go out as one command text, so the key exists before any insert runs.
        // The new Guid gives every create a different constraint name.
        var command = sb.ToString();
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(command, CommandType.Text, null, null);

        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Gets a database command that drops the temporary ID table was used to store the IDs of patients.
    /// </summary>
    /// <param name="dataStoreService">The data store that provides the connection to the database</param>
    /// <returns>An <see cref="IDbCommand"/> instance that represents this commands.</returns>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sb = new StringBuilder();

        // Drops the table by the instance's name. This fails when no such table exists, a case
        // TryDropTemporaryIdTable logs without throwing.
        sb.Append($"DROP TABLE {_temporaryTableName};");

        var command = sb.ToString();
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(command, CommandType.Text, null, null);

        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Gets a database command that inserts the IDs of patients into to the temporary ID storage table
    /// </summary>
    /// <param name="dataStoreService">The data store that provides the connection to the database</param>
    /// <param name="patientIds">The IDs to insert.</param>
    /// <param name="testSequenceTypes">The test sequence types that should be used to create the IDs.</param>
    /// <returns>An <see cref="IDbCommand"/> instance that represents this commands.</returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> patientIds, IEnumerable<AudiologyTestManagement.Model.Enums.TestSequenceType> testSequenceTypes)
    {
        var sb = new StringBuilder();

        // Builds one INSERT ... SELECT ... UNION ALL SELECT statement for the chunk, with one
        // SELECT per (patient, type) pair and every value bound as a parameter.
        sb.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}], [{nameof(TemporaryIdTable.TestSequenceType)}])");
        var parameters = new List<IDbDataParameter>();
        // The two indexes count separately across the whole chunk, which keeps every parameter
        // name unique. For example, 2 ids × 2 types give @PatientId0 and @PatientId1 plus
        // @TestSequenceType0 to @TestSequenceType3.
        var patientIdIndex = 0;
        var testSequenceTypeIndex = 0;
        // Starts as a space so the first SELECT gets no UNION ALL; it becomes UNION ALL after the
        // first pair, so every later SELECT is joined with one.
        var unionAll = " ";
        // Copied once into an array because it is walked once for each patient id.
        var testList = testSequenceTypes.ToArray();

        foreach (var patientId in patientIds)
        {
            // One parameter per patient, reused by every SELECT for that patient's types.
            var patientIdParameterName = $"@{nameof(TemporaryIdTable.PatientId)}{patientIdIndex++}";
            var patientIdParameter = dataStoreService.GetDbCommandParameterService().Create(patientIdParameterName, patientId, false,
                PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
            parameters.Add(patientIdParameter);

            foreach (var testType in testList)
            {
                // A new type parameter per pair, even when the same type repeats for the next
                // patient.
                var testSequenceTypeParameterName = $"@{nameof(TemporaryIdTable.TestSequenceType)}{testSequenceTypeIndex++}";
                // The enum is bound as its int value to match the int column.
                var testSequenceTypeParameter = dataStoreService.GetDbCommandParameterService().Create(testSequenceTypeParameterName, (int)testType, false,
                    PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.Int32, null, ParameterDirection.Input);
                parameters.Add(testSequenceTypeParameter);
                // For two ids and two types this yields SELECT @PatientId0, @TestSequenceType0
                // UNION ALL SELECT @PatientId0, @TestSequenceType1 UNION ALL SELECT @PatientId1,
                // @TestSequenceType2 UNION ALL SELECT @PatientId1, @TestSequenceType3.
                sb.Append($"{unionAll} SELECT {patientIdParameterName}, {testSequenceTypeParameterName}");

                unionAll = " UNION ALL ";
            }
        }

        var command = sb.ToString();
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(command, CommandType.Text, null, null);

        // Parameters are attached only once the command exists, which is after both loops have
        // completed the text.
        foreach (var parameter in parameters)
        {
            dbCommand.Parameters?.Add(parameter);
        }

        // Same connection and transaction as the CREATE, so the INSERT reaches the session's #
        // table.
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }
}
