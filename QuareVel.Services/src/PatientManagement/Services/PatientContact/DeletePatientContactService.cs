/*
 * Deletes a patient contact together with its addresses and its patient association inside one
 * data-store transaction, either by contact ID or by patient ID plus relation type, each in a sync
 * and an async form. All four methods follow the same path: check the ID, get the
 * patient-and-tests store, start a transaction, delete each loaded address through the address
 * delete service, then delete the association and the contact row, and commit. An address delete
 * that reports failure causes a rollback, and its message ID is returned to the caller. A
 * DataStoreException becomes a general database failure result, while any other exception is
 * rolled back, logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientContact;
using QuareVel.PatientManagement.Contracts.Services.PatientContact.PatientContactAddress;
using QuareVel.PatientManagement.Model;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PatientManagement.Services.PatientContact;

/// <summary>
/// Results are (success, message ID) tuples: (true, null) after a commit, and (false, id) after a
/// rollback for a reported address failure or a data-store failure.
/// </summary>
internal class DeletePatientContactService : IDeletePatientContactService
{
    /// <summary>
    /// Created in the constructor from the log factory under the component logger name; written to
    /// only for unexpected exceptions, never for DataStoreException or a reported address failure.
    /// </summary>
    private readonly Logger.Contracts.Services.ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Used only by the patient-based overloads, to find the contact to delete.
    /// </summary>
    private readonly ILoadPatientContactService _loadPatientContactService;
    private readonly ILoadPatientContactAddressService _loadPatientContactAddressService;
    /// <summary>
    /// Deletes one address per call and reports (success, message ID); its failure result is passed
    /// through to the caller unchanged.
    /// </summary>
    private readonly IDeletePatientContactAddressService _deletePatientContactAddressService;
    private readonly IDeletePatientContactDataAccessService _deletePatientContactDataAccessService;
    private readonly IDeletePatientContactAssociationDataAccessService _deletePatientContactAssociationDataAccessService;


    public DeletePatientContactService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientContactService loadPatientContactService,
        ILoadPatientContactAddressService loadPatientContactAddressService,
        IDeletePatientContactAddressService deletePatientContactAddressService,
        IDeletePatientContactDataAccessService deletePatientContactDataAccessService,
        IDeletePatientContactAssociationDataAccessService deletePatientContactAssociationDataAccessService)
    {
        // The log factory is only checked here and not stored; the logger it creates at the end of
        // the constructor is kept instead.
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPatientContactService = loadPatientContactService ?? throw new ArgumentNullException(nameof(loadPatientContactService));
        _loadPatientContactAddressService = loadPatientContactAddressService ?? throw new ArgumentNullException(nameof(loadPatientContactAddressService));
        _deletePatientContactAddressService = deletePatientContactAddressService ?? throw new ArgumentNullException(nameof(deletePatientContactAddressService));
        _deletePatientContactDataAccessService = deletePatientContactDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientContactDataAccessService));
        _deletePatientContactAssociationDataAccessService = deletePatientContactAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientContactAssociationDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Deletes one contact by ID. Example: a contact with two addresses leads to two address
    /// deletes, then the association delete, the contact delete and a commit, returning (true,
    /// null).
    /// </summary>
    public (bool, Guid?) DeletePatientContactAndAllItems(Guid contactId)
    {
        // The empty GUID is rejected before any store is fetched, so no transaction is started for
        // it.
        if (contactId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactId));

        // Every call fetches the store from the factory by the patient-and-tests key; each commit
        // and rollback below goes to this instance.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            var patientContactAddresses = _loadPatientContactAddressService.LoadByContact(contactId, null);

            // With no addresses the loop does nothing and the method goes straight to the
            // association and contact deletes.
            foreach (var patientContactAddress in patientContactAddresses)
            {
                var deletePatientContactAddressResults = _deletePatientContactAddressService.DeletePatientContactAddress(patientContactAddress.Id);

                // The first failed address delete stops the loop; Rollback is called and the
                // association and contact deletes are never reached.
                if (!deletePatientContactAddressResults.Item1)
                {
                    databaseStoreService.Rollback();

                    // This return runs inside the try block after an explicit rollback, so neither
                    // catch block runs for it.
                    return (false, deletePatientContactAddressResults.Item2);
                }
            }

            // Reached only after every address delete succeeded; the association is deleted before
            // the contact row.
            _deletePatientContactAssociationDataAccessService.DeletePatientContactAssociation(contactId);
            _deletePatientContactDataAccessService.DeletePatientContact(contactId);

            // Commit is the last step; if it throws, the catch blocks below roll back.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            // Data-store failures become a result instead of an exception and are not logged, so
            // callers must check the returned flag.
            databaseStoreService.Rollback();

            return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            // Any other exception is rolled back, logged with the contact ID and rethrown with its
            // original stack trace.
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while deleting patient contact with contact ID: {contactId}.");

            throw;
        }
    }

    /// <summary>
    /// Async form of the contact-ID overload; the token goes to every load and delete call, and an
    /// exception they throw on cancellation is rolled back, logged and rethrown unless it is a
    /// DataStoreException.
    /// </summary>
    public async Task<(bool, Guid?)> DeletePatientContactAndAllItemsAsync(Guid contactId, CancellationToken cancellationToken)
    {
        if (contactId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(contactId));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            var patientContactAddresses = await _loadPatientContactAddressService.LoadByContactAsync(contactId, default, cancellationToken);

            foreach (var patientContactAddress in patientContactAddresses)
            {
                // Null entries in the loaded list are skipped rather than deleted.
                if (patientContactAddress != default)
                {
                    // The result tuple is deconstructed into named parts; a false Success leads to
                    // a rollback and MessageId is returned unchanged.
                    var (Success, MessageId) = await _deletePatientContactAddressService.DeletePatientContactAddressAsync(patientContactAddress.Id, cancellationToken);

                    if (!Success)
                    {
                        databaseStoreService.Rollback();

                        return (false, MessageId);
                    }
                }
            }

            await _deletePatientContactAssociationDataAccessService.DeletePatientContactAssociationAsync(contactId, cancellationToken);
            await _deletePatientContactDataAccessService.DeletePatientContactAsync(contactId, cancellationToken);

            databaseStoreService.Commit();

            // default is null for Guid?, the same (true, null) result as the sync form.
            return (true, default);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while deleting patient contact with contact ID: {contactId} (async).");

            throw;
        }
    }

    /// <summary>
    /// Deletes at most one contact, the first one loaded for the patient and relation type.
    /// Example: if the patient has no contact of that type, nothing is deleted, the empty
    /// transaction is committed and (true, null) is returned.
    /// </summary>
    public (bool, Guid?) DeletePatientContactAndAllItems(Guid patientId, ContactRelationType contactRelationType)
    {
        if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            // Only the first match is used; any further contacts with the same relation type are
            // left in place.
            var patientContact = _loadPatientContactService.LoadByPatient(patientId, contactRelationType)
                    .FirstOrDefault();

            // A missing contact is not treated as a failure.
            if (patientContact != default)
            {
                var patientContactAddresses = _loadPatientContactAddressService.LoadByContact(patientContact.Id, null);

                foreach (var patientContactAddress in patientContactAddresses)
                {
                    var deletePatientContactAddressResults = _deletePatientContactAddressService.DeletePatientContactAddress(patientContactAddress.Id);

                    if (!deletePatientContactAddressResults.Item1)
                    {
                        databaseStoreService.Rollback();

                        return (false, deletePatientContactAddressResults.Item2);
                    }
                }

                // This association delete also gets the relation type, while the contact-ID
                // overloads pass only the contact ID.
                _deletePatientContactAssociationDataAccessService.DeletePatientContactAssociation(patientContact.Id, contactRelationType);
                _deletePatientContactDataAccessService.DeletePatientContact(patientContact.Id);
            }

            // Committed whether or not a contact was found.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while deleting patient contact with patient ID: {patientId} and contact relation type {contactRelationType}.");

            throw;
        }
    }

    /// <summary>
    /// Async form of the patient-based overload, with the same first-match rule and the same
    /// skipping of null addresses as the other async method.
    /// </summary>
    public async Task<(bool, Guid?)> DeletePatientContactAndAllItemsAsync(Guid patientId, ContactRelationType contactRelationType, CancellationToken cancellationToken)
    {
        if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            // The awaited call is wrapped in parentheses so that FirstOrDefault runs on the loaded
            // collection and not on the task.
            var patientContact = (await _loadPatientContactService.LoadByPatientAsync(patientId, contactRelationType, cancellationToken))
                .FirstOrDefault();

            if (patientContact != default)
            {
                var patientContactAddresses = await _loadPatientContactAddressService.LoadByContactAsync(patientContact.Id, default, cancellationToken);

                foreach (var patientContactAddress in patientContactAddresses)
                {
                    if (patientContactAddress != default)
                    {
                        var (Success, MessageId) = await _deletePatientContactAddressService.DeletePatientContactAddressAsync(patientContactAddress.Id, cancellationToken);

                        if (!Success)
                        {
                            databaseStoreService.Rollback();

                            return (false, MessageId);
                        }
                    }
                }

                await _deletePatientContactAssociationDataAccessService.DeletePatientContactAssociationAsync(patientContact.Id, contactRelationType, cancellationToken);
                await _deletePatientContactDataAccessService.DeletePatientContactAsync(patientContact.Id, cancellationToken);
            }

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while deleting patient contact with patient ID: {patientId} and contact relation type {contactRelationType} (async).");

            throw;
        }
    }
}
