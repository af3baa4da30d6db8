/*
 * Finds the ids of patients whose screening consent column holds the value 2 and who have at least
 * one audiology test row. The constructor resolves a schema service and wraps the patient and test
 * table lookups in Lazy values, so table metadata is first read when a command is built. Get and
 * GetAsync each obtain a started data store and let GetDbCommand build a parameterized grouped
 * join. They run that join through an entities provider for the private row type and return the
 * projected ids as a list. Failures are logged and rethrown.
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
using QuareVel.AudiologyTestManagement.Model;
using Contracts.Services.PatientManagement.Maintenance.I26563;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using DataStore.Contracts.Services;
using IoC.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using Model;

/// <summary>
/// <para>Data-access service to load all patients which fulfill the following criteria:</para>
/// <para>- no screening consent</para>
/// <para>- have screening tests</para>
/// </summary>
/// <seealso cref="ILoadPatientWithScreeningConsentNoButTestsDataAccessService" />
internal class LoadPatientsWithScreeningConsentNoAndTestsDataAccessService :
    ILoadPatientWithScreeningConsentNoButTestsDataAccessService
{
    #region Private fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Lazy defers both schema lookups until a query is built, so construction reads no table
    /// metadata; each lookup then runs at most once per instance and is cached.
    /// </summary>
    private readonly Lazy<IDatabaseTable> _lazyPatientTable;
    private readonly Lazy<IDatabaseTable> _lazyAudiologyTestTable;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadPatientsWithScreeningConsentNoAndTestsDataAccessService"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="logFactoryService"/> is null.
    /// <para>- or -</para>
    /// <para><paramref name="dataStoreFactoryService"/> is null.</para></exception>
    public LoadPatientsWithScreeningConsentNoAndTestsDataAccessService(
        ILogFactoryService logFactoryService, ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService =
            dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);

        // Resolved once here and captured by both Lazy factories below, which read it on first
        // access.
        IProvideSchemaInformationService schemaInformationService =
            typeResolverService.Resolve<IProvideSchemaInformationService>(Signatures.DataStorePatientAndTests);

        _lazyPatientTable = new Lazy<IDatabaseTable>(() =>
            schemaInformationService[typeof(Patient)]);
        _lazyAudiologyTestTable = new Lazy<IDatabaseTable>(() =>
            schemaInformationService[typeof(AudiologyTestInformation)]);
    }

    #region ILoadPatientWithScreeningConsentNoButTestsDataAccessService

    /// <summary>
    /// Gets a list of ids of all screening consent no patients with tests.
    /// </summary>
    /// <returns>List of patient ids.</returns>
    public IEnumerable<Guid> Get()
    {
        // A store is fetched on every call instead of being kept in a field, and the command built
        // below is bound to this store before it runs.
        IProvideDatabaseDataStoreService databaseStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);

        IEnumerable<Guid> screeningConsentPatientIds;

        try
        {
            IDbCommand dbCommand = this.GetDbCommand(databaseStoreService);
            IEnumerable<PatientsWithScreeningConsentNoButTests>
                screeningPatientIds = databaseStoreService.GetEntitiesProviderService<PatientsWithScreeningConsentNoButTests>().Get(dbCommand);

            // ToList materializes the ids inside the try, so an error raised while reading rows is
            // logged here instead of surfacing later at the caller.
            screeningConsentPatientIds = screeningPatientIds.Select(qr => qr.PatientId).ToList();
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading patients with screening consent no but do have screening tests. (sync).");
            throw;
        }

        return screeningConsentPatientIds;
    }

    /// <summary>
    /// Gets a list of ids of all screening consent no patients with tests.
    /// </summary>
    /// <param name="cancellationToken">An optional token to cancel the asynchronous operation.</param>
    /// <returns>List of patient ids.</returns>
    public async Task<IEnumerable<Guid>> GetAsync(CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService databaseStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);

        IEnumerable<Guid> screeningPatientIds;

        try
        {
            IDbCommand dbCommand = this.GetDbCommand(databaseStoreService);
            IEnumerable<PatientsWithScreeningConsentNoButTests>
                screeningPatients = await databaseStoreService.GetEntitiesProviderService<PatientsWithScreeningConsentNoButTests>()
                .GetAsync(dbCommand, cancellationToken);

            // Unlike Get, rows that come back null are skipped before the ids are projected.
            screeningPatientIds = screeningPatients
                .Where(qr => qr != null)
                .Select(qr => qr.PatientId)
                .ToList();
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading patients with screening consent no but do have screening tests. (async).");
            throw;
        }

        return screeningPatientIds;
    }

    #endregion

    #region Private helper methods

    private IDbCommand GetDbCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        if (dataStoreService == null)
        {
            throw new ArgumentNullException(nameof(dataStoreService));
        }

        // The name comes from the property name and gives @ScreeningConsent; the WHERE clause
        // below uses the same constant, so both stay in step.
        const string parameterNameScreeningConsent = $"@{nameof(Patient.ScreeningConsent)}";
        // The consent value 2 is passed as an Int input parameter rather than written into the SQL
        // text.
        IDbDataParameter dataParameter = dataStoreService.GetDbCommandParameterService().Create(
            parameterNameScreeningConsent, 2, false, DatabaseColumnType.Int, parameterDirection: ParameterDirection.Input);

        IDbDataParameter[] dbParameters = [dataParameter];

        StringBuilder sqlBuilder = new StringBuilder();

        const string patientTableAlias = "PAT";
        const string audiologyTestTableAlias = "AT";

        sqlBuilder.Append("SELECT");
        // Column aliases are taken from the row class via nameof, so renaming PatientId or Tests
        // there also renames the result columns.
        sqlBuilder.Append($" {patientTableAlias}.{_lazyPatientTable.Value.Columns[nameof(Patient.Id)].Name} AS {nameof(PatientsWithScreeningConsentNoButTests.PatientId)}");
        sqlBuilder.Append($",COUNT(*) AS {nameof(PatientsWithScreeningConsentNoButTests.Tests)}");
        sqlBuilder.Append($"       FROM {_lazyPatientTable.Value.Name}  AS {patientTableAlias}");
        // The inner join drops patients without any test row; COUNT(*) then counts tests per
        // patient, e.g. a patient with three tests yields one row with Tests = 3.
        sqlBuilder.Append($" INNER JOIN {_lazyAudiologyTestTable.Value.Name} AS {audiologyTestTableAlias}");
        sqlBuilder.Append($"         ON {audiologyTestTableAlias}.{_lazyAudiologyTestTable.Value.Columns[nameof(AudiologyTestInformation.PatientId)].Name} = {patientTableAlias}.{_lazyPatientTable.Value.Columns[nameof(Patient.Id)].Name}");
        sqlBuilder.Append($"      WHERE {patientTableAlias}.{_lazyPatientTable.Value.Columns[nameof(Patient.ScreeningConsent)].Name} = {parameterNameScreeningConsent}");
        // Grouping by patient id returns each qualifying patient once, so the returned ids contain
        // no duplicates.
        sqlBuilder.Append($"   GROUP BY {patientTableAlias}.{_lazyPatientTable.Value.Columns[nameof(Patient.Id)].Name}");

        string sql = sqlBuilder.ToString();
        IDbCommand command =
            dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null, dbParameters);

        dataStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    #endregion

    /// <summary>
    /// Row shape of the query result; both Get methods read only PatientId, while the query fills
    /// Tests with the per-patient count.
    /// </summary>
    private class PatientsWithScreeningConsentNoButTests
    {
        public Guid PatientId { get; set; }
        public int Tests { get; set; }
    }
}
