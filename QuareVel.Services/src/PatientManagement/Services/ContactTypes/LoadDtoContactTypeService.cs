namespace QuareVel.PatientManagement.Services.ContactTypes;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Contracts.Services;
using Contracts.Services.ContactTypes;
using DataAccessLayer.Contracts.ContactTypeManagement.Services;
using DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using DataStore.Contracts.Services;
using Dto;
using Logger.Contracts.Services;
using Model;
using QuareVel.Dto.PatientManagement;

/// <summary>
///
///     Implements the <see cref="ILoadDtoContactTypeService" />
///     interface.
/// </summary>
/// <seealso cref="ILoadDtoContactTypeService" />
internal class LoadDtoContactTypeService : ILoadDtoContactTypeService
{
    #region Fields

    private readonly ILoadContactDataAccessService _contactLoadDataAccessService;
    private readonly ILoadContactAddressAssociationDataAccessService _contactToContactAddressAssociationsDataAccessService;
    private readonly ILoadContactAddressDataAccessService _contactAddressesLoadDataAccessService;
    private readonly DataAccessLayer.Contracts.ContactTypeManagement.Services.ILoadContactTypeDataAccessService _contactTypeDataAccessService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILogger _logger;

    #endregion

    #region  Constructors 

    /// <summary>
    ///
    ///     Creates the <see cref="LoadDtoContactTypeService" />
    ///     class.
    /// </summary>
    /// <param name="logFactoryService">
    ///
    ///     The log factory service that gives access to the logger(s).
    /// </param>
    /// <param name="dataStoreFactoryService">
    ///
    ///     The data store factory service that gives access to the database store context.
    /// </param>
    /// <param name="contactTypeDataAccessService">
    ///
    ///     The contact type data access service that gets access data access component for contact type.
    /// </param>
    /// <param name="contactLoadDataAccessService">
    ///
    ///     The contact load data access service that gives access to the single contact for a given identifier.
    /// </param>
    /// <param name="contactToContactAddressAssociationsDataAccessService">
    ///
    ///     The contact to contact address associations data access service that gives access to the associations for a given contact identifier.
    /// </param>
    /// <param name="contactAddressesLoadDataAccessService">
    ///
    ///     The contact addresses load data access service that gives access to all address entities.
    /// </param>
    /// <exception cref="System.ArgumentNullException">logFactoryService</exception>
    public LoadDtoContactTypeService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadContactTypeDataAccessService contactTypeDataAccessService,
        ILoadContactDataAccessService contactLoadDataAccessService,
        ILoadContactAddressAssociationDataAccessService contactToContactAddressAssociationsDataAccessService,
        ILoadContactAddressDataAccessService contactAddressesLoadDataAccessService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        this._contactTypeDataAccessService = contactTypeDataAccessService ?? throw new ArgumentNullException(nameof(contactTypeDataAccessService));
        this._contactLoadDataAccessService = contactLoadDataAccessService ?? throw new ArgumentNullException(nameof(contactLoadDataAccessService));
        this._contactToContactAddressAssociationsDataAccessService = contactToContactAddressAssociationsDataAccessService ?? throw new ArgumentNullException(nameof(contactToContactAddressAssociationsDataAccessService));
        this._contactAddressesLoadDataAccessService = contactAddressesLoadDataAccessService ?? throw new ArgumentNullException(nameof(contactAddressesLoadDataAccessService));

        // The logger is created last, after all other arguments have been checked, so a null
        // dependency throws before any logger is requested.
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    /// <inheritdoc />
    public DtoBusinessResultEntities<DtoContactType> Load(bool? loadActiveOnly)
    {
        return Task.Run(() => LoadAsync(loadActiveOnly, CancellationToken.None)).GetAwaiter().GetResult();
    }

