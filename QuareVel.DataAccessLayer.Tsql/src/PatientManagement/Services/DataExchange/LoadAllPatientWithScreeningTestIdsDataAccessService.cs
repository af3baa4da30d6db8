/*
 * Loads, from the patient-and-tests data store, every patient ID paired with the ID of a matching
 * screening or diagnostic test, or with a null test ID when no test matches. Load and LoadAsync
 * both start the data store, make sure the patient and audiology test table schemas have been
 * resolved, build a LEFT JOIN query from those schemas and map the rows into DTOs through the
 * store's entities service. The table schemas are cached in instance fields behind a
 * double-checked lock. Initialize must therefore run before the command builder, which throws if
 * either table is still unset. Failures inside the try blocks are logged and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Dto.AudiologyTestManagement;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using System.Text;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.DataExchange;

internal class LoadAllPatientWithScreeningTestIdsDataAccessService: ILoadAllPatientAndTestIdsDataAccessService
{
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILogger _logger;
    private readonly IProvideSchemaInformationService _schemaInformationService;

    /// <summary>
    /// Both schemas stay null until Initialize runs. GetLoadCandidatesCommand throws
    /// InvalidOperationException if either is still null.
    /// </summary>
    private IDatabaseTable _patientTable;
    private IDatabaseTable _audiologyTestTable;

    /// <summary>
    /// Read outside the lock as a fast path. It is set only after both tables have been assigned.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new();

    public LoadAllPatientWithScreeningTestIdsDataAccessService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        // Resolved by the same data store key that Load and LoadAsync use to start the store, so
        // the schema matches the queried database.
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Loads all patient screening test ids.
    /// </summary>
    /// <returns>
    ///     List of instances of type <see cref="DtoPatientIdWithOptionalAudiologyTestId"/>.
    /// </returns>
    public IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> Load()
    {
        // The store is started outside the try block, so a failure here is not logged by this
        // method.
        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // This call must come before GetLoadCandidatesCommand, which needs both table schemas.
            Initialize();

            IDbCommand dbCommand = GetLoadCandidatesCommand(dataStoreService);
            IProvideEntitiesService<DtoPatientIdWithOptionalAudiologyTestId> entitiesService = dataStoreService.GetEntitiesProviderService<DtoPatientIdWithOptionalAudiologyTestId>();
            IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> loadedEntities = entitiesService.Get(dbCommand);

            return loadedEntities;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading all export candidates for data exchange.");
            throw;
        }
    }

    /// <summary>
    /// Loads all patient ids with optional screening test id.
    /// </summary>
    /// <param name="cancellationToken">
    ///     Instance of <see cref="CancellationToken"/> to finish the task.
    /// </param>
    /// <returns>
    ///     List of instances of type <see cref="DtoPatientIdWithOptionalAudiologyTestId"/>.
    /// </returns>
    public async Task<IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>> LoadAsync(CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            Initialize();

            IDbCommand dbCommand = GetLoadCandidatesCommand(dataStoreService);
            IProvideEntitiesService<DtoPatientIdWithOptionalAudiologyTestId> entitiesService = dataStoreService.GetEntitiesProviderService<DtoPatientIdWithOptionalAudiologyTestId>();
            // The token reaches only the query execution. Starting the store and Initialize are
            // not cancellable.
            IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> loadedEntities = await entitiesService.GetAsync(dbCommand, cancellationToken);

            return loadedEntities;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading all export candidates for data exchange (async).");
            throw;
        }
    }

    /// <summary>
    /// Takes table and column names from the schema lookup, keyed by model property names, instead
    /// of hard-coding them. Each selected column is aliased to a DTO property name, so the patient
    /// Id column comes back AS PatientId and the test TestDetailId column AS AudiologyTestId.
    /// </summary>
    private IDbCommand GetLoadCandidatesCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (_patientTable == null)
        {
            throw new InvalidOperationException($"{nameof(_patientTable)} is undefined");
        }

        if (_audiologyTestTable == null)
        {
            throw new InvalidOperationException($"{nameof(_audiologyTestTable)} is undefined");
        }

        var sqlBuilder = new StringBuilder();

        string patientAlias = "PAT";
        string testAlias = "AT";

        sqlBuilder.Append($"SELECT {patientAlias}.{_patientTable.Columns[nameof(Patient.Id)].Name} as {nameof(DtoPatientIdWithOptionalAudiologyTestId.PatientId)}");
        sqlBuilder.Append($"     , {testAlias}.{_audiologyTestTable.Columns[nameof(AudiologyTestInformation.TestDetailId)].Name} AS {nameof(DtoPatientIdWithOptionalAudiologyTestId.AudiologyTestId)}");
        // Table names are wrapped in brackets. Column names and aliases are inserted unquoted.
        sqlBuilder.Append($" FROM      [{_patientTable.Name}]       AS {patientAlias}");
        sqlBuilder.Append($" LEFT JOIN [{_audiologyTestTable.Name}] AS {testAlias}");
        // The test-type filter sits in the ON clause rather than in a WHERE clause. Non-matching
        // tests are dropped from the join without dropping their patient's row, which a WHERE
        // filter on the joined table would do.
        sqlBuilder.Append($"        ON {testAlias}.{_audiologyTestTable.Columns[nameof(AudiologyTestInformation.PatientId)].Name} = {patientAlias}.{_patientTable.Columns[nameof(Patient.Id)].Name}");
        // A patient with several matching tests yields one row per test, and a patient whose only
        // tests are of other types appears once with a null test ID.
        sqlBuilder.Append($"       AND ({testAlias}.{_audiologyTestTable.Columns[nameof(AudiologyTestInformation.TestType)].Name} IN ({(int)AudiologyScreeningType.ScreeningFull}, {(int)AudiologyScreeningType.ScreeningLight}, {(int)AudiologyScreeningType.ScreeningInconclusive}, {(int)AudiologyScreeningType.DiagnosticInpatient}, {(int)AudiologyScreeningType.DiagnosticOutpatient}, {(int)AudiologyScreeningType.DiagnosticUs}) ");
        // The IS NULL branch also joins test rows that have no test type.
        sqlBuilder.Append($" OR {testAlias}.{_audiologyTestTable.Columns[nameof(AudiologyTestInformation.TestType)].Name} IS NULL)");

        string commandText = sqlBuilder.ToString();

        // The command is created without a transaction or connection. The next call attaches
        // whichever one the started store holds.
        IDbCommand dbCommand = databaseStoreService.GetDbCommandCreationService()
                                                   .Create(commandText, CommandType.Text, transaction: null, connection: null);

        databaseStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    private void Initialize()
    {
        // After the first successful run, later calls return here without taking the lock.
        if (_isInitialized)
        {
            return;
        }

        lock (_initializationLocker)
        {
            // Checked again so that a thread that waited on the lock does not resolve the schemas
            // a second time.
            if (_isInitialized)
            {
                return;
            }

            _patientTable = _schemaInformationService[typeof(Patient)];
            _audiologyTestTable = _schemaInformationService[typeof(AudiologyTestInformation)];

            // If either schema lookup throws, the flag stays false and the next call tries again.
            _isInitialized = true;
        }
    }
}
