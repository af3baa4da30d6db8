/*
 * Deletes a patient contact address and its contact-to-address association inside one data store
 * transaction. The address is chosen either directly by address ID or by contact ID and address
 * type. Each of the four public methods, two synchronous and two asynchronous, fetches the
 * patient-and-tests data store from the factory, starts a transaction, deletes the association
 * first and the address second, and then commits. Data store failures are rolled back and returned
 * as a (false, message ID) result, while any other exception is rolled back, logged and rethrown.
 * The contact-based variants first look up the address through the injected load service to learn
 * which address row to remove.
 */
namespace QuareVel.PatientManagement.Services.PatientContact.PatientContactAddress;

using DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress;
using DataStore.Contracts.Model;
using DataStore.Contracts.Services;
using Logger.Contracts.Services;
using Model;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Contracts.Services.PatientContact.PatientContactAddress;

internal class DeletePatientContactAddressService : IDeletePatientContactAddressService
{
    #region private members

    /// <summary>
    /// Built in the constructor from the log factory with the shared logger name, and used only for
    /// failures other than data store exceptions.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Supplies the data store that each call runs its transaction on; the store is looked up again
    /// on every call instead of being kept in a field.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Used only by the contact-and-type overloads to find the ID of the address row to delete.
    /// </summary>
    private readonly ILoadPatientContactAddressService _loadPatientContactAddressService;
    private readonly IDeletePatientContactAddressDataAccessService _deletePatientContactAddressDataAccessService;
    /// <summary>
    /// Removes the link rows between contacts and an address, keyed either by address ID or by
    /// contact ID and address type.
    /// </summary>
    private readonly IDeletePatientContactToContactAddressAssociationDataAccessService _deletePatientContactToContactAddressAssociationDataAccessService;

    #endregion

    #region constructor

    public DeletePatientContactAddressService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientContactAddressService loadPatientContactAddressService,
        IDeletePatientContactAddressDataAccessService deletePatientContactAddressDataAccessService,
        IDeletePatientContactToContactAddressAssociationDataAccessService deletePatientContactToContactAddressAssociationDataAccessService)
    {
        // The log factory is only needed here to build the logger, so it is checked on its own
        // instead of being stored.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPatientContactAddressService = loadPatientContactAddressService ?? throw new ArgumentNullException(nameof(loadPatientContactAddressService));
        _deletePatientContactAddressDataAccessService = deletePatientContactAddressDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientContactAddressDataAccessService));
        _deletePatientContactToContactAddressAssociationDataAccessService = deletePatientContactToContactAddressAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientContactToContactAddressAssociationDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region public members

    /// <see cref="IDeletePatientContactAddressService.DeletePatientContactAddress"/>
    public (bool, Guid?) DeletePatientContactAddress(Guid contactAddressId)
    {
        // An empty GUID is rejected before any store is fetched, so no transaction is ever opened
        // for it.
        if (contactAddressId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        }

        // Transaction start, commit and rollback below all act on this one store instance,
        // obtained under the patient-and-tests key.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            // Both deletes sit in the same transaction, so a failure in either one leads to a
            // rollback instead of a commit.
            _deletePatientContactToContactAddressAssociationDataAccessService.DeletePatientContactToContactAddressAssociation(contactAddressId);
            _deletePatientContactAddressDataAccessService.DeletePatientContactAddress(contactAddressId);

            databaseStoreService.Commit();

            // Success carries no message ID; the Guid slot is filled only on a handled data store
            // failure.
            return (true, null);
        }
        catch (DataStoreException)
        {
            // Data store failures count as expected: they are rolled back and turned into the
            // general database failure ID, with no logging and no rethrow.
            databaseStoreService.Rollback();

            return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            // Any other exception is rolled back, logged with the address ID and rethrown
            // unchanged, so the caller sees the exception rather than a false result.
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while deleting contact adress with contact address ID: {contactAddressId}.");

            throw;
        }
    }

    /// <see cref="IDeletePatientContactAddressService.DeletePatientContactAddressAsync(Guid, CancellationToken)"/>
    public async Task<(bool, Guid?)> DeletePatientContactAddressAsync(Guid contactAddressId, CancellationToken cancellationToken)
    {
        if (contactAddressId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactAddressId));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            // Same flow as the synchronous overload; the token is passed to both deletes, and an
            // OperationCanceledException raised there reaches the general catch, where it is
            // rolled back, logged and rethrown.
            await _deletePatientContactToContactAddressAssociationDataAccessService.DeletePatientContactToContactAddressAssociationAsync(contactAddressId, cancellationToken);
            await _deletePatientContactAddressDataAccessService.DeletePatientContactAddressAsync(contactAddressId, cancellationToken);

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

            _logger.Error(exception, $"Failure while deleting contact adress with contact address ID: {contactAddressId} (async).");

            throw;
        }
    }

    /// <see cref="IDeletePatientContactAddressService.DeletePatientContactAddress(Guid,AddressType)"/>
    public (bool, Guid?) DeletePatientContactAddress(Guid contactId, AddressType addressType)
    {
        // Only the contact ID is checked; the address type is passed on as given.
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            // The lookup can return several addresses of this type, but only the first is kept.
            // The association delete below is keyed by contact and type, while the address delete
            // removes only this first address's row.
            var contactAddress = _loadPatientContactAddressService.LoadByContact(contactId, addressType).FirstOrDefault();

            // When the contact has no address of this type, nothing is deleted, yet the
            // transaction is still committed and (true, null) is returned, so repeating the call
            // also succeeds.
            if (contactAddress != null)
            {
                // Unlike the address-ID overload, the association is removed by contact ID and
                // address type, not by the address ID.
                _deletePatientContactToContactAddressAssociationDataAccessService.DeletePatientContactToContactAddressAssociation(contactId,  addressType);
                _deletePatientContactAddressDataAccessService.DeletePatientContactAddress(contactAddress.Id);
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

            _logger.Error(exception, $"Failure while deleting contact adress with contact ID: {contactId} and address type {addressType}.");

            throw;
        }
    }

    /// <see cref="IDeletePatientContactAddressService.DeletePatientContactAddressAsync(Guid,AddressType,CancellationToken)"/>
    public async Task<(bool, Guid?)> DeletePatientContactAddressAsync(Guid contactId, AddressType addressType, CancellationToken cancellationToken)
    {
        if (contactId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(contactId));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            // The async lookup is awaited before FirstOrDefault is applied, so the first-address
            // rule and the success path for an empty result match the synchronous overload.
            var contactAddress = (await _loadPatientContactAddressService.LoadByContactAsync(contactId, addressType, cancellationToken)).FirstOrDefault();

            if (contactAddress != null)
            {

                await _deletePatientContactToContactAddressAssociationDataAccessService.DeletePatientContactToContactAddressAssociationAsync(
                    contactId,
                    addressType,
                    cancellationToken);
                await _deletePatientContactAddressDataAccessService.DeletePatientContactAddressAsync(contactAddress.Id, cancellationToken);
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

            _logger.Error(exception, $"Failure while deleting contact adress with contact ID: {contactId} and address type {addressType}.");

            throw;
        }
    }

    #endregion
}