    /// <inheritdoc />
    public async Task<DtoBusinessResultEntities<DtoContactType>> LoadAsync(bool? loadActiveOnly, CancellationToken cancellationToken)
    {
        // The contact types are kept in the configuration store; the transaction wraps the other
        // three loads so they read one consistent state of the patient and test store.
        var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var configurationStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            // start transaction
            databaseStoreService.StartTransaction();

            // Null contact types are dropped here, so the null checks inside the loop below never
            // skip an entry.
            List<ContactType> contactTypes;
            try
            {
                configurationStoreService.Start();
                contactTypes = (await this._contactTypeDataAccessService.LoadAsync(loadActiveOnly, cancellationToken)).Where(ct => ct != null).ToList();
                configurationStoreService.Commit();
            }
            catch
            {
                configurationStoreService.Rollback();
                throw;
            }
            // The data access refuses an empty id list, so a load without ids is left out.
            // ToDictionary throws on a duplicate contact id, and that exception is not a
            // DataStoreException, so it is logged, rolled back and rethrown instead of becoming a
            // load-failure result.
            var contactsDictionary = (contactTypes.Any() ? await this._contactLoadDataAccessService.LoadByIdsAsync(contactTypes.Select(ct => ct.ContactId), cancellationToken) : Enumerable.Empty<Contact>()).Where(k => k != null).ToDictionary(k => k.Id, v => v);
            // Associations are keyed by contact and address type, so a contact may have at most
            // one association per address type; a second one throws while building the dictionary.
            var contactAddressAssociationDictionary = (contactTypes.Any() ? await this._contactToContactAddressAssociationsDataAccessService.LoadByContactIdsAsync(contactTypes.Select(ct => ct.ContactId), new[] { AddressType.Primary, AddressType.Additional }, cancellationToken) : Enumerable.Empty<ContactToContactAddressAssociation>()).Where(k => k != null).ToDictionary(k => (k.ContactId, k.AddressType), v => v);
            // Only addresses referenced by some association are requested, whatever their address
            // type, though only primary ones are used below.
            var addressesDictionary = (contactAddressAssociationDictionary.Any() ? await this._contactAddressesLoadDataAccessService.LoadByIdAsync(contactAddressAssociationDictionary.Select(ca => ca.Value.ContactAddressId), cancellationToken) : Enumerable.Empty<ContactAddress>()).Where(k => k != null).ToDictionary(k => k.Id, v => v);

            // A concurrent bag gives no ordering guarantee, so callers must not rely on the result
            // following the order of the loaded contact types.
            var dtoContactTypes = new ConcurrentBag<DtoContactType>();
            // Every remaining contact type yields exactly one entry, even when its contact or
            // primary address is missing; those properties then stay unset.
            contactTypes.ForEach(contactType =>
            {
                var dtoContactType = new DtoContactType { ContactType = contactType };

                // fill in contact
                if (contactType != null)
                {
                    // The null-conditional is defensive; ToDictionary never returns null.
                    if (contactsDictionary?.TryGetValue(contactType.ContactId, out var contact) ?? false)
                    {
                        dtoContactType.Contact = contact;
                    }
                }

                // fill in address
                if (contactType != null)
                {
                    // Only the primary address is attached; other address types of the same
                    // contact are loaded but ignored.
                    if (contactAddressAssociationDictionary?.TryGetValue((contactType.ContactId, AddressType.Primary), out var contactAddressAssociation) ?? false)
                    {
                        if ((contactAddressAssociation != null) &&
                            (addressesDictionary != null) &&
                            addressesDictionary.TryGetValue(contactAddressAssociation.ContactAddressId, out var address))
                        {
                            dtoContactType.ContactAddress = address;
                        }
                    }
                }

                dtoContactTypes.Add(dtoContactType);
            });

            // commit transaction
            databaseStoreService.Commit();
            // The default message id marks a successful load with no message.
            return new DtoBusinessResultEntities<DtoContactType>(true, default, dtoContactTypes);
        }
        catch (DataStore.Contracts.Model.DataStoreException dataStoreException)
        {
            // Rollback runs before logging so the transaction is closed even if logging fails.
            databaseStoreService.Rollback();
            this._logger.Error(dataStoreException, "Data store failure while loading contact types.");
            // Data store failures become a failed result carrying a message id; the caller gets no
            // exception for them.
            return new DtoBusinessResultEntities<DtoContactType>(false, PatientManagementMessageIds.DataStoreLoadFailure);
        }
        catch (Exception exception)
        {
            // Any other failure also rolls back, but is rethrown after logging so the caller still
            // sees it.
            databaseStoreService.Rollback();
            this._logger.Error(exception, "Failure while loading contact types and related data.");
            throw;
        }
    }
}
