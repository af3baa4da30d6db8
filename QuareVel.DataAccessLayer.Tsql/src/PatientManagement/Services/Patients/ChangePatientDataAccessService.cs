/*
 * Updates an existing Patient row with an optimistic concurrency check: the update only matches a
 * row whose ID and previously stored Modified value both still match. Change and ChangeAsync
 * capture the old Modified value and stamp a new one. They then build the update through
 * GetDbCommand, run it, and pass the affected-row count to ThrowExceptionIfUpdateFailed. When no
 * row is affected, the concurrency detection service decides between a concurrency exception and a
 * missing-record exception. Other failures are logged with the patient ID and rethrown.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Patients;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.PatientManagement.Model;

/// <summary>
///     The class represents the service that provides <see cref="Patient" />
///     data change functionality.
/// </summary>
/// <remarks>
///     <para>
///         This class is thread-safe.
///     </para>
/// </remarks>
/// <threadsafety static="true" instance="true" />
internal class ChangePatientDataAccessService : IChangePatientDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Consulted only when an update touches no rows, to tell a record changed by someone else from
    /// a record that is not there.
    /// </summary>
    private readonly IProvideUniqueEntityConcurrencyDetectionService<Patient> _concurrencyCheckService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    public ChangePatientDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideUniqueEntityConcurrencyDetectionService<Patient> concurrencyCheckService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        // Only used to create the logger and not stored, hence the separate check.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        this._concurrencyCheckService = concurrencyCheckService ?? throw new System.ArgumentNullException(nameof(concurrencyCheckService));
        this._dateTimeInformationService = dateTimeInformationService ?? throw new System.ArgumentNullException(nameof(dateTimeInformationService));
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region IChangePatientDataAccessService

    /// <inheritdoc cref="IChangePatientDataAccessService.Change" />
    public void Change(Patient patient)
    {
        if (patient == null)
        {
            throw new ArgumentNullException(nameof(patient));
        }

        // Obtained before the try block, so exceptions from getting the data store are not logged
        // here.
        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // The Modified value the patient was loaded with is kept before it is overwritten,
            // because it becomes the WHERE condition. Example: the patient was loaded with
            // Modified 10:00 and another writer saved at 10:05. WHERE Modified = 10:00 then
            // matches nothing, and affectedRecords is 0.
            DateTime concurrencyCheckDate = patient.Modified;
            // The new stamp is written into the patient object, so it is part of the SET values.
            // It stays on the object even when the update then fails.
            patient.Modified = this._dateTimeInformationService.Now;

            IDbCommand dbCommand = GetDbCommand(databaseStoreService, patient, concurrencyCheckDate);

            IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();
            int affectedRecords = dbCommandExecutionService.ExecuteNonQuery(dbCommand);
            // Exactly one affected row counts as success; any other count ends in an exception
            // from this call.
            this.ThrowExceptionIfUpdateFailed(patient, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            this._logger.Error(e, $"Failure while updating patient with ID \"{patient.Id}\" (sync).");
            throw;
        }
    }

    /// <inheritdoc cref="IChangePatientDataAccessService.ChangeAsync" />
    public async Task ChangeAsync(Patient patient, CancellationToken cancellationToken)
    {
        if (patient == null)
        {
            throw new ArgumentNullException(nameof(patient));
        }

        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            DateTime concurrencyCheckDate = patient.Modified;
            patient.Modified = this._dateTimeInformationService.Now;

            IDbCommand dbCommand = GetDbCommand(databaseStoreService, patient, concurrencyCheckDate);

            IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();
            // Same flow as Change; only the command execution and nothing after it receives the
            // cancellation token.
            int affectedRecords = await dbCommandExecutionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);
            this.ThrowExceptionIfUpdateFailed(patient, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            this._logger.Error(e, $"Failure while updating patient with ID \"{patient.Id}\" (async).");
            throw;
        }
    }

    #endregion

    #region private methods

    /// <summary>
    ///     Gets an ADO.NET database command to change a <see cref="Patient" />.
    /// </summary>
    /// <param name="databaseStoreService">A <see cref="IProvideDatabaseDataStoreService" /> implementation.</param>
    /// <param name="patient">The patient to change.</param>
    /// <param name="concurrencyCheckDate">The concurrency check date.</param>
    /// <returns>An <see cref="IDbCommand" /> that can be used to change the given patient.</returns>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="databaseStoreService" /> is <see langword="null" />.
    ///     <para>-or-</para>
    ///     <para><paramref name="patient" /> is <see langword="null" />.</para>
    /// </exception>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Patient patient, DateTime? concurrencyCheckDate)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (patient == null)
        {
            throw new ArgumentNullException(nameof(patient));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<Patient>();
        // Id and Created are left out of the SET list, so they never change on update. Id and the
        // old Modified value form the WHERE clause that carries the concurrency check.
        IDbCommand result = dataManipulationService
            .UseAllColumns()
            .IgnoreColumn(s => s.Id)
            .IgnoreColumn(u => u.Created)
            .WhereColumnValue(u => u.Id, patient.Id)
            .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
            .GetUpdateCommand(databaseStoreService, patient);

        return result;
    }

    /// <summary>
    ///     Throws an exception if the patient update failed.
    /// </summary>
    /// <param name="patient">The patient that was subject of the failed update process.</param>
    /// <param name="affectedRecords">The number of records that were affected by the last update operation.</param>
    /// <param name="concurrencyCheckDate">The value that was used in the concurrency check.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="affectedRecords" /> is less than zero.</exception>
    /// <exception cref="DataStoreConcurrencyException"><paramref name="affectedRecords" /> is zero.</exception>
    private void ThrowExceptionIfUpdateFailed(Patient patient, int affectedRecords, DateTime concurrencyCheckDate)
    {
        // A negative count is rejected as an invalid argument, and 0 or more than 1 are update
        // failures. Exactly 1 returns without action.
        if (affectedRecords < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(affectedRecords));
        }
        else if (affectedRecords == 0)
        {
            Exception exception;
            // The detection service is asked against the same data store key whether the record
            // exists in a state other than the one loaded; its answer picks the exception type.
            if (this._concurrencyCheckService.HasConcurrencyIssue(patient, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests))
            {
                exception = new DataStoreConcurrencyException();
            }
            else
            {
                exception = new DataStoreException("The record that shall be updated doesn't exist.");
            }

            // Logged here because the callers' catch filter lets these two exact types through
            // without logging.
            this._logger.Error(exception);
            throw exception;
        }
        else if (affectedRecords > 1)
        {
            // No log entry is written here, and the callers' filter also skips DataStoreException,
            // so this case leaves this class unlogged.
            throw new DataStoreException("Multiple records have been updated instead of one record only!");
        }
    }

    #endregion
}
