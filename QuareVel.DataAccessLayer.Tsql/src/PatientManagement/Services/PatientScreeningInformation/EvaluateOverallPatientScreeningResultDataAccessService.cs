/*
 * Computes one overall right-ear and one overall left-ear screening result for each requested
 * patient and test type, reading only rows of AudiologyTestInformation whose SequenceGroupId and
 * SequenceGroupType are both NULL. Each public method hands a fixed aggregation mode to Evaluate
 * or EvaluateAsync. Both run the same steps on one data store: create a temporary id table, fill
 * it with every patient and test type pair in chunks of 50 patients, run the best-result or
 * last-result query against it, then drop it. Every generated command is bound to the store's
 * connection and transaction, and a T-SQL # table is visible only in the session that created it.
 * On any failure a drop is attempted, the error is logged and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;

using QuareVel.DataStore.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Holds no per-call state except the temporary table name, which is fixed when the instance is
    /// built. Every call on the same instance therefore creates, fills and drops a table with the
    /// same name.
    /// </summary>
    internal class EvaluateOverallPatientScreeningResultDataAccessService : IEvaluateScreeningOverallResultDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Built once in the field initializer. The leading # makes it a session-local temporary
        /// table in T-SQL, and the GUID's hyphens become underscores so the whole name stays a
        /// plain identifier that needs no brackets. It is spliced directly into every generated
        /// statement.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPATSCREV_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Both dependencies are required. The logger is created once from the factory under
        /// Constants.LoggerName and is used for timing and error messages.
        /// </summary>
        public EvaluateOverallPatientScreeningResultDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Passes only the best-result option and leaves the last-result option null, so Evaluate
        /// builds the CASE-based query in GetBestTestWinsCommand.
        /// </summary>
        public IEnumerable<DtoOverallAudiologyTestTypeResult> EvaluateBestResult(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes,
            BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption)
        {
            return this.Evaluate(patientIds, testTypes, OverallScreeningTestResultAggregation.BestTestResultWins, bestAudiologyTestResultAggregationOption, null);
        }

        /// <summary>
        /// Asynchronous counterpart of EvaluateBestResult. The token reaches every database call in
        /// EvaluateAsync, but the cleanup drop after a failure still runs synchronously.
        /// </summary>
        public async Task<IEnumerable<DtoOverallAudiologyTestTypeResult>> EvaluateBestResultAsync(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption, CancellationToken cancellationToken)
        {
            return await this.EvaluateAsync(patientIds, testTypes, OverallScreeningTestResultAggregation.BestTestResultWins, bestAudiologyTestResultAggregationOption, null, cancellationToken);
        }

        /// <summary>
        /// Passes only the last-result option and leaves the best-result option null, so Evaluate
        /// builds the newest-row query in GetLastTestWinsCommand.
        /// </summary>
        public IEnumerable<DtoOverallAudiologyTestTypeResult> EvaluateLastResult(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes,
            LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption)
        {
            return this.Evaluate(patientIds, testTypes, OverallScreeningTestResultAggregation.LastTestResultWins, null, lastAudiologyTestResultAggregationOption);
        }

        /// <summary>
        /// Asynchronous counterpart of EvaluateLastResult, forwarding the token to EvaluateAsync.
        /// </summary>
        public async Task<IEnumerable<DtoOverallAudiologyTestTypeResult>> EvaluateLastResultAsync(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOption, CancellationToken cancellationToken)
        {
            return await this.EvaluateAsync(patientIds, testTypes, OverallScreeningTestResultAggregation.LastTestResultWins, null, lastAudiologyTestResultAggregationOption, cancellationToken);
        }

        /// <summary>
        /// Shared synchronous pipeline. The order is fixed: the table must exist before the
        /// inserts, the inserts must finish before the query reads the table, and the drop comes
        /// last. The result list is fully built before the drop. It returns one row per distinct
        /// patient and test type pair, and either ear value can be NULL.
        /// </summary>
        private IEnumerable<DtoOverallAudiologyTestTypeResult> Evaluate(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, OverallScreeningTestResultAggregation overallScreeningTestResultAggregation,
            BestAudiologyTestResultAggregationOption? bestAudiologyTestResultAggregationOption, LastAudiologyTestResultAggregationOption? lastAudiologyTestResultAggregationOption)
        {
            if (patientIds == null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            if (testTypes == null)
            {
                throw new ArgumentNullException(nameof(testTypes));
            }

            // Duplicates are removed before anything is inserted. For example, patients {A, A, B}
            // with test types {T, T} become 2 × 1 = 2 rows, which keeps the composite primary key
            // from rejecting a repeated pair.
            var patientIdList = patientIds.Distinct().ToArray();
            var testTypeList = testTypes.Distinct().ToArray();

            // The check runs after Distinct, so only a truly empty input is rejected. The
            // exception is ArgumentOutOfRangeException rather than ArgumentNullException.
            if (!patientIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }

            if (!testTypeList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(testTypes));
            }

            // Obtained outside the try block. If getting the store fails, no table exists and no
            // cleanup drop is attempted.
            IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<DtoOverallAudiologyTestTypeResult> dtoPatientScreeningOverallResults;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetCreateTemporaryIdTableCommand(databaseStoreService));
                stopwatch.Stop();
                this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();

                // Insert ids into the temporary id table
                stopwatch.Start();
                // Chunks are counted in patients, not in rows. Each chunk produces chunk × test
                // types rows and chunk × (1 + test types) parameters. For example, 50 patients
                // with 3 test types give 150 rows and 200 parameters in one command.
                var chunkSize = 50;
                bool isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    // Moves forward by the size of the last chunk. For 120 patients the chunks
                    // hold 50, 50 and 20 ids. The fourth pass finds nothing and ends the loop.
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertIdsCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds, testTypeList);
                        // The patient id and test type pair is the table's primary key, so the
                        // inputs are made distinct above.
                        databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsCommand);

                        // Adds the chunk's actual count, so a short final chunk still moves the
                        // offset to the end of the array.
                        processedIds += chunkPatientIds.Count;
                    }
                }

                stopwatch.Stop();
                this._logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();

                //Retrieve data
                stopwatch.Start();
                IDbCommand command;
                // Any mode other than BestTestResultWins takes the last-result branch.
                // GetValueOrDefault means a missing option falls back to the enum's default value
                // instead of throwing.
                if (overallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins)
                {
                    command = this.GetBestTestWinsCommand(databaseStoreService, bestAudiologyTestResultAggregationOption.GetValueOrDefault());
                }
                else
                {
                    command = this.GetLastTestWinsCommand(databaseStoreService, lastAudiologyTestResultAggregationOption.GetValueOrDefault());
                }

                var entityService = databaseStoreService.GetEntitiesProviderService<DtoOverallAudiologyTestTypeResult>();
                // ToList reads every row while the temporary table still exists. The drop below
                // therefore cannot affect a result that is enumerated later.
                dtoPatientScreeningOverallResults = entityService.Get(command).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Loading {dtoPatientScreeningOverallResults.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
                // Restart zeroes the elapsed time, so the next log line measures only the drop.
                stopwatch.Restart();

                //Drop the temporary table
                var dropCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
                // Runs only on the success path. A failure anywhere above reaches the catch block
                // instead.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);
                stopwatch.Stop();
                this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                // The error is logged before cleanup. `throw;` then rethrows the original
                // exception with its stack trace intact.
                this._logger.Error(exception, "Failure while evaluating patient screening information.");
                // Runs even when the create itself failed. In that case the drop also fails, and
                // that second error is only logged, not raised.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return dtoPatientScreeningOverallResults;
        }
        /// <summary>
        /// Mirrors Evaluate step for step: the same validation, 50-patient chunking, query choice
        /// and drop order. It awaits the store's async execution methods and passes the token to
        /// each of them.
        /// </summary>
        private async Task<IEnumerable<DtoOverallAudiologyTestTypeResult>> EvaluateAsync(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, OverallScreeningTestResultAggregation overallScreeningTestResultAggregation,
            BestAudiologyTestResultAggregationOption? bestAudiologyTestResultAggregationOption, LastAudiologyTestResultAggregationOption? lastAudiologyTestResultAggregationOption, CancellationToken cancellationToken)
        {
            if (patientIds == null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            if (testTypes == null)
            {
                throw new ArgumentNullException(nameof(testTypes));
            }

            var patientIdList = patientIds.Distinct().ToArray();
            var testTypeList = testTypes.Distinct().ToArray();

            if (!patientIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }

            if (!testTypeList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(testTypes));
            }

            IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<DtoOverallAudiologyTestTypeResult> dtoPatientScreeningOverallResults;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Create the temporary id table
                stopwatch.Start();
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(this.GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                stopwatch.Stop();
                this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();

                // Insert ids into the temporary id table
                stopwatch.Start();
                var chunkSize = 50;
                bool isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertIdsCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds, testTypeList);
                        // The result of the scalar call is ignored. Only the rows the INSERT
                        // writes are needed.
                        await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsCommand, cancellationToken);

                        processedIds += chunkPatientIds.Count;
                    }
                }

                stopwatch.Stop();
                this._logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();

                //Retrieve data
                stopwatch.Start();
                IDbCommand command;
                if (overallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins)
                {
                    command = this.GetBestTestWinsCommand(databaseStoreService, bestAudiologyTestResultAggregationOption.GetValueOrDefault());
                }
                else
                {
                    command = this.GetLastTestWinsCommand(databaseStoreService, lastAudiologyTestResultAggregationOption.GetValueOrDefault());
                }

                var entityService = databaseStoreService.GetEntitiesProviderService<DtoOverallAudiologyTestTypeResult>();
                // The awaited rows are copied into a list before the drop, as in the synchronous
                // path.
                dtoPatientScreeningOverallResults = (await entityService.GetAsync(command, cancellationToken)).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Loading {dtoPatientScreeningOverallResults.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Restart();

                //Drop the temporary table
                var dropCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);
                stopwatch.Stop();
                this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                this._logger.Error(exception, "Failure while evaluating patient screening information (async).");
                // Cleanup is synchronous and takes no token, so it still runs after a cancellation
                // has been signalled.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return dtoPatientScreeningOverallResults;
        }

        /// <summary>
        /// Builds one CASE per ear. Each WHEN counts the ear's standalone rows for the pair, and
        /// the first WHEN with a count of at least 1 decides the value. The option only changes
        /// which WHEN branches follow the leading Pass branch, and in what order.
        /// </summary>
        private IDbCommand GetBestTestWinsCommand(IProvideDatabaseDataStoreService databaseStoreService, BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption)
        {
            var queryBuilder = new StringBuilder();

            // The primary key already makes each pair unique in the table, so the result has
            // exactly one row per inserted pair.
            queryBuilder.Append("SELECT DISTINCT TMPIDS.PatientId as PatientId, TMPIDS.TestType as TestType");

            queryBuilder.Append(" , CASE ");
            // This branch always comes first, so a single Pass or Untestable result for the ear
            // outranks everything else, and both are reported as Pass.
            queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati2  where TMPIDS.PatientId = ati2.PatientId  and TMPIDS.TestType = ati2.TestType  and ati2.SequenceGroupId IS NULL  and ati2.SequenceGroupType  IS NULL  and (RightEarTestResult = {(int)AudiologyTestResult.Pass}       OR RightEarTestResult = {(int)AudiologyTestResult.Untestable}))      >= 1 then {(int)AudiologyTestResult.Pass}");
            // Options are matched by equality. An option value other than the three handled here
            // adds nothing after the Pass branch, so any ear without a Pass or Untestable row
            // yields NULL.
            if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassReferIncomplete)
            {
                // Under PassReferIncomplete, any Failed or TechImpairment result, and then any Refer
                // result, is reported as Failed ahead of NotTested or NotCompleted.
                queryBuilder.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3  where TMPIDS.PatientId = ati3.PatientId  and TMPIDS.TestType = ati3.TestType  and ati3.SequenceGroupId  IS NULL and ati3.SequenceGroupType  IS NULL  and (RightEarTestResult = {(int)AudiologyTestResult.Failed} OR RightEarTestResult = {(int)AudiologyTestResult.TechImpairment})) >= 1 then {(int)AudiologyTestResult.Failed}");
                // Refer is tested in its own WHEN but maps to the same Failed value as Failed and
                // TechImpairment. Its position relative to those two does not change the output.
                queryBuilder.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3a where TMPIDS.PatientId = ati3a.PatientId and TMPIDS.TestType = ati3a.TestType and ati3a.SequenceGroupId IS NULL and ati3a.SequenceGroupType IS NULL  and (RightEarTestResult = {(int)AudiologyTestResult.Refer}                                                                                 )) >= 1 then {(int)AudiologyTestResult.Failed}");
                queryBuilder.Append($"    WHEN (select count(*) from AudiologyTestInformation ati4  where TMPIDS.PatientId = ati4.PatientId  and TMPIDS.TestType = ati4.TestType  and ati4.SequenceGroupId  IS NULL and ati4.SequenceGroupType  IS NULL  and (RightEarTestResult = {(int)AudiologyTestResult.NotTested}      OR RightEarTestResult = {(int)AudiologyTestResult.NotCompleted}))    >= 1 then {(int)AudiologyTestResult.NotTested}");
            }
            else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassIncompleteRefer)
            {
                // Under PassIncompleteRefer, a NotTested or NotCompleted result is
                // reported as NotTested ahead of any failure. Failed, TechImpairment and Refer are
                // then reported as Failed.
                queryBuilder.Append($"    WHEN (select count(*) from AudiologyTestInformation ati4  where TMPIDS.PatientId = ati4.PatientId  and TMPIDS.TestType = ati4.TestType  and ati4.SequenceGroupId   IS NULL and ati4.SequenceGroupType  IS NULL and (RightEarTestResult = {(int)AudiologyTestResult.NotTested}      OR RightEarTestResult = {(int)AudiologyTestResult.NotCompleted}))    >= 1 then {(int)AudiologyTestResult.NotTested}");
                queryBuilder.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3  where TMPIDS.PatientId = ati3.PatientId  and TMPIDS.TestType = ati3.TestType  and ati3.SequenceGroupId   IS NULL and ati3.SequenceGroupType  IS NULL and (RightEarTestResult = {(int)AudiologyTestResult.Failed} OR RightEarTestResult = {(int)AudiologyTestResult.TechImpairment})) >= 1 then {(int)AudiologyTestResult.Failed}");
                queryBuilder.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3a where TMPIDS.PatientId = ati3a.PatientId and TMPIDS.TestType = ati3a.TestType and ati3a.SequenceGroupId  IS NULL and ati3a.SequenceGroupType IS NULL and (RightEarTestResult = {(int)AudiologyTestResult.Refer}                                                                                 )) >= 1 then {(int)AudiologyTestResult.Failed}");
            }
            else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassRefer)
            {
                // With PassRefer there is no failure branch. An ear with only Failed, TechImpairment
                // or Refer results matches no WHEN, and because the CASE has no ELSE it yields
                // NULL.
                queryBuilder.Append($"    WHEN (select count(*) from AudiologyTestInformation ati4 where TMPIDS.PatientId = ati4.PatientId and TMPIDS.TestType = ati4.TestType    and ati4.SequenceGroupId   IS NULL and ati4.SequenceGroupType  IS NULL and (RightEarTestResult = {(int)AudiologyTestResult.NotTested}      OR RightEarTestResult = {(int)AudiologyTestResult.NotCompleted}))    >= 1 then {(int)AudiologyTestResult.NotTested}");
            }
            // With no ELSE, an ear with no standalone rows at all gets NULL, because every count
            // is 0. Example: under PassReferIncomplete, Refer and NotTested rows give Failed.
            // Under PassIncompleteRefer or PassRefer, the same rows give NotTested.
            queryBuilder.Append("   END AS RightEarTestResult");

            queryBuilder.Append(" , CASE ");
            // The left-ear CASE repeats the right-ear branches, in the same order for each option,
            // against LeftEarTestResult.
            queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati5 where TMPIDS.PatientId = ati5.PatientId and TMPIDS.TestType = ati5.TestType        and ati5.SequenceGroupId IS NULL  and ati5.SequenceGroupType  IS NULL and (LeftEarTestResult = {(int)AudiologyTestResult.Pass}       OR LeftEarTestResult = {(int)AudiologyTestResult.Untestable}))      >= 1 then {(int)AudiologyTestResult.Pass}");
            if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassReferIncomplete)
            {
                queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6  where TMPIDS.PatientId = ati6.PatientId and TMPIDS.TestType = ati6.TestType   and ati6.SequenceGroupId  IS NULL and ati6.SequenceGroupType  IS NULL and (LeftEarTestResult = {(int)AudiologyTestResult.Failed} OR LeftEarTestResult = {(int)AudiologyTestResult.TechImpairment})) >= 1 then {(int)AudiologyTestResult.Failed}");
                queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6a where TMPIDS.PatientId = ati6a.PatientId and TMPIDS.TestType = ati6a.TestType and ati6a.SequenceGroupId IS NULL and ati6a.SequenceGroupType IS NULL and (LeftEarTestResult = {(int)AudiologyTestResult.Refer}                                                                                )) >= 1 then {(int)AudiologyTestResult.Failed}");
                queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati7  where TMPIDS.PatientId = ati7.PatientId and TMPIDS.TestType = ati7.TestType   and ati7.SequenceGroupId  IS NULL and ati7.SequenceGroupType  IS NULL and (LeftEarTestResult = {(int)AudiologyTestResult.NotTested}      OR LeftEarTestResult = {(int)AudiologyTestResult.NotCompleted}))    >= 1 then {(int)AudiologyTestResult.NotTested}");
            }
            else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassIncompleteRefer)
            {
                queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati7  where TMPIDS.PatientId = ati7.PatientId and TMPIDS.TestType = ati7.TestType   and ati7.SequenceGroupId  IS NULL and ati7.SequenceGroupType  IS NULL and (LeftEarTestResult = {(int)AudiologyTestResult.NotTested}      OR LeftEarTestResult = {(int)AudiologyTestResult.NotCompleted}))    >= 1 then {(int)AudiologyTestResult.NotTested}");
                queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6  where TMPIDS.PatientId = ati6.PatientId and TMPIDS.TestType = ati6.TestType   and ati6.SequenceGroupId  IS NULL and ati6.SequenceGroupType  IS NULL and (LeftEarTestResult = {(int)AudiologyTestResult.Failed} OR LeftEarTestResult = {(int)AudiologyTestResult.TechImpairment})) >= 1 then {(int)AudiologyTestResult.Failed}");
                queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6a where TMPIDS.PatientId = ati6a.PatientId and TMPIDS.TestType = ati6a.TestType and ati6a.SequenceGroupId IS NULL and ati6a.SequenceGroupType IS NULL and (LeftEarTestResult = {(int)AudiologyTestResult.Refer}                                                                                )) >= 1 then {(int)AudiologyTestResult.Failed}");
            }
            else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassRefer)
            {
                queryBuilder.Append($"        WHEN (select count(*) from AudiologyTestInformation ati7 where TMPIDS.PatientId = ati7.PatientId and TMPIDS.TestType = ati7.TestType    and ati7.SequenceGroupId  IS NULL and ati7.SequenceGroupType  IS NULL  and (LeftEarTestResult = {(int)AudiologyTestResult.NotTested}      OR LeftEarTestResult = {(int)AudiologyTestResult.NotCompleted}))    >= 1 then {(int)AudiologyTestResult.NotTested}");
            }
            queryBuilder.Append("   END AS LeftEarTestResult");
            // Every subquery is correlated to this alias. The query reads only the pairs that were
            // inserted in the temporary table.
            queryBuilder.Append($" FROM {this._temporaryTableName} TMPIDS");

            var query = queryBuilder.ToString();

            // Bound to the store's connection and transaction so that it runs in the session where
            // the temporary table exists.
            IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();

            return command;
        }
        /// <summary>
        /// Takes each ear's value from the row with the newest TestDate for the pair. The option is
        /// treated as flags via HasFlag.
        /// </summary>
        private IDbCommand GetLastTestWinsCommand(IProvideDatabaseDataStoreService databaseStoreService, LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOptions)
        {
            var queryBuilder = new StringBuilder();

            queryBuilder.Append("SELECT DISTINCT TMPIDS.PatientId as PatientId, TMPIDS.TestType as TestType");

            // A scalar subquery yields NULL when no row matches. A pair with no qualifying tests
            // therefore gets NULL for that ear.
            queryBuilder.Append(", (");
            queryBuilder.Append(" SELECT TOP 1 ati1.RightEarTestResult");
            queryBuilder.Append(" FROM AudiologyTestInformation ati1");
            queryBuilder.Append(" WHERE ati1.PatientId = TMPIDS.PatientId");
            queryBuilder.Append(" AND ati1.TestType = TMPIDS.TestType");
            // The right-ear subquery also filters on a fixed TestObject value, and the left-ear
            // one on a different value. The best-result query applies no such filter.
            queryBuilder.Append(" AND ati1.TestObject = 2");
            queryBuilder.Append(" AND ati1.SequenceGroupId   IS NULL");
            queryBuilder.Append(" AND ati1.SequenceGroupType IS NULL");
            if (lastAudiologyTestResultAggregationOptions.HasFlag(LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests))
            {
                // When the flag is set, NotTested and NotCompleted rows are skipped, so the
                // newest remaining row supplies the result.
                queryBuilder.Append($" AND ati1.RightEarTestResult <> {(int)AudiologyTestResult.NotTested}");
                queryBuilder.Append($" AND ati1.RightEarTestResult <> {(int)AudiologyTestResult.NotCompleted}");
            }
            // TOP 1 with a descending TestDate picks the newest row. Example: the newest row is
            // NotCompleted and an older row is Pass. Without the flag the result is NotCompleted;
            // with it the result is Pass. Which of several rows sharing the newest TestDate wins
            // is not fixed by this ordering.
            queryBuilder.Append("  ORDER BY ati1.TestDate DESC) AS RightEarTestResult");

            queryBuilder.Append(", (");
            queryBuilder.Append(" SELECT TOP 1 ati2.LeftEarTestResult");
            queryBuilder.Append(" FROM AudiologyTestInformation ati2");
            queryBuilder.Append(" WHERE ati2.PatientId = TMPIDS.PatientId");
            queryBuilder.Append(" AND ati2.TestType = TMPIDS.TestType");
            queryBuilder.Append(" AND ati2.TestObject = 1");
            queryBuilder.Append(" AND ati2.SequenceGroupId   IS NULL");
            queryBuilder.Append(" AND ati2.SequenceGroupType IS NULL");
            // The same flag check as for the right ear is applied on its own, so both ears always
            // filter alike.
            if (lastAudiologyTestResultAggregationOptions.HasFlag(LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests))
            {
                queryBuilder.Append($" AND ati2.LeftEarTestResult <> {(int)AudiologyTestResult.NotTested}");
                queryBuilder.Append($" AND ati2.LeftEarTestResult <> {(int)AudiologyTestResult.NotCompleted}");
            }
            queryBuilder.Append(" ORDER BY ati2.TestDate DESC) AS LeftEarTestResult");
            queryBuilder.Append($" FROM {this._temporaryTableName} TMPIDS");

            var query = queryBuilder.ToString();

            IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Creates the table and its composite primary key in a single batch. The key is what
        /// rejects a repeated patient and test type pair.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append($"CREATE TABLE {this._temporaryTableName} (");
            // Column names come from nameof on TemporaryIdTable, so they match the names used by
            // the insert and query builders.
            queryBuilder.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL");
            queryBuilder.Append($",[{nameof(TemporaryIdTable.TestType)}] smallint NOT NULL);");
            // The constraint name embeds the table name and a new GUID per call, so it is unique
            // across sessions as well.
            queryBuilder.Append($" ALTER TABLE {this._temporaryTableName} ADD CONSTRAINT [PK_{this._temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)}, {nameof(TemporaryIdTable.TestType)}  ASC)");

            var query = queryBuilder.ToString();

            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }
        /// <summary>
        /// Cleanup used only from the catch blocks. It swallows and logs its own failure, so the
        /// caller's original exception is the one that propagates.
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
        /// The DROP carries no IF EXISTS guard, so it fails when the table was never created or was
        /// already dropped.
        /// </summary>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append($"DROP TABLE {this._temporaryTableName};");

            var query = queryBuilder.ToString();

            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}], [{nameof(TemporaryIdTable.TestType)}])");


            var dbParameters = new List<IDbDataParameter>();
            // Both counters start at 0 for each command, so parameter names repeat across chunks
            // but are unique within one command.
            var patientIdParameterIndex = 0;
            var testTypeParameterIndex = 0;
            // A single space before the first SELECT, then UNION ALL before every later one. The
            // query therefore never starts or ends with UNION ALL.
            var unionAll = " ";

            var testTypeList = testTypes.ToArray();
            foreach (var patientId in patientIds)
            {
                // One parameter per patient, reused by all of that patient's rows.
                var patientIdParameterName = $"@{nameof(TemporaryIdTable.PatientId)}{patientIdParameterIndex++}";
                IDbDataParameter patientIdParameter = dataStoreService.GetDbCommandParameterService().Create(patientIdParameterName, patientId, false, PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                dbParameters.Add(patientIdParameter);
                foreach (var testType in testTypeList)
                {
                    var testTypeParameterName = $"@{nameof(TemporaryIdTable.TestType)}{testTypeParameterIndex++}";
                    // The enum is narrowed to short to match the smallint column, then passed as
                    // an int value.
                    IDbDataParameter testTypeParameter = dataStoreService.GetDbCommandParameterService().Create(testTypeParameterName, (int)(short)testType, false, PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.SmallInt, null, ParameterDirection.Input);
                    dbParameters.Add(testTypeParameter);

                    queryBuilder.Append($"{unionAll} SELECT {patientIdParameterName}, {testTypeParameterName}");
                    unionAll = " UNION ALL ";
                }
            }

            var query = queryBuilder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);
            foreach (var dbParameter in dbParameters)
            {
                command.Parameters?.Add(dbParameter);
            }

            // Bound to the same connection and transaction as the CREATE so that the inserts see
            // the session's temporary table.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Supplies the temporary table's column names through nameof. Renaming a property renames
        /// the column in every generated CREATE, INSERT and key definition.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? PatientId { get; set; }

            public static int TestType { get; set; }
        }
    }
}
