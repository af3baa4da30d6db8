/*
 * Deletes a single contact row, matched by its Id, from the patient-and-tests data store. The
 * synchronous and asynchronous methods follow the same flow: reject an empty GUID, fetch a started
 * database data-store service, build a DELETE filtered on the contact Id through the private
 * builder, execute it, and demand exactly one affected row. Any other count raises a
 * DataStoreException, which reaches the caller unlogged. Every other exception is logged with the
 * contact ID and rethrown.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

// ReSharper disable once CheckNamespace

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientContact;

/// <summary>
///     Implements the access to the datastore for deleting patient contacts.
/// </summary>
internal class DeletePatientContactDataAccessService : IDeletePatientContactDataAccessService
{
    /// <summary>
    /// Gives each call its own started data-store service; no store is kept between calls.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILogger                         _logger;

    /// <summary>
    ///     Initializes an instance of the <see cref="DeletePatientContactDataAccessService" />.
    /// </summary>
    /// <param name="logFactoryService">A reference to the log-factory service.</param>
    /// <param name="dataStoreFactoryService">A reference to the data-store factory service.</param>
    /// <exception cref="ArgumentNullException">
    ///     Is thrown, if either the parameter <paramref name="logFactoryService" /> or the parameter
    ///     <paramref name="dataStoreFactoryService"/>  is null.
    /// </exception>
    public DeletePatientContactDataAccessService(ILogFactoryService        logFactoryService,
                                                 IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // Checked first, so this argument is named when both arguments are null.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        // Created under the shared logger name and used only when a delete fails.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public void DeletePatientContact(Guid contactId)
    {
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }
        // Obtained before the try block, so a failure to start the store is not logged here.
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            var command      = GetDeletePatientContactCommand(dataStoreService, contactId);
            var rowsAffected = dataStoreService.GetDbCommandExecutionService()
                                               .ExecuteNonQuery(command);
            // Any count other than one is reported as a DataStoreException, including zero when no
            // contact has this Id.
            if (rowsAffected != 1)
            {
                throw new DataStoreException("Patient contact could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            // Reached for every exception whose type is not exactly DataStoreException, including
            // argument exceptions from the command builder.
            _logger.Error(exception, $"Failure while deleting patient contact with contact ID \"{contactId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeletePatientContactAsync(Guid              contactId,
                                                CancellationToken cancellationToken)
    {
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            var command      = GetDeletePatientContactCommand(dataStoreService, contactId);
            var rowsAffected = await dataStoreService.GetDbCommandExecutionService()
                                                     .ExecuteNonQueryAsync(command, cancellationToken);
            // Same single-row rule as the synchronous method. A cancellation through the token is
            // not a DataStoreException, so it is logged before being rethrown.
            if (rowsAffected != 1)
            {
                throw new DataStoreException("Patient contact could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient contact with contact ID \"{contactId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Repeats the argument checks so the builder holds up on its own. It produces a DELETE for
    /// Contact with a single equality condition on Id.
    /// </summary>
    private static IDbCommand GetDeletePatientContactCommand(IProvideDatabaseDataStoreService databaseStoreService,
                                                             Guid                             contactId)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }
        IProvideDataManipulationCommandService<Contact> dataManipulationService = databaseStoreService.GetDataManipulationService<Contact>();
        // The returned service carries the Id filter, so it is assigned back before the command is
        // built.
        dataManipulationService = dataManipulationService.WhereColumnValue(c => c.Id, contactId);
        var command = dataManipulationService.GetDeleteCommand(databaseStoreService);
        return command;
    }
}
