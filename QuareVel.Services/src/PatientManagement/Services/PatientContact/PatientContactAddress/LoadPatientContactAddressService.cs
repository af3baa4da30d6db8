/*
 * Reads patient contact addresses: one address by its ID, or all addresses of a contact,
 * optionally narrowed by address type, in synchronous and asynchronous forms. Each method fetches
 * the patient-and-tests data store from the factory, calls Start on it, runs the data access read,
 * commits, and returns the result as received. Any failure is rolled back, logged with the
 * requested IDs and rethrown, so a failed read never yields a value. The delete service calls
 * LoadByContact and LoadByContactAsync to find which address to remove.
 */
namespace QuareVel.PatientManagement.Services.PatientContact.PatientContactAddress;

using DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress;
using DataStore.Contracts.Services;
using Logger.Contracts.Services;
using Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Contracts.Services.PatientContact.PatientContactAddress;

/// <see cref="ILoadPatientContactAddressService"/>
internal class LoadPatientContactAddressService : ILoadPatientContactAddressService
{
    #region private members

    /// <summary>
    /// Created from the log factory in the constructor, and written to only when a read throws.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Performs the actual reads; this class only wraps them in the data store's start, commit and
    /// rollback calls.
    /// </summary>
    private readonly ILoadPatientContactAddressDataAccessService _loadPatientContactAddressDataAccessService;

    #endregion

    #region constructor

    public LoadPatientContactAddressService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientContactAddressDataAccessService loadPatientContactAddressDataAccessService)
    {
        // The log factory is used only to create the logger, so it is checked separately and not
        // stored.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPatientContactAddressDataAccessService = loadPatientContactAddressDataAccessService ?? throw new ArgumentNullException(nameof(loadPatientContactAddressDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region public members

    /// <see cref="ILoadPatientContactAddressService.Load"/>
    public ContactAddress Load(Guid contactAddressId)
    {
        // There is no empty-GUID check here; the ID goes straight to data access.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // Start is called here instead of StartTransaction, but the read still ends with
            // Commit on success and Rollback on failure.
            databaseStoreService.Start();

            var contactAddress = _loadPatientContactAddressDataAccessService.LoadPatientContactAddress(contactAddressId);

            databaseStoreService.Commit();

            // The result is returned exactly as data access produced it, with no null check or
            // mapping.
            return contactAddress;
        }
        catch (Exception exception)
        {
            // Every exception type is handled the same way here: no result tuple is built, only
            // rollback, logging and rethrow.
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while loading contact address for contact address ID \"{contactAddressId}\".");

            throw;
        }
    }

    /// <see cref="ILoadPatientContactAddressService.LoadAsync"/>
    public async Task<ContactAddress> LoadAsync(Guid contactAddressId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            // The cancellation token goes only to the data access call; Start and Commit take no
            // token.
            var contactAddress = await _loadPatientContactAddressDataAccessService.LoadPatientContactAddressAsync(contactAddressId, cancellationToken);

            databaseStoreService.Commit();

            return contactAddress;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while loading contact address for contact address ID \"{contactAddressId}\" (async).");

            throw;
        }
    }

    /// <see cref="ILoadPatientContactAddressService.LoadByContact"/>
    public IEnumerable<ContactAddress> LoadByContact(Guid contactId, AddressType? addressType)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            // A null address type is handed to data access unchanged, and the filtering that
            // follows from it is decided there.
            var contactAddresses = _loadPatientContactAddressDataAccessService.LoadPatientContactAddressesByContact(contactId, addressType);

            databaseStoreService.Commit();

            return contactAddresses;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while loading contact adress for contact ID \"{contactId}\" and address type \"{addressType}\".");

            throw;
        }
    }

    /// <see cref="ILoadPatientContactAddressService.LoadByContactAsync"/>
    public async Task<IEnumerable<ContactAddress>> LoadByContactAsync(Guid contactId, AddressType? addressType, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            // Same sequence as LoadByContact, with the awaited read placed between Start and
            // Commit, so a fault in the read reaches the catch before any commit.
            var contactAddresses = await  _loadPatientContactAddressDataAccessService.LoadPatientContactAddressesByContactAsync(contactId, addressType, cancellationToken);

            databaseStoreService.Commit();

            return contactAddresses;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while loading contact adress for contact ID \"{contactId}\" and address type \"{addressType}\" (async).");

            throw;
        }
    }

    #endregion
}
