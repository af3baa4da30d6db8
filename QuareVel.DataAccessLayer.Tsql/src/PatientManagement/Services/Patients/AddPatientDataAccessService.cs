/*
 * Inserts a new Patient row into the data store registered under the patient-and-tests key. Add
 * and AddAsync follow the same steps. Each gets the started database store, fills in missing
 * identity and timestamp values on the patient, builds an insert command over all mapped columns
 * through GetDbCommand, and runs it as a non-query. Any exception inside the try block is logged
 * with the patient ID and rethrown unchanged. The fields are only set in the constructor, so calls
 * share no per-call state on the instance.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Patients;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.PatientManagement.Model;

/// <summary>
///     The class represents the service that provides <see cref="Patient" />
///     add functionality.
/// </summary>
/// <remarks>
///     <para>
///         This class is thread-safe.
///     </para>
/// </remarks>
/// <threadsafety static="true" instance="true" />
internal class AddPatientDataAccessService : IAddPatientDataAccessService
{
    /// <summary>
    /// Created from the log factory in the constructor and used only to record failures before they
    /// are rethrown.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Source of the current time for the Created fallback and the Modified stamp.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public AddPatientDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is not stored, only used once below to create the logger, so it gets its
        // own null check instead of a null-coalescing throw.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dateTimeInformationService = dateTimeInformationService ?? throw new System.ArgumentNullException(nameof(dateTimeInformationService));
        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region IAddPatientDataAccessService

    /// <inheritdoc cref="IAddPatientDataAccessService.Add" />
    public void Add(Patient patient)
    {
        // Obtained before the try block, so an exception while getting the data store is not
        // logged by this method.
        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // An ID of Guid.Empty is replaced by a new GUID, and any other ID is inserted as
            // given. These assignments must run before GetDbCommand, because the insert command
            // takes its values from the patient object.
            patient.Id = patient.Id != System.Guid.Empty ? patient.Id : System.Guid.NewGuid();
            // Created is only filled while it still holds DateTime.MinValue, so a caller-supplied
            // creation time is kept.
            patient.Created = patient.Created != System.DateTime.MinValue ? patient.Created : this._dateTimeInformationService.Now;
            // Modified is always overwritten. Now is read a second time here, so Created and
            // Modified can differ slightly when both are set in one call.
            patient.Modified = this._dateTimeInformationService.Now;

            IDbCommand dbCommand = GetDbCommand(databaseStoreService, patient);

            IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();
            // The returned row count is not inspected on insert; only an exception signals
            // failure.
            dbCommandExecutionService.ExecuteNonQuery(dbCommand);
        }
        catch (Exception e)
        {
            this._logger.Error(e, $"Failure while storing new patient with ID \"{patient.Id}\" (sync).");
            // A bare throw rethrows the same exception object with its original stack trace.
            throw;
        }
    }

    /// <inheritdoc cref="IAddPatientDataAccessService.AddAsync" />
    public async Task AddAsync(Patient patient, CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            patient.Id = patient.Id != System.Guid.Empty ? patient.Id : System.Guid.NewGuid();
            patient.Created = patient.Created != System.DateTime.MinValue ? patient.Created : this._dateTimeInformationService.Now;
            patient.Modified = this._dateTimeInformationService.Now;

            IDbCommand dbCommand = GetDbCommand(databaseStoreService, patient);

            IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();
            // Same steps as Add; only this execution step receives the cancellation token, not the
            // store lookup or the command building.
            await dbCommandExecutionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);
        }
        catch (Exception e)
        {
            this._logger.Error(e, $"Failure while storing new patient with ID \"{patient.Id}\" (async).");
            throw;
        }
    }

    #endregion

    #region private methods

    /// <summary>
    ///     Gets an ADO.NET database command to add a <see cref="Patient" />.
    /// </summary>
    /// <param name="databaseStoreService">A <see cref="IProvideDatabaseDataStoreService" /> implementation.</param>
    /// <param name="patient">The patient to add.</param>
    /// <returns>An <see cref="IDbCommand" /> that can be used to add the given patient.</returns>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="databaseStoreService" /> is <see langword="null" />.
    ///     <para>-or-</para>
    ///     <para><paramref name="patient" /> is <see langword="null" />.</para>
    /// </exception>
    private static System.Data.IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Patient patient)
    {
        if (databaseStoreService == null)
        {
            throw new System.ArgumentNullException(nameof(databaseStoreService));
        }

        if (patient == null)
        {
            throw new System.ArgumentNullException(nameof(patient));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<Patient>();
        // UseAllColumns takes every mapped Patient column, so the Id, Created and Modified values
        // set by the caller are all written by the insert.
        System.Data.IDbCommand result = dataManipulationService
            .UseAllColumns()
            .GetInsertCommand(databaseStoreService, patient);
        return result;
    }

    #endregion
}
