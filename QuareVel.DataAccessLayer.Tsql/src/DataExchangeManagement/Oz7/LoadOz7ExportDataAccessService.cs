/*
 * Builds T-SQL queries that join the patient, patient-contact association, contact and audiology
 * test tables, and loads the result rows as DtoOz7ExportData through a database data store. The
 * three public loaders differ mainly in the OzLoadFilter flags they pass to
 * GetLoadDataExchangeRecordsCommand: all patients with tests, only tests without an export date,
 * or patients picked by ID. For picked patients the IDs are first written in chunks of 50 into a
 * session temporary table. The query then joins against that table, which is dropped afterwards,
 * or in the catch path on failure. The table name is fixed per instance, so the create, insert,
 * load and drop commands of one call all refer to the same table.
 */
using System.Data;
using System.Text;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.Oz7;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.DataExchange.Oz7;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using TestTypes = QuareVel.AudiologyTestManagement.Model.Enums.TestType;

namespace QuareVel.DataAccessLayer.Tsql.DataExchangeManagement.Oz7;

/// <summary>
/// Provides functionality to load OZ7 export data using T-SQL scripts.
/// </summary>
///
internal class LoadOz7ExportDataAccessService : ILoadOz7ExportDataAccessService
{
    #region private fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// The '#' prefix makes this a SQL Server local temporary table, visible only in the session
    /// that created it. Hyphens are replaced because they are not valid in an unquoted identifier.
    /// The name is created once per instance and reused by every call, so a call must drop the
    /// table before the next call on this instance can create it again.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPOZ7{Guid.NewGuid().ToString().Replace("-", "_")}";
    #endregion

    #region constructor and destructor

    /// <summary>
    /// Creates a new instance of the <see cref="LoadOz7ExportDataAccessService"/> class.
    /// </summary>
    ///
    /// <param name="logFactoryService">
    /// A service to provide <see cref="ILogger{TPolicy}"/> objects.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// A service to provide <see cref="IProvideDataStoreFactoryService"/> objects.
    /// </param>
    ///
    /// <exception cref="ArgumentNullException">
    /// Parameter <paramref name="logFactoryService"/> must not be null or empty.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// Parameter <paramref name="dataStoreFactoryService"/> must not be null or empty.
    /// </exception>
    ///
    public LoadOz7ExportDataAccessService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is checked by hand because it is only used to create the logger below
        // and is not stored.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion

    #region public methods

