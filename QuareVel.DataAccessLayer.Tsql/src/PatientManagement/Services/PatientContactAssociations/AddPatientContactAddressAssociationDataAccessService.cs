/*
 * Stamps a patient contact association with creation and modification times and stores it as a new
 * row in the patient-and-tests data store, either synchronously or asynchronously. Add and
 * AddAsync each get a started database store, set the timestamps on the object passed in, build an
 * INSERT through GetDbCommand and execute it. Any failure after the store is obtained is logged
 * with the patient and contact IDs and then rethrown unchanged.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContactAssociations;

using System;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

using IDbCommand = System.Data.IDbCommand;

internal class AddPatientContactAddressAssociationDataAccessService : IAddPatientContactAssociationDataAccessService
{
    private readonly ILogger _logger;

    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public AddPatientContactAddressAssociationDataAccessService (
        ILogFactoryService logFactoryService,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if ( logFactoryService == null )
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        // logFactoryService is used only here, to create the logger, and is not kept as a field.
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    public void Add (PatientContactAssociation patientContactAssociation)
    {
        // The store is fetched outside the try block, so a failure to obtain it reaches the caller
        // without this method's error log.
        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // An existing Created value is kept, and only the DateTime.MinValue default is
            // replaced with the current time, while Modified is always overwritten. The caller's
            // object is changed in place. Now is read twice, so the two timestamps can differ
            // slightly.
            patientContactAssociation.Created = patientContactAssociation.Created != DateTime.MinValue ? patientContactAssociation.Created : this._dateTimeInformationService.Now;
            patientContactAssociation.Modified = this._dateTimeInformationService.Now;

            var command = GetDbCommand(databaseStoreService, patientContactAssociation);
            // The affected-row count is not inspected, so success means only that no exception was
            // thrown.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
        }
        catch (Exception ex)
        {
            this._logger.Error(ex, $"Failure while storing new patient contact association with patient ID \"{patientContactAssociation.PatientId}\" and contact ID \"{patientContactAssociation.ContactId}\" (sync).");
            // A bare throw rethrows the original exception with its stack trace after logging, so
            // the caller still sees the failure.
            throw;
        }
    }

    public async Task AddAsync (PatientContactAssociation patientContactAssociation, CancellationToken cancellationToken)
    {
        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            patientContactAssociation.Created = patientContactAssociation.Created != DateTime.MinValue ? patientContactAssociation.Created : this._dateTimeInformationService.Now;
            patientContactAssociation.Modified = this._dateTimeInformationService.Now;

            var command = GetDbCommand(databaseStoreService, patientContactAssociation);
            // The token is passed only to the execution call; getting the store and building the
            // command cannot be cancelled.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
        }
        catch (Exception ex)
        {
            this._logger.Error(ex, $"Failure while storing new patient contact association with patient ID \"{patientContactAssociation.PatientId}\" and contact ID \"{patientContactAssociation.ContactId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Checks both inputs for null, then asks the store's data manipulation service for
    /// PatientContactAssociation to generate an INSERT over all columns selected by UseAllColumns,
    /// filled from the entity's values.
    /// </summary>
    private static IDbCommand GetDbCommand (IProvideDatabaseDataStoreService databaseStoreService, PatientContactAssociation patientContactAssociation)
    {
        if ( databaseStoreService == null )
        {
            throw new ArgumentNullException(nameof (databaseStoreService));
        }

        if ( patientContactAssociation == null )
        {
            throw new ArgumentNullException(nameof(patientContactAssociation));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<PatientContactAssociation>();
        var insertCommand           = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, patientContactAssociation);
        return insertCommand;
    }
}
