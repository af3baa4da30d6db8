/*
 * Removes rows from the patient-contact association table in the patient-and-tests data store.
 * Rows can be matched by contact and patient together, by contact alone, or by patient and
 * relation type, and each filter has a synchronous and an asynchronous method. Each method rejects
 * empty GUIDs, gets a started database data-store service from the factory, asks the shared
 * private builder for a DELETE command with only the filters it needs, and runs it. The affected
 * row count decides success: exactly one row for the contact-and-patient pair, and at least one
 * for the wider filters; otherwise a DataStoreException is thrown. Other exceptions are logged
 * with the identifiers and rethrown unchanged.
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
///     Implements the access to the datastore for deleting patient contact associations.
/// </summary>
internal class DeletePatientContactAssociationDataAccessService : IDeletePatientContactAssociationDataAccessService
{
    /// <summary>
    /// Hands out the started data store; every method fetches its own service from it instead of
    /// keeping one in a field.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Created once in the constructor under the shared logger name and used only in the catch
    /// blocks.
    /// </summary>
    private readonly ILogger                         _logger;

    /// <summary>
    ///     Initializes an instance of the <see cref="DeletePatientContactAssociationDataAccessService" />.
    /// </summary>
    /// <param name="logFactoryService">A reference to the log-factory service.</param>
    /// <param name="dataStoreFactoryService">A reference to the data-store factory service.</param>
    /// <exception cref="ArgumentNullException">
    ///     Is thrown, if either the parameter <paramref name="logFactoryService" /> or the parameter
    ///     <paramref name="dataStoreFactoryService"/>  is null.
    /// </exception>
    public DeletePatientContactAssociationDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // Checked before the data-store factory, so when both arguments are null the exception
        // names logFactoryService.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        // Runs only after both arguments have passed their null checks.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public void DeletePatientContactAssociation(Guid contactId,
                                                Guid patientId)
    {
        // Validation happens before the data store is fetched, so an empty GUID never starts a
        // store.
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }
        // Fetched outside the try block, so a failure while getting the started store is not
        // logged by this method.
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            // The relation argument is null, so the command filters on contact and patient only.
            var command      = GetDeletePatientContactAssociationCommand(dataStoreService, contactId, patientId, null);
            var rowsAffected = dataStoreService.GetDbCommandExecutionService()
                                               .ExecuteNonQuery(command);
            // A contact-patient pair is expected to name one association row. Zero means nothing
            // matched, for example when the row was already removed, and any larger count is
            // reported the same way.
            if (rowsAffected != 1)
            {
                throw new DataStoreException("Patient contact association could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient contact association with contact ID \"{contactId}\" and patient ID \"{patientId}\".");
            // A bare throw rethrows the original exception with its stack trace intact.
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeletePatientContactAssociationAsync(Guid              patientId,
                                                           Guid              contactId,
                                                           CancellationToken cancellationToken)
    {
        // Parameters arrive as patientId then contactId, and the builder call below still passes
        // each one in its own slot by role.
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            var command      = GetDeletePatientContactAssociationCommand(dataStoreService, contactId, patientId, null);
            // A cancellation through the token surfaces as an exception other than
            // DataStoreException, so it is logged before being rethrown.
            var rowsAffected = await dataStoreService.GetDbCommandExecutionService()
                                                     .ExecuteNonQueryAsync(command, cancellationToken);
            if (rowsAffected != 1)
            {
                throw new DataStoreException("Patient contact association could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient contact association with contact ID \"{contactId}\" and patient ID \"{patientId}\" (async).");
            throw;
        }
    }

    /// <inheritdoc />
    public void DeletePatientContactAssociation(Guid contactId)
    {
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            // Only the contact filter is set, so every association row of this contact is deleted,
            // whatever patient it links to.
            var command      = GetDeletePatientContactAssociationCommand(dataStoreService, contactId, null, null);
            var rowsAffected = dataStoreService.GetDbCommandExecutionService()
                                               .ExecuteNonQuery(command);
            // A contact may be linked to several patients, so any positive count is a success.
            if (rowsAffected < 1)
            {
                throw new DataStoreException("Patient contact association could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient contact association with contact ID \"{contactId}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeletePatientContactAssociationAsync(Guid              contactId,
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
            var command      = GetDeletePatientContactAssociationCommand(dataStoreService, contactId, null, null);
            var rowsAffected = await dataStoreService.GetDbCommandExecutionService()
                                                     .ExecuteNonQueryAsync(command, cancellationToken);
            // Applies the same at-least-one rule as the synchronous contact-only overload.
            if (rowsAffected < 1)
            {
                throw new DataStoreException("Patient contact association could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient contact association with contact ID \"{contactId}\" (async).");
            throw;
        }
    }

    /// <inheritdoc />
    public void DeletePatientContactAssociation(Guid                  patientId,
                                                ContactRelationType contactRelationType)
    {
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            // The contact argument is null, so the command matches every association of this
            // patient that has the given relation.
            var command      = GetDeletePatientContactAssociationCommand(dataStoreService, null, patientId, contactRelationType);
            var rowsAffected = dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            // Several contacts may share the same relation, so any positive count is a success.
            if (rowsAffected < 1)
            {
                throw new DataStoreException("Patient contact association could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient contact association with patient ID \"{patientId}\" and relation \"{contactRelationType}\".");
            throw;
        }
    }

    /// <inheritdoc />
    public async Task DeletePatientContactAssociationAsync(Guid                patientId,
                                                           ContactRelationType contactRelationType,
                                                           CancellationToken   cancellationToken)
    {
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                                                                                                     DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            var command      = GetDeletePatientContactAssociationCommand(dataStoreService, null, patientId, contactRelationType);
            var rowsAffected = await dataStoreService.GetDbCommandExecutionService()
                                                     .ExecuteNonQueryAsync(command, cancellationToken);
            // Applies the same at-least-one rule as the synchronous patient-and-relation overload.
            if (rowsAffected < 1)
            {
                throw new DataStoreException("Patient contact association could not be deleted");
            }
        }
        catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
        {
            _logger.Error(exception, $"Failure while deleting patient contact association with patient ID \"{patientId}\" and relation \"{contactRelationType}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Starts from the data-manipulation service for PatientContactAssociation and adds one
    /// equality filter for each non-null argument, then turns the result into a DELETE command for
    /// the given store. When all three arguments are null, no filter is added.
    /// </summary>
    private static IDbCommand GetDeletePatientContactAssociationCommand(IProvideDatabaseDataStoreService   databaseStoreService,
                                                                        Guid?                              contactId,
                                                                        Guid?                              patientId,
                                                                        ContactRelationType?               contactRelationType)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }
        // Comparing a Guid? with Guid.Empty is false for null, so only a present but empty GUID is
        // rejected. For example, the arguments (null, a patient id, a relation) pass both checks.
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }
        if (patientId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(patientId));
        }
        var dataManipulationService = databaseStoreService.GetDataManipulationService<PatientContactAssociation>();
        // Each WhereColumnValue result is assigned back, so the filters accumulate. For example, a
        // contact id and a patient id give two conditions.
        if (contactId.HasValue)
        {
            dataManipulationService = dataManipulationService.WhereColumnValue(pca => pca.ContactId, contactId);
        }
        if (patientId.HasValue)
        {
            dataManipulationService = dataManipulationService.WhereColumnValue(pca => pca.PatientId, patientId);
        }
        if (contactRelationType.HasValue)
        {
            dataManipulationService = dataManipulationService.WhereColumnValue(pca => pca.RelationToPatient, contactRelationType);
        }
        // The command is produced for the same store that will execute it.
        var command = dataManipulationService.GetDeleteCommand(databaseStoreService);
        return command;
    }
}