    /// <summary>
    /// Loads all <see cref="DtoOz7ExportData"/> for all patients storted into the surgery information database.
    /// </summary>
    ///
    public async Task<IEnumerable<DtoOz7ExportData>> GetAllTestsOfAllPatientsAsync(CancellationToken cancellationToken)
    {
        // The data store comes from a fixed registration key, not from a caller argument, so all
        // three loaders read the same patient and test store.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // ConsiderPatientWithTestsOnly turns the test join into an INNER JOIN, dropping
            // patients without an ABR test. Ordered adds ORDER BY date of birth, then test date.
            // No export flag is set, so the query has no WHERE clause.
            var command = GetLoadDataExchangeRecordsCommand(databaseStoreService, OzLoadFilter.ConsiderPatientWithTestsOnly | OzLoadFilter.Ordered);
            // The SELECT aliases are the DtoOz7ExportData property names, which is how the result
            // columns line up with the entity being loaded.
            var oz7Records = await databaseStoreService.GetEntitiesProviderService<DtoOz7ExportData>().GetAsync(command, cancellationToken);
            return oz7Records;
        }
        catch (Exception exception)
        {
            // A bare throw rethrows the original exception with its stack trace after it has been
            // logged.
            _logger.Error(exception, "Failure while loading all Oz7 patients and tests (async).");
            throw;
        }
    }

    /// <summary>
    /// Loads all <see cref="DtoOz7ExportData"/> which are new since the last Oz7 export.
    /// </summary>
    ///
    public async Task<IEnumerable<DtoOz7ExportData>> GetUnexportedTestsOfAllPatientsDataAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // NewTests adds a WHERE condition on a NULL test export date. A patient whose tests
            // all carry an export date returns no rows, even if the patient or contact data
            // changed, because ChangedPatients is not set.
            var command = GetLoadDataExchangeRecordsCommand(databaseStoreService, OzLoadFilter.NewTests |
                OzLoadFilter.ConsiderPatientWithTestsOnly | OzLoadFilter.Ordered);
            var oz7Records = await databaseStoreService.GetEntitiesProviderService<DtoOz7ExportData>().GetAsync(command, cancellationToken);
            return oz7Records;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading changed Oz7 patients and tests (async).");
            throw;
        }
    }

    /// <summary>
    /// Loads all <see cref="DtoOz7ExportData"/> for <paramref name="patientIds"/>.
    /// </summary>
    ///
    public async Task<IEnumerable<DtoOz7ExportData>> GetAllTestsOfSelectedPatientsAsync(
        IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
    {
        // The argument is checked before any data store is started, so a null list touches no
        // database.
        if (patientIds == null)
        {
            throw new ArgumentNullException(nameof(patientIds));
        }

        // The IDs are materialized once so the chunking below slices a stable array and never
        // re-enumerates the caller's sequence. Because the temporary table has a primary key on
        // PatientId, a duplicate ID makes its insert fail, which ends in the catch block.
        var patientIdList = patientIds.ToArray();
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // The table must exist before the inserts. As a '#' table, the inserts and the load
            // find it only if they run in the same session that created it.
            var createTemporaryIdTableCommand = GetCreateTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(createTemporaryIdTableCommand, cancellationToken);

            // Each insert binds one parameter per ID, so a chunk caps one command at 50
            // parameters. For example, 120 IDs are inserted as 50, 50 and 20, and the fourth pass
            // gets an empty chunk and ends the loop.
            const int chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();
                // With zero IDs the loop ends on its first pass, and the empty table yields no
                // rows, since the load starts FROM it with an INNER JOIN to patients.
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                // The scalar result of the insert is not used; only its side effect matters.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsCommand, cancellationToken);

                processedIds += chunkPatientIds.Count;
            }

            // SelectedPatients makes the query start from the temporary table, so only the
            // inserted IDs that match a patient row come back.
            var loadCommand = GetLoadDataExchangeRecordsCommand(databaseStoreService, OzLoadFilter.SelectedPatients |
                OzLoadFilter.ConsiderPatientWithTestsOnly | OzLoadFilter.Ordered);
            var oz7Records = await databaseStoreService.GetEntitiesProviderService<DtoOz7ExportData>().GetAsync(loadCommand, cancellationToken);

            // The drop runs here on success. If an earlier step throws, the catch block drops the
            // table, so a later call on this instance with the same name can CREATE it again.
            var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationToken);

            return oz7Records;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading selected Oz7 patients and tests (async).");
            // The drop is synchronous and swallows its own errors, so the exception rethrown below
            // is always the original one. If the failure came before the CREATE succeeded, the
            // failed drop is only logged.
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }
    }
    #endregion

    #region methods, private

    /// <summary>
    /// Returns a result set command to load required Oz7 export data.
    /// </summary>
    ///
    private IDbCommand GetLoadDataExchangeRecordsCommand(IProvideDatabaseDataStoreService databaseStoreService,
        OzLoadFilter loadFilter)
    {
        // These aliases are shared by the SELECT list, the joins, the WHERE conditions and the
        // ORDER BY, so renaming one here renames it everywhere in the statement.
        var patientAlias = "PAT";
        var patientContactAssociationAlias = "PCA";
        var contactAlias = "C";
        var testAlias = "ATI";
        var temporaryIdTableAlias = "TMPIDS";

        // Each schema supplies the table name through Name and maps model property names to column
        // names through GetColumnName, so the SQL follows the schema mapping rather than
        // hard-coded column names.
        var patientColumns = databaseStoreService.GetDataManipulationService<Patient>().GetSchema();
        var patientContactAssociationColumns = databaseStoreService.GetDataManipulationService<PatientContactAssociation>().GetSchema();
        var contactColumns = databaseStoreService.GetDataManipulationService<Contact>().GetSchema();
        var testColumns = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>().GetSchema();

        var sqlBuilder = new StringBuilder();
        sqlBuilder.Append(" SELECT ");
        sqlBuilder.Append($"  {patientAlias}.{ patientColumns.GetColumnName(nameof(Patient.Id))}                  AS {nameof(DtoOz7ExportData.PatientId)}");
        sqlBuilder.Append($", {patientAlias}.{ patientColumns.GetColumnName(nameof(Patient.PatientRecordNumber))} AS {nameof(DtoOz7ExportData.PatientRecordNumber)}");
        sqlBuilder.Append($", {contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Surname))}     AS {nameof(DtoOz7ExportData.Surname)}");
        sqlBuilder.Append($", {contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Forename1))}   AS {nameof(DtoOz7ExportData.Forename1)}");
        sqlBuilder.Append($", {contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Forename2))}   AS {nameof(DtoOz7ExportData.Forename2)}");
        sqlBuilder.Append($", {contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Initial))}     AS {nameof(DtoOz7ExportData.Initial)}");
        sqlBuilder.Append($", {contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.DateOfBirth))} AS {nameof(DtoOz7ExportData.DateOfBirth)}");
        // PatientMaxModified is the later of the patient's and the contact's last change, each
        // taken as Modified, falling back to Created. For example, a patient created at T1 and
        // never modified, with a contact modified at T2 later than T1, gives T2. If the contact
        // join found no row, the comparison is unknown and the ELSE branch yields NULL.
        sqlBuilder.Append(", CASE ");
        sqlBuilder.Append($"   WHEN COALESCE({patientAlias}.{ patientColumns.GetColumnName(nameof(Patient.Modified))}, {patientAlias}.{ patientColumns.GetColumnName(nameof(Patient.Created))})");
        sqlBuilder.Append($"     >= COALESCE({contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Modified))}, {contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Created))}) ");
        sqlBuilder.Append($"   THEN COALESCE({patientAlias}.{ patientColumns.GetColumnName(nameof(Patient.Modified))}, {patientAlias}.{ patientColumns.GetColumnName(nameof(Patient.Created))})");
        sqlBuilder.Append($"   ELSE COALESCE({contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Modified))}, {contactAlias}.{ contactColumns.GetColumnName(nameof(Contact.Created))}) ");
        sqlBuilder.Append("   END AS PatientMaxModified");
        sqlBuilder.Append($", {testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.TestDetailId))}       AS {nameof(DtoOz7ExportData.AudiologyTestId)}");
        sqlBuilder.Append($", {testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.TestType))}           AS {nameof(DtoOz7ExportData.TestType)}");
        sqlBuilder.Append($", {testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.TestDate))}           AS {nameof(DtoOz7ExportData.TestDate)}");
        sqlBuilder.Append($", {testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.TestObject))}         AS {nameof(DtoOz7ExportData.TestObject)}");
        sqlBuilder.Append($", {testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.LeftEarTestResult))}  AS {nameof(DtoOz7ExportData.LeftEarTestResult)}");
        sqlBuilder.Append($", {testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.RightEarTestResult))} AS {nameof(DtoOz7ExportData.RightEarTestResult)}");
        // TestMaxModified uses the same Modified-else-Created fallback, for the test row alone.
        sqlBuilder.Append($", COALESCE({testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.Modified))}, {testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.Created))}) AS {nameof(DtoOz7ExportData.TestMaxModified)}");

        if (loadFilter.HasFlag(OzLoadFilter.SelectedPatients))
        {
            // Use temporary table.
            //
            sqlBuilder.Append($" FROM {_temporaryTableName} AS {temporaryIdTableAlias}");

            sqlBuilder.Append($" INNER JOIN {patientColumns.Name} AS {patientAlias}");
            // The temporary table column is named with nameof(TemporaryIdTable.PatientId), and
            // this join uses nameof(DtoOz7ExportData.PatientId). Both must produce the same text
            // for the join to resolve.
            sqlBuilder.Append($"    ON {patientAlias}.{patientColumns.GetColumnName(nameof(Patient.Id))} = {temporaryIdTableAlias}.{nameof(DtoOz7ExportData.PatientId)}");
        }
        else
        {
            sqlBuilder.Append($" FROM {patientColumns.Name} AS {patientAlias}");
        }

        // The relation type filter sits in the ON clause, so a patient without a patient-type
        // contact is kept with NULL name columns. Each matching association adds its own row.
        sqlBuilder.Append($" LEFT JOIN {patientContactAssociationColumns.Name} AS {patientContactAssociationAlias}");
        sqlBuilder.Append($"   ON {patientContactAssociationAlias}.{patientContactAssociationColumns.GetColumnName(nameof(PatientContactAssociation.PatientId))} = {patientAlias}.{patientColumns.GetColumnName(nameof(Patient.Id))}");
        sqlBuilder.Append($"  AND {patientContactAssociationAlias}.{patientContactAssociationColumns.GetColumnName(nameof(PatientContactAssociation.RelationToPatient))} = {(int)ContactRelationType.Patient}");

        sqlBuilder.Append($" LEFT JOIN {contactColumns.Name} AS {contactAlias}");
        sqlBuilder.Append($"   ON {contactAlias}.{contactColumns.GetColumnName(nameof(Contact.Id))} = {patientContactAssociationAlias}.{patientContactAssociationColumns.GetColumnName(nameof(PatientContactAssociation.ContactId))}");

        // With this flag the INNER JOIN removes patients that have no test of the listed types,
        // because the type filter is part of the join condition.
        if (loadFilter.HasFlag(OzLoadFilter.ConsiderPatientWithTestsOnly))
        {
            // Join table to suppress patient records without any tests.
            //
            sqlBuilder.Append($" INNER JOIN {testColumns.Name} AS {testAlias}");
        }
        else
        {
            sqlBuilder.Append($" LEFT JOIN {testColumns.Name} AS {testAlias}");
        }
        sqlBuilder.Append($"   ON {testAlias}.{testColumns.GetColumnName(nameof(AudiologyTestInformation.PatientId))} = {patientAlias}.{patientColumns.GetColumnName(nameof(Patient.Id))}");
        // Only the test types that have an Oz7 test code are exported. Because the filter sits in
        // the ON clause, under a LEFT JOIN a patient with other test types is kept, with NULL test
        // columns.
        sqlBuilder.Append($"  AND {testAlias}.{testColumns.GetColumnName(nameof(AudiologyTestInformation.TestType))} IN ({(int)TestTypes.AbrScreening}, {(int)TestTypes.AbrDiagnostic})");

        // A WHERE clause is added only when at least one export-state flag is set; otherwise every
        // joined row is returned.
        if (loadFilter.HasFlag(OzLoadFilter.NewPatients) || loadFilter.HasFlag(OzLoadFilter.ChangedPatients) ||
            loadFilter.HasFlag(OzLoadFilter.NewTests) || loadFilter.HasFlag(OzLoadFilter.ChangedTests))
        {
            var linkPatient = $"{patientAlias}.{ patientColumns.GetColumnName(nameof(Patient.ExportOzDate))}";
            var linkTest = $"{testAlias}.{ testColumns.GetColumnName(nameof(AudiologyTestInformation.ExportOzDate))}";
            sqlBuilder.Append(" WHERE ");

            // The constant named "and" holds " OR ", so the chosen export conditions are
            // alternatives. appendExportCondition is empty before the first condition and the
            // separator after it. For example, NewPatients plus NewTests gives "patient export
            // date IS NULL OR test export date IS NULL".
            const string and = " OR ";
            var appendExportCondition = string.Empty;

            if (loadFilter.HasFlag(OzLoadFilter.NewPatients))
            {
                sqlBuilder.Append($" {appendExportCondition}{linkPatient} IS NULL");
                appendExportCondition = and;
            }

            if (loadFilter.HasFlag(OzLoadFilter.ChangedPatients))
            {
                // This branch adds two conditions, a patient change and a contact change, each
                // compared with the patient export date. When that date is NULL, both comparisons
                // are unknown, so such rows match only through a NewPatients condition.
                sqlBuilder.Append($" {appendExportCondition} COALESCE({patientAlias}.{patientColumns.GetColumnName(nameof(Patient.Modified))}, {patientAlias}.{patientColumns.GetColumnName(nameof(Patient.Created))}) > {linkPatient}");
                sqlBuilder.Append($" OR COALESCE({contactAlias}.{contactColumns.GetColumnName(nameof(Contact.Modified))}, {contactAlias}.{contactColumns.GetColumnName(nameof(Contact.Created))})  > {linkPatient}");
                appendExportCondition = and;
            }

            if (loadFilter.HasFlag(OzLoadFilter.NewTests))
            {
                sqlBuilder.Append($" {appendExportCondition}{linkTest} IS NULL");
                appendExportCondition = and;
            }

            if (loadFilter.HasFlag(OzLoadFilter.ChangedTests))
            {
                // A test whose export date is NULL is not matched here, since the comparison is
                // unknown; NewTests covers that case.
                sqlBuilder.Append($" {appendExportCondition} COALESCE({testAlias}.{testColumns.GetColumnName(nameof(AudiologyTestInformation.Modified))}, {testAlias}.{testColumns.GetColumnName(nameof(AudiologyTestInformation.Created))})  > {linkTest}");
            }
        }
        // SQL Server sorts NULL first in ascending order, so rows without a contact date of birth
        // come first.
        if (loadFilter.HasFlag(OzLoadFilter.Ordered))
        {
            sqlBuilder.Append($" ORDER BY");
            sqlBuilder.Append($"  {contactAlias}.{contactColumns.GetColumnName(nameof(Contact.DateOfBirth))}");
            sqlBuilder.Append($", {testAlias}.{testColumns.GetColumnName(nameof(AudiologyTestInformation.TestDate))}");
        }

        var sqlText = sqlBuilder.ToString();
        var command = databaseStoreService.GetDbCommandCreationService().Create(sqlText, System.Data.CommandType.Text);
        // Every built command is attached to the data store's current transaction or connection
        // before it is returned, as the other command builders do too.
        databaseStoreService.AssignTransactionOrConnection(command);
        return command;
    }

    /// <summary>
    /// Returns a <see cref="IDbCommand"/> to create a new temporary table with splected data to load (Ids only).
    /// </summary>
    ///
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sqlBuilder = new StringBuilder();
        sqlBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
        // The single column is NOT NULL, and with the primary key added next, each ID can appear
        // only once in the table.
        sqlBuilder.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL);");
        // The primary key is named after the table and a new GUID per call, which keeps the
        // constraint name unique across sessions.
        sqlBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)} ASC)");

        var sqlText = sqlBuilder.ToString();
        var command = dataStoreService.GetDbCommandCreationService().Create(sqlText, System.Data.CommandType.Text);
        dataStoreService.AssignTransactionOrConnection(command);
        return command;
    }

    /// <summary>
    /// Called only from the catch path. It logs rather than throws, so a failed drop never replaces
    /// the exception being handled.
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
    /// Returns a <see cref="IDbCommand"/> to drop the temporary table with splected data to load (Ids only).
    /// </summary>
    ///
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sqlBuilder = new StringBuilder();
        // The drop uses the instance's fixed table name, so it removes whatever table the last
        // CREATE on this instance made.
        sqlBuilder.Append($"DROP TABLE {_temporaryTableName};");

        var sqlText = sqlBuilder.ToString();
        var command = dataStoreService.GetDbCommandCreationService().Create(sqlText, System.Data.CommandType.Text);
        dataStoreService.AssignTransactionOrConnection(command);
        return command;
    }

    /// <summary>
    /// Returns a <see cref="IDbCommand"/> to insert the splected data to load with the supplied Id's.
    /// </summary>
    ///
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService,
        IEnumerable<Guid> patientIds)
    {
        // The statement grows as INSERT INTO the table, then SELECT @PatientId0, then UNION ALL
        // SELECT for each further parameter. For three IDs that is @PatientId0 UNION ALL
        // @PatientId1 UNION ALL @PatientId2, all inserted in one round trip.
        var sqlBuilder = new StringBuilder();
        sqlBuilder.Append($"INSERT INTO {_temporaryTableName} " +
            $"([{nameof(TemporaryIdTable.PatientId)}])");

        var parameterList = new List<IDbDataParameter>();
        var parameterIndex = 0;
        // The first separator is a single space, and later ones are UNION ALL. An empty ID list
        // would leave an INSERT with no SELECT, which the caller avoids by skipping empty chunks.
        var and = " ";
        foreach (var patientId in patientIds)
        {
            // The index restarts at 0 for each command, so every chunk uses the names @PatientId0
            // to @PatientId49 at most.
            var parameterName = $"@{nameof(TemporaryIdTable.PatientId)}{parameterIndex++}";
            var parameterValue = dataStoreService.GetDbCommandParameterService()
                .Create(parameterName, patientId, false, DatabaseColumnType.Uniqueidentifier);
            parameterList.Add(parameterValue);

            sqlBuilder.Append($"{and} SELECT {parameterName}");
            and = " UNION ALL ";
        }

        var sqlText = sqlBuilder.ToString();

        var command = dataStoreService.GetDbCommandCreationService().Create(sqlText, System.Data.CommandType.Text);

        foreach (var parameter in parameterList)
        {
            command.Parameters?.Add(parameter);
        }

        dataStoreService.AssignTransactionOrConnection(command);
        return command;
    }
    #endregion

    #region local classes

    /// <summary>
    /// Provides property names of the temporary table.
    /// </summary>
    ///
    private static class TemporaryIdTable
    {
        /// <summary>
        /// Only the name of this property is used, through nameof, as the temporary table column
        /// and the parameter prefix; its value is never read or set here.
        /// </summary>
        public static Guid? PatientId { get; set; }
    }
    #endregion
}
