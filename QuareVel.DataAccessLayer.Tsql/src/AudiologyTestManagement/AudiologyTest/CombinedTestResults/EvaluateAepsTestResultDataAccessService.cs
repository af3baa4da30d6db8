/*
 * Computes combined AEPS screening results per patient and sequence group against a SQL Server
 * database. Evaluate and EvaluateAsync copy the input pairs into a session-local temporary table
 * in chunks. They then run one SELECT whose correlated subqueries look up AudiologyTestInformation
 * rows to compute a right-ear and a left-ear result: either the best result by a configured
 * priority, or the most recent by TestDate. Configuration is loaded lazily once per instance and
 * picks the aggregation mode, the priority order and the test type stamped on every row. The table
 * name is fixed per instance, and each call creates, fills, queries and drops it on the same
 * connection, with a best-effort drop when anything fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Aeps;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using AudiologySideAndLocation = QuareVel.AudiologyTestManagement.Model.Enums.TestObject;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest.CombinedTestResults;

/// <summary>
/// Both interfaces are served by the same Evaluate pair. The only state kept between calls is the
/// lazily loaded configuration and the temporary table name, and every call reuses that name.
/// </summary>
internal class EvaluateAepsTestResultDataAccessService : IEvaluateAepsTestResultDataAccessService, IEvaluateCombinedTestTypeTestResultDataAccessService
{
    private readonly ILogger                                                                              _logger;
    private readonly IProvideDataStoreFactoryService                                                      _dataStoreFactoryService;
    private readonly ILoadConfigurationService<PatientManagementConfiguration>                            _loadPatientManagementConfigurationService;
    /// <summary>
    /// Loaded on the first access to Value and cached for the instance's lifetime, so configuration
    /// changes made after the first call are not seen by this instance.
    /// </summary>
    private readonly Lazy<PatientManagementConfiguration>                                                 _patientManagementConfiguration;
    /// <summary>
    /// The leading # makes this a SQL Server local temporary table, visible only to the session
    /// that created it. Hyphens are replaced because the statements use the name unbracketed, where
    /// a hyphen is not valid. Length: 9 prefix characters plus 36 Guid characters gives 45, well
    /// under SQL Server's 116-character limit for temporary table names.
    /// </summary>
    private readonly string                                                                               _temporaryTableName = "#TMPAEPS_" + Guid.NewGuid().ToString().Replace("-", "_");

    /// <summary>
    /// Only the factory, the configuration loader and the logger are kept. Nothing touches the
    /// database or loads configuration until Evaluate or EvaluateAsync runs.
    /// </summary>
    public EvaluateAepsTestResultDataAccessService(ILogFactoryService logFactoryService, 
                                                   IProvideDataStoreFactoryService dataStoreFactoryService, 
                                                   ILoadConfigurationService<PatientManagementConfiguration> loadPatientManagementConfigurationService)
    {
        // The log factory is checked on its own because it is not stored; it is used once, after
        // the other checks, to create the logger.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _dataStoreFactoryService                   = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPatientManagementConfigurationService = loadPatientManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadPatientManagementConfigurationService));

        _logger                                    = logFactoryService.Create(DataAccessLayerTsqlConstants.LoggerName);
        // Passing the method group defers Load until the first Value access inside an Evaluate
        // call.
        _patientManagementConfiguration            = new Lazy<PatientManagementConfiguration>(LoadPatientManagementConfiguration);
    }

    /// <summary>
    /// Order of steps: create the temporary table, fill it in chunks, run the best or last query,
    /// then drop the table. On any exception the error is logged, the table is dropped and the
    /// exception is rethrown.
    /// </summary>
    public IEnumerable<DtoCombinedAudiologyTestResult> Evaluate(IEnumerable<(Guid PatientId, IEnumerable<Guid> SequenceGroupIds)> patientWithSequenceGroupIds)
    {
        // A null input throws before anything else. An empty input returns an empty array below
        // without contacting the data store or loading configuration.
        if (patientWithSequenceGroupIds == null)
        {
            throw new ArgumentNullException(nameof(patientWithSequenceGroupIds));
        }

        // ToArray enumerates the caller's sequence exactly once. The chunk loop then skips and
        // takes over this array rather than re-running a possibly lazy source for every chunk.
        var patientWithSequenceGroupIdsList = patientWithSequenceGroupIds.ToArray();
        if (!patientWithSequenceGroupIdsList.Any())
        {
            return Array.Empty<DtoCombinedAudiologyTestResult>();
        }

        // GetStarted and the configuration reads below run outside the try block. Their failures
        // therefore propagate without the log entry and without a drop, which matches the fact
        // that no table exists yet at that point.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        // Each setting falls back to a fixed default when the configuration is null: BestTestResultWins, PassIncompleteRefer,
        // the enum's zero value, and AbrWins.
        var overallScreeningTestResultAggregation = _patientManagementConfiguration.Value?.OverallScreeningTestResultAggregation ?? OverallScreeningTestResultAggregation.BestTestResultWins;
        var bestAudiologyTestResultAggregationOption = _patientManagementConfiguration.Value?.BestAudiologyTestResultAggregationOption ?? BestAudiologyTestResultAggregationOption.PassIncompleteRefer;
        var lastAudiologyTestResultAggregationOption = _patientManagementConfiguration.Value?.LastAudiologyTestResultAggregationOption ?? default(LastAudiologyTestResultAggregationOption);
        var aepsOverallTestResultOption          = _patientManagementConfiguration.Value?.AepsTestResultEvaluationOption ?? AepsTestResultEvaluationOption.AbrWins;

        // The steps must share one session, because a local temporary table is visible only on the
        // connection that created it. Insert, query and drop find the table only if they run there
        // too.
        try
        {
            // Only AbrWins and AssrWins are mapped. Any other value throws here, before the
            // table is created, and is logged by the catch below.
            var preferredCombinedTestTestType = aepsOverallTestResultOption switch
                                                {
                                                    AepsTestResultEvaluationOption.AbrWins => TestType.BoneConductionTest158,
                                                    AepsTestResultEvaluationOption.AssrWins => TestType.BoneConductionTest168,
                                                    _ => throw new ArgumentOutOfRangeException()
                                                };

            // Because the test type is resolved first, an unmapped option throws before any table
            // exists. The catch's drop attempt then has nothing to remove, and its failure is only
            // logged.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

            // The chunk is counted in patients, not rows. With 120 patients the passes take 50, 50
            // and 20, and a fourth pass gets an empty chunk and ends the loop. Each patient adds
            // one row per sequence group, so a chunk's row count depends on its patients' group
            // counts.
            const int chunkSize       = 50; // Define the chunk size
            var       isDataAvailable = true;
            var       processedIds    = 0;
            while (isDataAvailable)
            {
                var chunkIds = patientWithSequenceGroupIdsList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                // Every row in the table gets the same test type, derived from configuration, and
                // is always tagged Aeps.
                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, preferredCombinedTestTestType, TestSequenceType.Aeps);
                // The returned value is discarded; only the side effect of filling the table
                // matters.
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);
                // Advancing by the chunk's actual count rather than by chunkSize keeps the final
                // short chunk correct and makes the next Skip land past the end.
                processedIds += chunkIds.Count;
            }

            IDbCommand command;
            // Any aggregation value other than BestTestResultWins takes the most-recent path.
            if (overallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins)
            {
                // Best mode ranks the results found for each sequence group and test type by the
                // configured priority order.
                command = GetBestCombinedTestResultCommand(databaseStoreService, bestAudiologyTestResultAggregationOption);
            }
            else
            {
                // Last mode takes, for each ear, the newest matching result by TestDate.
                command = GetLastCombinedTestResultCommand(databaseStoreService, lastAudiologyTestResultAggregationOption);
            }

            var entityProviderService = databaseStoreService.GetEntitiesProviderService<DtoCombinedAudiologyTestResult>();
            // ToList reads all rows here, before the DROP below, so no part of the result is left
            // to read after the table is gone.
            var dtoCombinedAudioTestResults = entityProviderService.Get(command).ToList();

            var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            // This drop runs only on the success path. If it throws, the catch logs the error and
            // makes a second drop attempt.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryIdTableCommand);

            return dtoCombinedAudioTestResults;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while evaluating test result for sequence group (sync).");
            // Dropping before rethrowing leaves no table of this instance's name on the session,
            // so a later call on the same connection can create it again.
            TryDropTemporaryIdTable(databaseStoreService);
            // A bare throw keeps the original exception and its stack trace for the caller.
            throw;
        }
    }

    /// <summary>
    /// Same flow as Evaluate, but with awaited database calls. Two things differ: the table is
    /// created before the test type is resolved, and inserts use ExecuteNonQueryAsync.
    /// </summary>
    public async Task<IEnumerable<DtoCombinedAudiologyTestResult>> EvaluateAsync(IEnumerable<(Guid PatientId, IEnumerable<Guid> SequenceGroupIds)> patientWithSequenceGroupIds, CancellationToken cancellationToken)
    {
        if (patientWithSequenceGroupIds == null)
        {
            throw new ArgumentNullException(nameof(patientWithSequenceGroupIds));
        }

        var patientWithSequenceGroupIdsList = patientWithSequenceGroupIds.ToArray();
        if (!patientWithSequenceGroupIdsList.Any())
        {
            return Array.Empty<DtoCombinedAudiologyTestResult>();
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        var overallScreeningTestResultAggregation = _patientManagementConfiguration.Value?.OverallScreeningTestResultAggregation ?? OverallScreeningTestResultAggregation.BestTestResultWins;
        var bestAudiologyTestResultAggregationOption = _patientManagementConfiguration.Value?.BestAudiologyTestResultAggregationOption ?? BestAudiologyTestResultAggregationOption.PassIncompleteRefer;
        var lastAudiologyTestResultAggregationOption = _patientManagementConfiguration.Value?.LastAudiologyTestResultAggregationOption ?? default(LastAudiologyTestResultAggregationOption);
        var aepsOverallTestResultOption          = _patientManagementConfiguration.Value?.AepsTestResultEvaluationOption ?? AepsTestResultEvaluationOption.AbrWins;

        try
        {
            // Here the table exists before the switch runs. An unmapped evaluation option
            // therefore throws with the table in place, and the catch's drop removes it.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

            // Only AbrWins and AssrWins are mapped. Any other value throws, and the
            // exception is logged and rethrown.
            var preferredCombinedTestTestType = aepsOverallTestResultOption switch
                                                {
                                                    AepsTestResultEvaluationOption.AbrWins => TestType.BoneConductionTest158,
                                                    AepsTestResultEvaluationOption.AssrWins => TestType.BoneConductionTest168,
                                                    _ => throw new ArgumentOutOfRangeException()
                                                };

            // Same chunking as Evaluate: 50 patients per insert, and the loop stops on the first
            // empty chunk.
            const int chunkSize       = 50; // Define the chunk size
            var       isDataAvailable = true;
            var       processedIds    = 0;
            while (isDataAvailable)
            {
                var chunkIds = patientWithSequenceGroupIdsList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds, preferredCombinedTestTestType, TestSequenceType.Aeps);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertCommand, cancellationToken);
                processedIds += chunkIds.Count;
            }

            IDbCommand command;
            if (overallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins)
            {
                command = GetBestCombinedTestResultCommand(databaseStoreService, bestAudiologyTestResultAggregationOption);
            }
            else
            {
                command = GetLastCombinedTestResultCommand(databaseStoreService, lastAudiologyTestResultAggregationOption);
            }

            var entityProviderService = databaseStoreService.GetEntitiesProviderService<DtoCombinedAudiologyTestResult>();
            // The awaited result is materialized with ToList before the DROP is issued.
            var dtoCombinedAudioTestResults = (await entityProviderService.GetAsync(command, cancellationToken)).ToList();

            var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            // If this awaited drop throws, the catch makes a second, synchronous drop attempt that
            // takes no cancellation token.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationToken);

            return dtoCombinedAudioTestResults;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while evaluating test result for sequence group (async).");
            // The cleanup is synchronous and takes no token, so whether it runs does not depend on
            // the state of cancellationToken.
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }
    }

    /// <summary>
    /// Factory for the Lazy field. With Lazy's default thread-safe mode it runs at most once per
    /// instance, and an exception it throws is cached and rethrown on every later Value access. A
    /// null result is tolerated: callers read every setting through ?. and fall back to defaults.
    /// </summary>
    private PatientManagementConfiguration LoadPatientManagementConfiguration()
    {
        return _loadPatientManagementConfigurationService.Load();
    }

    /// <summary>
    /// Builds one SELECT over the temporary table in which each ear's value is a CASE whose WHEN
    /// branches run in priority order. The first branch whose count finds at least one
    /// AudiologyTestInformation row with the same SequenceGroupId and TestType decides the value.
    /// Enum values are inlined as integer literals, not passed as parameters.
    /// </summary>
    private IDbCommand GetBestCombinedTestResultCommand(IProvideDatabaseDataStoreService databaseStoreService, BestAudiologyTestResultAggregationOption bestAudiologyTestResultAggregationOption)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>();
        // Only the SequenceGroupId and TestType column names are resolved through the schema. The
        // table name AudiologyTestInformation and the RightEarTestResult and LeftEarTestResult
        // columns are written literally, so renaming any of those means editing these strings.
        var atiSchema = dataManipulationService.GetSchema();
        
        var command = new System.Text.StringBuilder();

        // Every correlated subquery below refers to the current temporary table row through this
        // alias.
        var tmpIdsAlias = "TMPIDS";
        command.Append("SELECT DISTINCT ");
        // Each output column is aliased to the matching DtoCombinedAudiologyTestResult property
        // name.
        command.Append($"   {tmpIdsAlias}.{nameof(TemporaryIdTable.PatientId)}        as {nameof(DtoCombinedAudiologyTestResult.PatientId)}");
        command.Append($" , {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)}  as {nameof(DtoCombinedAudiologyTestResult.SequenceGroupId)}");
        command.Append($" , {tmpIdsAlias}.{nameof(TemporaryIdTable.TestSequenceType)} as {nameof(DtoCombinedAudiologyTestResult.TestSequenceType)}");
        command.Append($" , {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)}         as {nameof(DtoCombinedAudiologyTestResult.TestType)}");

        command.Append(" , CASE ");
        // Normal hearing, with or without tinnitus, is tested first under every option. A single
        // normal right-ear row in the group therefore outranks any number of worse rows.
        command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati2  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati2.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati2.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (RightEarTestResult = {(int)AudiologyTestResult.NormalHearingAcuity} OR RightEarTestResult = {(int)AudiologyTestResult.NormalHearingAcuityAndTinnitus}))   >= 1 then {(int)AudiologyTestResult.NormalHearingAcuity}");
        // PassIncompleteRefer ranks the remaining results as impairment, then uncertain, then presbycusis. An
        // uncertain result is reported as HearingImpairment.
        if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassIncompleteRefer)
        {
            // Example: a group with one HearingImpairment row and one AgedEarPresbycusis row
            // yields HearingImpairment here. Under PassReferIncomplete, which tests presbycusis
            // first, the same group yields AgedEarPresbycusis.
            command.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati3.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati3.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (RightEarTestResult = {(int)AudiologyTestResult.HearingImpairment}    OR RightEarTestResult = {(int)AudiologyTestResult.HearingImpairmentAndTinnitus}))   >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
            // Uncertain has its own WHEN after impairment but resolves to the same
            // HearingImpairment value, so the output cannot tell the two apart.
            command.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3a WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati3a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))} and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati3a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))} AND (RightEarTestResult = {(int)AudiologyTestResult.Uncertain}                                                                         )) >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
            command.Append($"    WHEN (select count(*) from AudiologyTestInformation ati4  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati4.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati4.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (RightEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusis}    OR RightEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusisAndTinnitus}))     >= 1 then {(int)AudiologyTestResult.AgedEarPresbycusis}");
        }
        else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassReferIncomplete) 
        {
            // PassReferIncomplete tests presbycusis before impairment and uncertain, so a
            // presbycusis row wins over both.
            command.Append($"    WHEN (select count(*) from AudiologyTestInformation ati4  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati4.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati4.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}   and (RightEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusis}    OR RightEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusisAndTinnitus}))     >= 1 then {(int)AudiologyTestResult.AgedEarPresbycusis}");
            command.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati3.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati3.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}   and (RightEarTestResult = {(int)AudiologyTestResult.HearingImpairment}    OR RightEarTestResult = {(int)AudiologyTestResult.HearingImpairmentAndTinnitus}))   >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
            command.Append($"    WHEN (select count(*) from AudiologyTestInformation ati3a WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati3a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))} and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati3a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  and (RightEarTestResult = {(int)AudiologyTestResult.Uncertain}                                                                         )) >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
        }
        else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassRefer) 
        {
            // PassRefer adds only the presbycusis branch. A group whose matching rows are all
            // impairment or uncertain meets no WHEN, and with no ELSE the CASE yields NULL.
            command.Append($"    WHEN (select count(*) from AudiologyTestInformation ati4 WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati4.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}   and {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati4.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}   and (RightEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusis}    OR RightEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusisAndTinnitus}))     >= 1 then {(int)AudiologyTestResult.AgedEarPresbycusis}");
        }
        
        // An option other than these three emits only the normal-hearing WHEN, so every other
        // outcome becomes NULL.
        command.Append("   END AS RightEarCombinedTestResult");
        
        command.Append(" , CASE ");
        // The left-ear CASE mirrors the right ear, using LeftEarTestResult and its own subquery
        // aliases. Keep both CASE blocks in step when editing.
        command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati5      WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati5.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati5.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (LeftEarTestResult = {(int)AudiologyTestResult.NormalHearingAcuity} OR LeftEarTestResult = {(int)AudiologyTestResult.NormalHearingAcuityAndTinnitus})) >= 1 then {(int)AudiologyTestResult.NormalHearingAcuity}");
        // Same ranking as the right ear under PassIncompleteRefer: impairment, then uncertain mapped to
        // impairment, then presbycusis.
        if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassIncompleteRefer)
        {
            command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati6.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}   AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati6.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (LeftEarTestResult = {(int)AudiologyTestResult.HearingImpairment}    OR LeftEarTestResult = {(int)AudiologyTestResult.HearingImpairmentAndTinnitus}))   >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
            command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6a WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati6a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati6a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))} AND (LeftEarTestResult = {(int)AudiologyTestResult.Uncertain}                                                                                )) >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
            command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati7  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati7.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}   AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati7.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (LeftEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusis}    OR LeftEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusisAndTinnitus}))     >= 1 then {(int)AudiologyTestResult.AgedEarPresbycusis}");
        }
        else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassReferIncomplete) 
        {
            // Presbycusis first, then impairment and uncertain, as on the right ear.
            command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati7   WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati7.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati7.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (LeftEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusis}    OR LeftEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusisAndTinnitus}))     >= 1 then {(int)AudiologyTestResult.AgedEarPresbycusis}");
            command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6   WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati6.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati6.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (LeftEarTestResult = {(int)AudiologyTestResult.HearingImpairment}    OR LeftEarTestResult = {(int)AudiologyTestResult.HearingImpairmentAndTinnitus}))   >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
            command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati6a  WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati6a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))} AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati6a.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))} AND (LeftEarTestResult = {(int)AudiologyTestResult.Uncertain}                                                                                )) >= 1 then {(int)AudiologyTestResult.HearingImpairment}");
        }
        else if (bestAudiologyTestResultAggregationOption == BestAudiologyTestResultAggregationOption.PassRefer) 
        {
            // As on the right ear, PassRefer leaves impairment and uncertain rows unmatched.
            command.Append($"        WHEN (select count(*) from AudiologyTestInformation ati7   WHERE {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)} = ati7.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}  AND {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)} = ati7.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestType))}  AND (LeftEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusis}    OR LeftEarTestResult = {(int)AudiologyTestResult.AgedEarPresbycusisAndTinnitus}))     >= 1 then {(int)AudiologyTestResult.AgedEarPresbycusis}");
        }
        
        command.Append("   END AS LeftEarCombinedTestResult");
        // The FROM comes last because every correlated subquery above is evaluated per row of the
        // temporary table under this alias.
        command.Append($" FROM {_temporaryTableName} {tmpIdsAlias}");

        var commandText = command.ToString();
        var dbCommand   = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
        // Connection and transaction are taken from the store so the query runs on the session
        // that created and filled the temporary table.
        dbCommand.Connection  = databaseStoreService.GetDbConnection();
        dbCommand.Transaction = databaseStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Builds one SELECT in which each ear's value is a correlated TOP 1 subquery ordered by
    /// TestDate descending, so the newest matching row wins. Matching uses PatientId,
    /// SequenceGroupId, SequenceGroupType, TestType and a TestObject of RightEar or LeftEar. With
    /// no matching row the subquery yields NULL for that ear, and rows sharing the newest TestDate
    /// have no defined order among themselves.
    /// </summary>
    private IDbCommand GetLastCombinedTestResultCommand(IProvideDatabaseDataStoreService databaseStoreService, LastAudiologyTestResultAggregationOption lastAudiologyTestResultAggregationOptions)
    {
        var tmpIdsAlias = "TMPIDS";
        var command = new System.Text.StringBuilder();
        command.Append("SELECT DISTINCT ");
        command.Append($"   {tmpIdsAlias}.{nameof(TemporaryIdTable.PatientId)}        as {nameof(DtoCombinedAudiologyTestResult.PatientId)}");
        command.Append($" , {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)}  as {nameof(DtoCombinedAudiologyTestResult.SequenceGroupId)}");
        command.Append($" , {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)}         as {nameof(DtoCombinedAudiologyTestResult.TestType)}");
        command.Append($" , {tmpIdsAlias}.{nameof(TemporaryIdTable.TestSequenceType)} as {nameof(DtoCombinedAudiologyTestResult.TestSequenceType)}");

        command.Append(", (");
        command.Append(" SELECT TOP 1 ati1.RightEarTestResult");
        command.Append(" FROM AudiologyTestInformation ati1");
        command.Append($" WHERE ati1.PatientId         = {tmpIdsAlias}.{nameof(TemporaryIdTable.PatientId)}");
        command.Append($"   AND ati1.SequenceGroupId   = {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)}");
        // The table's TestSequenceType is compared with the SequenceGroupType column; both callers
        // stamp every row with Aeps.
        command.Append($"   AND ati1.SequenceGroupType = {tmpIdsAlias}.{nameof(TemporaryIdTable.TestSequenceType)}");
        command.Append($"   AND ati1.TestType          = {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)}");
        // TestObject is filtered per ear here, unlike in the best-result query, and its value is
        // inlined as an integer.
        command.Append($"   AND ati1.TestObject        = {(int)AudiologySideAndLocation.RightEar}");
        // HasFlag allows IgnoreIncompleteAudiologyTests to be combined with other flags. When it is set,
        // impairment and uncertain rows are excluded, so the latest remaining normal or
        // presbycusis result is chosen instead.
        if (lastAudiologyTestResultAggregationOptions.HasFlag(LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests))
        {
            // Example: newest row HearingImpairment, older row NormalHearingAcuity. Without the
            // flag the ear gets HearingImpairment; with it, NormalHearingAcuity. If every row is
            // excluded, the ear is NULL.
            command.Append($" AND ati1.RightEarTestResult <> {(int)AudiologyTestResult.HearingImpairment} AND ati1.RightEarTestResult <> {(int)AudiologyTestResult.HearingImpairmentAndTinnitus}");
            command.Append($" AND ati1.RightEarTestResult <> {(int)AudiologyTestResult.Uncertain}");
        }
        command.Append("  ORDER BY ati1.TestDate DESC) AS RightEarCombinedTestResult");

        command.Append(", (");
        command.Append(" SELECT TOP 1 ati2.LeftEarTestResult");
        command.Append(" FROM AudiologyTestInformation ati2");
        command.Append($" WHERE ati2.PatientId         = {tmpIdsAlias}.{nameof(TemporaryIdTable.PatientId)}");
        command.Append($"   AND ati2.SequenceGroupId   = {tmpIdsAlias}.{nameof(TemporaryIdTable.SequenceGroupId)}");
        command.Append($"   AND ati2.SequenceGroupType = {tmpIdsAlias}.{nameof(TemporaryIdTable.TestSequenceType)}");
        command.Append($"   AND ati2.TestType          = {tmpIdsAlias}.{nameof(TemporaryIdTable.TestType)}");
        // Same shape as the right-ear subquery, with LeftEar and LeftEarTestResult.
        command.Append($"   AND ati2.TestObject        = {(int)AudiologySideAndLocation.LeftEar}");
        if (lastAudiologyTestResultAggregationOptions.HasFlag(LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests))
        {
            command.Append($" AND ati2.LeftEarTestResult <> {(int)AudiologyTestResult.HearingImpairment} AND ati2.LeftEarTestResult <> {(int)AudiologyTestResult.HearingImpairmentAndTinnitus}");
            command.Append($" AND ati2.LeftEarTestResult <> {(int)AudiologyTestResult.Uncertain}");
        }
        command.Append(" ORDER BY ati2.TestDate DESC) AS LeftEarCombinedTestResult");
        command.Append($" FROM {_temporaryTableName} {tmpIdsAlias}");

        var commandText = command.ToString();
        var dbCommand   = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
        dbCommand.Connection  = databaseStoreService.GetDbConnection();
        dbCommand.Transaction = databaseStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Builds CREATE TABLE and ALTER TABLE ... PRIMARY KEY as one batch, with all four columns NOT
    /// NULL. The key spans PatientId, SequenceGroupId and TestType but not TestSequenceType. Every
    /// insert gives all rows the same TestType, so a patient and sequence group pair that appears
    /// twice in the input violates the key. That fails the insert and sends Evaluate into its
    /// catch.
    /// </summary>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var command = new System.Text.StringBuilder();
        command.Append($"CREATE TABLE {_temporaryTableName} (");
        command.Append($"  [{nameof(TemporaryIdTable.PatientId)}]        uniqueIdentifier NOT NULL");
        command.Append($" ,[{nameof(TemporaryIdTable.SequenceGroupId)}]  uniqueIdentifier NOT NULL");
        command.Append($" ,[{nameof(TemporaryIdTable.TestSequenceType)}] int NOT NULL");
        command.Append($" ,[{nameof(TemporaryIdTable.TestType)}]         int NOT NULL");
        command.Append($" );");
        // The constraint name embeds the table name and a new Guid per call, so it is unique in
        // tempdb.
        command.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)}, {nameof(TemporaryIdTable.SequenceGroupId)}, {nameof(TemporaryIdTable.TestType)} ASC)");

        // The constraint name has 3 + 45 + 1 + 32 = 81 characters (the N format drops the Guid's
        // hyphens), which is inside SQL Server's 128-character identifier limit.
        var commandText = command.ToString();
        var dbCommand   = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
        // Unlike the query and drop builders, this builder and the insert builder hand the command
        // to AssignTransactionOrConnection instead of setting Connection and Transaction
        // themselves.
        dataStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    /// <summary>
    /// Best-effort cleanup for the catch blocks. A failed drop, for example when the table was
    /// never created, is logged and swallowed, so the exception that is rethrown is still the
    /// original one.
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

    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var command = new System.Text.StringBuilder();
        // Dropping a name that does not exist raises a SQL Server error. On the success path the
        // table always exists at this point; on the failure path TryDropTemporaryIdTable absorbs
        // that error.
        command.Append($"DROP TABLE {_temporaryTableName};");

        var commandText = command.ToString();
        var dbCommand   = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
        dbCommand.Connection  = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<(Guid PatientId, IEnumerable<Guid> SequenceGroupIds)> patientWithSequenceGroupIds, TestType testType, TestSequenceType testSequenceType)
    {
        var command = new System.Text.StringBuilder();
        // The column order PatientId, SequenceGroupId, TestType, TestSequenceType must match the
        // order of values in each SELECT appended below.
        command.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}], [{nameof(TemporaryIdTable.SequenceGroupId)}], [{nameof(TemporaryIdTable.TestType)}], [{nameof(TemporaryIdTable.TestSequenceType)}])");

        var parameters = new List<IDbDataParameter>();
        // TestType and TestSequenceType are the same for every row, so each is a single parameter
        // reused by all the SELECTs.
        var testTypeParameterName = $"@{nameof(TemporaryIdTable.TestType)}";
        var testTypeParameter     = dataStoreService.GetDbCommandParameterService().Create(testTypeParameterName, (int)testType, false, DatabaseColumnType.Int32);
        parameters.Add(testTypeParameter);

        var testSequenceTypeParameterName = $"@{nameof(TemporaryIdTable.TestSequenceType)}";
        var testSequenceTypeParameter     = dataStoreService.GetDbCommandParameterService().Create(testSequenceTypeParameterName, (int)testSequenceType, false, DatabaseColumnType.Int32);
        parameters.Add(testSequenceTypeParameter);

        // One counter numbers patients and the other numbers sequence groups across all patients
        // in the chunk, which keeps parameter names unique within this command. Both restart at
        // zero for each chunk's command. A chunk sends 2 + patients + groups parameters, and SQL
        // Server accepts at most 2,100 per request.
        var idParameterSuffix            = 0;
        var sequenceGroupIdParameterName = 0;

        // Starts as a single space so the first SELECT gets no UNION ALL. It switches after the
        // first row is appended and doubles as the empty check after the loop.
        var unionSeparator = " ";
        foreach (var (patientId, sequenceGroupIds) in patientWithSequenceGroupIds)
        {
            var patientIdParameterName = $"@{nameof(TemporaryIdTable.PatientId)}{idParameterSuffix++}";
            var patientIdParameter     = dataStoreService.GetDbCommandParameterService().Create(patientIdParameterName, patientId, false, DatabaseColumnType.Guid);
            parameters.Add(patientIdParameter);

            // A null SequenceGroupIds throws here when enumerated. This happens inside the
            // callers' try, so the error is logged and the table dropped.
            foreach (var sequenceGroupId in sequenceGroupIds)
            {
                var sequenceGroupIdParameterId = $"@{nameof(TemporaryIdTable.SequenceGroupId)}{sequenceGroupIdParameterName++}";
                var sequenceGroupIdParameter   = dataStoreService.GetDbCommandParameterService().Create(sequenceGroupIdParameterId, sequenceGroupId, false, DatabaseColumnType.Guid);
                parameters.Add(sequenceGroupIdParameter);

                command.Append($"{unionSeparator} SELECT {patientIdParameterName}, {sequenceGroupIdParameterId}, {testTypeParameterName}, {testSequenceTypeParameterName}");
                unionSeparator = " UNION ALL ";
            }
        }
        // Without any SELECT the INSERT would have no row source and would be invalid SQL. The
        // separator still being a single space is the sign of that.
        if (unionSeparator == " ")
        {
            // No sequence group in this chunk: the row source is empty, so nothing is inserted.
            command.Append($" SELECT TOP 0 [{nameof(TemporaryIdTable.PatientId)}], [{nameof(TemporaryIdTable.SequenceGroupId)}], [{nameof(TemporaryIdTable.TestType)}], [{nameof(TemporaryIdTable.TestSequenceType)}] FROM {_temporaryTableName}");
        }
        
        var commandText = command.ToString();
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
        foreach (var dataParameter in parameters)
        {
            dbCommand.Parameters?.Add(dataParameter);
        }
        dataStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    /// <summary>
    /// Used only as the source of column names through nameof. The CREATE, INSERT and both SELECT
    /// builders take their column names from these properties, so renaming a property changes that
    /// column in every generated statement at once.
    /// </summary>
    private static class TemporaryIdTable
    {
        public static Guid PatientId        { get; set; }
        public static Guid SequenceGroupId  { get; set; }
        /// <summary>
        /// The int columns hold enum values that the builders cast with (int).
        /// </summary>
        public static int  TestType         { get; set; }
        public static int  TestSequenceType { get; set; }
    }
}
