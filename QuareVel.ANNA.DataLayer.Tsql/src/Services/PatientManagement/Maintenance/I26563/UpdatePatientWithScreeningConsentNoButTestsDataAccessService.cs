/*
 * Sets the screening consent column to NULL and stamps the modified column with the current time
 * for a given set of patient ids. Update and UpdateAsync take the same steps on a started data
 * store. They create a temporary table keyed by patient id, insert the ids in batches of 50, run
 * one UPDATE joined to that table, then drop it. Every command builder uses the instance's single
 * table name. A flag records whether the table exists, so the finally block drops it only when the
 * normal path did not reach its own drop.
 */
namespace QuareVel.ANNA.DataLayer.Tsql.Services.PatientManagement.Maintenance.I26563;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AdoNetCore.Contracts.Services.DataStore;
using Calendar.Contracts.Services;
using Contracts.Services.PatientManagement.Maintenance.I26563;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using DataStore.Contracts.Services;
using IoC.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using Model;

/// <summary>
/// <para>Data-access service to reset the screening consent of patients with no screening consent
/// but have screening tests.</para>
/// </summary>
/// <seealso cref="IUpdatePatientWithScreeningConsentNoButTestsDataAccessService" />
internal class UpdatePatientWithScreeningConsentNoButTestsDataAccessService :
    IUpdatePatientWithScreeningConsentNoButTestsDataAccessService
{
    #region Private fields

    /// <summary>
    /// The # prefix makes this a SQL Server local temporary table, visible only to the connection
    /// that created it, so the create, insert, update and drop commands see it only when they share
    /// a connection. Hyphens become underscores so the Guid forms a plain identifier, giving
    /// #TMP26563_ followed by 32 hex digits and four underscores.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMP26563_{Guid.NewGuid().ToString().Replace("-", "_")}";

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Supplies the timestamp written to the modified column by the UPDATE.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly Lazy<IDatabaseTable> _lazyPatientTable;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdatePatientWithScreeningConsentNoButTestsDataAccessService"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="logFactoryService"/> is null.
    /// <para>- or -</para>
    /// <para><paramref name="dataStoreFactoryService"/> is null.</para>
    /// <para>- or -</para>
    /// <para><paramref name="dateTimeInformationService"/> is null.</para></exception>
    public UpdatePatientWithScreeningConsentNoButTestsDataAccessService(
        ILogFactoryService logFactoryService, ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService =
            dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService =
            dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _logger = logFactoryService.Create(Constants.LoggerName);

        IProvideSchemaInformationService schemaInformationService =
            typeResolverService.Resolve<IProvideSchemaInformationService>(Signatures.DataStorePatientAndTests);

        // Deferred until the first UPDATE command is built; the other commands need no patient
        // schema.
        _lazyPatientTable = new Lazy<IDatabaseTable>(() =>
            schemaInformationService[typeof(Patient)]);
    }

    #region IUpdatePatientWithScreeningConsentNoButTestsDataAccessService

    /// <summary>
    /// Updates the screening consent.
    /// </summary>
    /// <param name="patientIds">The patient's ids to update.</param>
    /// <exception cref="ArgumentNullException"><paramref name="patientIds" /> is null.</exception>
    public void Update(IEnumerable<Guid> patientIds)
    {
        if (patientIds == null)
        {
            throw new ArgumentNullException(nameof(patientIds));
        }

        IProvideDatabaseDataStoreService databaseStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
        // Set only after the CREATE succeeds; the finally block reads it to decide whether cleanup
        // is needed.
        bool tempTableCreated = false;

        try
        {
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetCreateTemporaryIdTableCommand(databaseStoreService));
            tempTableCreated = true;

            // Ids are inserted 50 per command, one parameter each. For example, 120 ids give
            // inserts of 50, 50 and 20, and the fourth pass finds an empty chunk and ends the
            // loop.
            const int chunkSize = 50;
            bool isDataAvailable = true;
            int processedIds = 0;
            // Copied to an array once, so the caller's sequence is enumerated a single time.
            Guid[] patientIdList = patientIds.ToArray();
            while (isDataAvailable)
            {
                List<Guid> chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                IDbCommand dbInsertCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                // ExecuteScalar runs the INSERT and its return value is not used. Ids must be
                // distinct across all chunks, since a repeated id violates the table's primary key
                // and the insert fails.
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(dbInsertCommand);

                processedIds += chunkPatientIds.Count;
            }

            IDbCommand dbUpdateCommand = this.GetScreeningConsentUpdateDbCommand(databaseStoreService);
            // Returns the number of patient rows changed, which is logged below; with no ids the
            // temporary table stays empty and the join updates nothing.
            int entries = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbUpdateCommand);

            // If an earlier step throws, the cleanup block drops the table instead.
            IDbCommand dropCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
            // Cleared before the drop executes, so if the drop itself throws, the finally block
            // does not try to drop the table a second time.
            tempTableCreated = false;
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

            _logger.Info($"Updated screening consent of {entries} patient records");
        }
        catch (Exception exception) when
            (exception.GetType() != typeof(DataStore.Contracts.Model.DataStoreException) &&
             exception.GetType() != typeof(DataStore.Contracts.Model.DataStoreConcurrencyException))
        {
            // The filter compares exact types, so DataStoreException and
            // DataStoreConcurrencyException pass through unlogged. Any other exception, including
            // subclasses of those two, is logged and rethrown.
            _logger.Error(exception, "Failure while updating screening consent for issue 26563 (sync).");
            throw;
        }
        finally
        {
            // Reached when a step after table creation threw; if this drop also throws, its
            // exception replaces the one already propagating.
            if (tempTableCreated)
            {
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetDropTemporaryIdTableCommand(databaseStoreService));
            }
        }
    }

    /// <summary>
    /// Updates the screening consent.
    /// </summary>
    /// <param name="patientIds">The patient's ids to update.</param>
    /// <exception cref="ArgumentNullException"><paramref name="patientIds" /> is null.</exception>
    /// <param name="cancellationToken">An optional token to cancel the asynchronous operation.</param>
    /// <returns>An awaitable task.</returns>
    public async Task UpdateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
    {
        if (patientIds == null)
        {
            throw new ArgumentNullException(nameof(patientIds));
        }

        IProvideDatabaseDataStoreService databaseStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
        bool tempTableCreated = false;

        try
        {
            // Same order of steps as Update, with each database call awaited under the caller's
            // token.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(
                this.GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
            tempTableCreated = true;

            const int chunkSize = 50;
            bool isDataAvailable = true;
            int processedIds = 0;
            Guid[] patientIdList = patientIds.ToArray();
            while (isDataAvailable)
            {
                List<Guid> chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                IDbCommand dbInsertCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(
                    dbInsertCommand, cancellationToken);

                processedIds += chunkPatientIds.Count;
            }

            IDbCommand dbUpdateCommand = this.GetScreeningConsentUpdateDbCommand(databaseStoreService);
            int entries = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(
                dbUpdateCommand, cancellationToken);

            IDbCommand dropCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
            tempTableCreated = false;
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

            _logger.Info($"Updated screening consent of {entries} patient records");
        }
        catch (Exception exception) when
            (exception.GetType() != typeof(DataStore.Contracts.Model.DataStoreException) &&
             exception.GetType() != typeof(DataStore.Contracts.Model.DataStoreConcurrencyException))
        {
            _logger.Error(exception, "Failure while updating screening consent for issue 26563 (async).");
            throw;
        }
        finally
        {
            if (tempTableCreated)
            {
                // CancellationToken.None lets the cleanup drop run even when the caller's token is
                // already cancelled, as it may be when cancellation ended the try block.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(
                    this.GetDropTemporaryIdTableCommand(databaseStoreService), CancellationToken.None);
            }
        }
    }

    #endregion

    #region Private helper methods

    private IDbCommand GetScreeningConsentUpdateDbCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        if (dataStoreService == null)
        {
            throw new ArgumentNullException(nameof(dataStoreService));
        }

        const string parameterNameScreeningConsent = $"@{nameof(Patient.ScreeningConsent)}";
        // DBNull.Value makes the UPDATE write SQL NULL into the consent column.
        IDbDataParameter dataParameterScreeningConsent = dataStoreService.GetDbCommandParameterService().Create(
            parameterNameScreeningConsent, DBNull.Value, false, DatabaseColumnType.Int, parameterDirection: ParameterDirection.Input);

        const string parameterNameModified = $"@{nameof(PatientScreeningInformation.Modified)}";
        // Now is read once when the command is built, so every updated row gets the same
        // timestamp.
        IDbDataParameter dataParameterModified = dataStoreService.GetDbCommandParameterService().Create(
            parameterNameModified, _dateTimeInformationService.Now, false, DatabaseColumnType.DateTime, parameterDirection: ParameterDirection.Input);

        IDbDataParameter[] dbParameters = [dataParameterScreeningConsent, dataParameterModified];

        StringBuilder sqlBuilder = new StringBuilder();

        const string patientTableAlias = "PAT";
        // Uses the T-SQL UPDATE alias ... FROM ... INNER JOIN form, so only patient rows whose id
        // appears in the temporary table are changed.
        sqlBuilder.Append($"UPDATE {patientTableAlias} SET ");
        sqlBuilder.Append($" {patientTableAlias}.{_lazyPatientTable.Value.Columns[nameof(Patient.ScreeningConsent)].Name} = {parameterNameScreeningConsent}");
        sqlBuilder.Append($",{patientTableAlias}.{_lazyPatientTable.Value.Columns[nameof(Patient.Modified)].Name} = {parameterNameModified}");
        sqlBuilder.Append($"       FROM {_lazyPatientTable.Value.Name}  AS {patientTableAlias}");
        sqlBuilder.Append($" INNER JOIN {_temporaryTableName}");
        sqlBuilder.Append($"         ON {_temporaryTableName}.{nameof(TemporaryIdTable.PatientId)} = {patientTableAlias}.{_lazyPatientTable.Value.Columns[nameof(Patient.Id)].Name}");

        string sql = sqlBuilder.ToString();
        IDbCommand command =
            dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null, dbParameters);

        dataStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    /// <summary>
    /// Creates the single-column table and adds its primary key in one batch; the key rejects
    /// duplicate ids and indexes the column the UPDATE joins on.
    /// </summary>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        StringBuilder sqlBuilder = new StringBuilder();
        sqlBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
        sqlBuilder.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL);");
        sqlBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)} ASC)");

        string sql = sqlBuilder.ToString();
        IDbCommand dbCommand = dataStoreService.GetDbCommandCreationService()
            .Create(sql, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());

        dataStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        StringBuilder sqlBuilder = new StringBuilder();
        sqlBuilder.Append($"DROP TABLE {_temporaryTableName};");

        string sql = sqlBuilder.ToString();
        IDbCommand dbCommand = dataStoreService.GetDbCommandCreationService()
            .Create(sql, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());

        // Connection and transaction are both taken from the data store and set on the command
        // directly.
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> patientIds)
    {
        StringBuilder sqlBuilder = new StringBuilder();
        sqlBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}])");

        // prepare the parameters
        List<IDbDataParameter> dbParameters = new List<IDbDataParameter>();
        int counter = 0;
        string separator = " ";
        foreach (Guid patientId in patientIds)
        {
            string parameterName = $"@{nameof(TemporaryIdTable.PatientId)}{counter++}";
            IDbDataParameter dataParameter = dataStoreService.GetDbCommandParameterService().Create(
                parameterName, patientId, false, DatabaseColumnType.Guid, parameterDirection: ParameterDirection.Input);
            dbParameters.Add(dataParameter);
            sqlBuilder.Append($"{separator} SELECT {parameterName}");

            separator = " UNION ALL ";
        }

        string sql = sqlBuilder.ToString();
        // The command is created with no parameters, and the collected parameters are added
        // afterwards through its Parameters collection.
        IDbCommand dbCommand = dataStoreService.GetDbCommandCreationService()
            .Create(sql, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());

        // add parameter to db command
        foreach (IDbDataParameter dataParameter in dbParameters)
        {
            dbCommand.Parameters?.Add(dataParameter);
        }

        dataStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    #endregion

    /// <summary>
    /// Supplies the temporary table's column name through nameof, giving PatientId in the CREATE,
    /// INSERT and UPDATE text.
    /// </summary>
    private static class TemporaryIdTable
    {
        public static Guid? PatientId { get; set; }
    }
}
