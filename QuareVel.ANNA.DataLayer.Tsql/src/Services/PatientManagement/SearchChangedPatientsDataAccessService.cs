namespace QuareVel.ANNA.DataLayer.Tsql.Services.PatientManagement;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AdoNetCore.Contracts.Services.DataStore;
using AdoNetCore.Contracts.Services.DML;
using Contracts.Services.PatientManagement;
using DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using Logger.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.PatientManagement.Model;
using Model;

/// <summary>Service for searching changes patients.</summary>
/// <seealso cref="ISearchChangedPatientsDataAccessService" />
internal class SearchChangedPatientsDataAccessService :
    ISearchChangedPatientsDataAccessService
{
    #region Private fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructor

    /// <summary>Initializes a new instance of the <see cref="SearchChangedPatientsDataAccessService"/> class.</summary>
    /// <exception cref="ArgumentNullException"><paramref name="logFactoryService"/> is null.
    /// <para>-or-</para>
    /// <para><paramref name="dataStoreFactoryService"/> is null.</para></exception>
    public SearchChangedPatientsDataAccessService(
        ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // Guarded before the logger is created, so a null store factory fails in the constructor
        // rather than on first search.
        _dataStoreFactoryService = dataStoreFactoryService
            ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region ISearchChangedPatientsDataAccessService

    /// <summary>Searches the ids of all changed patients.</summary>
    /// <param name="startDate">Optional start date of the period of modification.</param>
    /// <param name="endDate">Optional end date of the period of modification.</param>
    /// <param name="includeWorkListPatients">If <c>true</c> patients from the working list are included, otherwise not.</param>
    /// <returns>List of Ids of the patients.</returns>
    public IEnumerable<Guid> Search(DateTime? startDate, DateTime? endDate, bool includeWorkListPatients)
    {
        // The store is started outside the try block, so a failure to start it is not logged here.
        IProvideDatabaseDataStoreService databaseStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);

        HashSet<Guid> patientIds;

        try
        {
            IDbCommand dbCommand = this.GetChangedPatientDbCommand(databaseStoreService, startDate, endDate, includeWorkListPatients);
            IEnumerable<Guid> ids = databaseStoreService
                .GetSimpleEntitiesProviderService<Guid>()
                .Get(dbCommand);

            // The LEFT JOIN to the tests yields one row per test, so a patient with several tests
            // returns the same id several times; the set removes the duplicates.
            patientIds = new HashSet<Guid>(ids);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading changed patients.");
            throw;
        }

        return patientIds;
    }

    /// <summary>Gets all changed patients asynchronously.</summary>
    /// <param name="startDate">Optional start date of the period of modification.</param>
    /// <param name="endDate">Optional end date of the period of modification.</param>
    /// <param name="includeWorkListPatients">If <c>true</c> patients from the working list are included, otherwise not.</param>
    /// <param name="cancellationToken">A token that can be use to cancel the operation. This parameter is optional.</param>
    /// <returns>List of Ids of the patients.</returns>
    public async Task<IEnumerable<Guid>> SearchAsync(
        DateTime? startDate, DateTime? endDate, bool includeWorkListPatients,
        CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService databaseStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);

        HashSet<Guid> patientIds;

        try
        {
            IDbCommand dbCommand = this.GetChangedPatientDbCommand(databaseStoreService, startDate, endDate, includeWorkListPatients);
            IEnumerable<Guid> ids = await databaseStoreService
                .GetSimpleEntitiesProviderService<Guid>()
                .GetAsync(dbCommand, cancellationToken);

            // The LEFT JOIN to the tests yields one row per test; the set keeps each patient id
            // once.
            patientIds = new HashSet<Guid>(ids);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading changed patients (async).");
            throw;
        }

        return patientIds;
    }

    /// <summary>Gets the changed patient ids.</summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <param name="startDate">Optional start date of the period of modification.</param>
    /// <param name="endDate">Optional end date of the period of modification.</param>
    /// <param name="includeWorkListPatients">If <c>true</c> patients from the working list are included, otherwise not.</param>
    /// <returns>Database command same to select patient ids of all changed patients</returns>
    private IDbCommand GetChangedPatientDbCommand(
        IProvideDatabaseDataStoreService databaseStoreService, DateTime? startDate, DateTime? endDate,
        bool includeWorkListPatients)
    {
        IProvideDataManipulationCommandService<Patient> patientDataManipulation =
            databaseStoreService.GetDataManipulationService<Patient>();
        IDatabaseTable patientTable = patientDataManipulation.GetSchema();
        string patientsAlias = "PAT";

        IProvideDataManipulationCommandService<AudiologyTestInformation> audiologyTestDataManipulation =
            databaseStoreService.GetDataManipulationService<AudiologyTestInformation>();
        IDatabaseTable audiologyTestTable = audiologyTestDataManipulation.GetSchema();
        string audiologyTestsAlias = "ATI";

        IProvideDataManipulationCommandService<PatientScreeningInformation> patientScreeningInformationDataManipulation =
            databaseStoreService.GetDataManipulationService<PatientScreeningInformation>();
        IDatabaseTable patientScreeningInformationTable = patientScreeningInformationDataManipulation.GetSchema();
        string patientScreeningInformationAlias = "PSI";

        string firstSeparator = string.Empty;
        const string secondSeparator = " OR ";

        // Unused placeholders in the WHERE clause stay unbound, so a parameter is added only when
        // its date has a value.
        List<IDbDataParameter> dbParameters = [];
        // The LEFT JOIN keeps patients without tests, since their own Modified date can still
        // match. The INNER JOIN drops patients that have no screening information row.
        StringBuilder sqlBuilder = new StringBuilder()
            .Append($"SELECT {patientsAlias}.{patientTable.GetColumnName(nameof(Patient.Id))}")
            .Append($"  FROM {patientTable.Name} AS {patientsAlias}")
            .Append($" LEFT JOIN {audiologyTestTable.Name} {audiologyTestsAlias}")
            .Append($"        ON {audiologyTestsAlias}.{audiologyTestTable.GetColumnName(nameof(AudiologyTestInformation.PatientId))} = {patientsAlias}.{patientTable.GetColumnName(nameof(Patient.Id))}")
            .Append($" INNER JOIN {patientScreeningInformationTable.Name} {patientScreeningInformationAlias}")
            .Append($"        ON {patientScreeningInformationAlias}.{patientScreeningInformationTable.GetColumnName(nameof(PatientScreeningInformation.Id))} = {patientsAlias}.{patientTable.GetColumnName(nameof(Patient.Id))}")
            .Append(" WHERE ");

        // If no date is given and the working list is excluded, the WHERE clause gets a condition
        // that matches no row at the end, since no other condition is added.
        if (startDate.HasValue || endDate.HasValue)
        {
            DateTime? lowerDate = startDate;
            DateTime? upperDate = endDate;
            // Swapped dates give the same range: start 10 March and end 1 March become BETWEEN 1
            // March AND 10 March. The comparison is false when either date is null, so a single
            // date is never swapped.
            if (startDate > endDate)
            {
                lowerDate = endDate;
                upperDate = startDate;
            }

            string startDateParameterName = "@WhereStartDate";
            if (lowerDate.HasValue)
            {
                IDbDataParameter dataParameter =
                    databaseStoreService.GetDbCommandParameterService().Create(
                        startDateParameterName, lowerDate, false, DatabaseColumnType.DateTime, parameterDirection: ParameterDirection.Input);
                dbParameters.Add(dataParameter);
            }

            string endDateParameterName = "@WhereEndDate";
            if (upperDate.HasValue)
            {
                IDbDataParameter dataParameter =
                    databaseStoreService.GetDbCommandParameterService().Create(
                        endDateParameterName, upperDate, false, DatabaseColumnType.DateTime, parameterDirection: ParameterDirection.Input);
                dbParameters.Add(dataParameter);
            }

            sqlBuilder.Append("(");

            // The branches test the original arguments, but swapping only happens when both are
            // set, so each branch uses the same parameters that were added above.
            if (startDate != null && endDate != null)
            {
                // BETWEEN includes both ends, so a modification at exactly the end date still
                // matches.
                sqlBuilder.Append($" {patientsAlias}.{patientTable.GetColumnName(nameof(Patient.Modified))} BETWEEN {startDateParameterName} AND {endDateParameterName}");
                sqlBuilder.Append($" OR {audiologyTestsAlias}.{audiologyTestTable.GetColumnName(nameof(AudiologyTestInformation.Modified))} BETWEEN {startDateParameterName} AND {endDateParameterName}");
            }
            else if (startDate != null)
            {
                sqlBuilder.Append($" {patientsAlias}.{patientTable.GetColumnName(nameof(Patient.Modified))} >= {startDateParameterName}");
                sqlBuilder.Append($" OR {audiologyTestsAlias}.{audiologyTestTable.GetColumnName(nameof(AudiologyTestInformation.Modified))} >= {startDateParameterName}");
            }
            else
            {
                sqlBuilder.Append($" {patientsAlias}.{patientTable.GetColumnName(nameof(Patient.Modified))} <= {endDateParameterName}");
                sqlBuilder.Append($" OR {audiologyTestsAlias}.{audiologyTestTable.GetColumnName(nameof(AudiologyTestInformation.Modified))} <= {endDateParameterName}");
            }

            // Only after a date condition does the working-list condition need a leading OR; if
            // there is no date condition, it follows WHERE directly.
            firstSeparator = secondSeparator;
            sqlBuilder.Append(")");
        }

        if (includeWorkListPatients)
        {
            const string includeFromWorkingListName = "@WhereIncludeWorkListPatients";
            IDbDataParameter dataParameter = databaseStoreService.GetDbCommandParameterService().Create(
                includeFromWorkingListName, true, false, DatabaseColumnType.Boolean, parameterDirection: ParameterDirection.Input);
            dbParameters.Add(dataParameter);

            // With no date condition the separator is empty, so this produces "WHERE  (...)".
            sqlBuilder.Append($"{firstSeparator} (");
            sqlBuilder.Append($" {patientScreeningInformationAlias}.{patientScreeningInformationTable.GetColumnName(nameof(PatientScreeningInformation.IsOnWorkingList))} = {includeFromWorkingListName}");
            sqlBuilder.Append(")");
        }
        else if (firstSeparator.Length == 0)
        {
            sqlBuilder.Append("1 = 0");
        }

        string sql = sqlBuilder.ToString();

        IDbCommand dbCommand = databaseStoreService.GetDbCommandCreationService().Create(
            sql, CommandType.Text, null, null, [.. dbParameters]);

        databaseStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    #endregion
}
