/*
 * Imports HiTrack audiologist and pediatrician pick lists from CSV files into contact types,
 * contacts and, for pediatricians, primary contact addresses. Each public import method passes
 * ImportFromFile a retriever that loads existing records keyed by contact type Code, a row key
 * selector, a transform and a display text selector. A transform reuses the matching existing
 * ContactStuff or creates one with Created states. It copies CSV values through setters that flag
 * only real changes, promotes NotModified states to Modified, and saves. SaveContactStuff commits
 * contact and address in one transaction and the contact type in a second; a failure in the first
 * returns before the second is tried.
 */
#pragma warning disable SA1649

using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.ContactManagement.Contracts.Services;
using QuareVel.ContactTypeManagement.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientContact.PatientContactAddress;
using QuareVel.PatientManagement.Model;
using QuareVel.Calendar.Contracts.Services;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer;

/// <summary>
/// An import service type to import contact types for physicians and
/// audiologists from HiTrack into the contact type management system.
/// </summary>
internal class ImportHiTrackContactTypesService : HiTrackImportBase, IImportHiTrackContactTypesService
{
    #region Private fields

    /// <summary>
    /// Supplies the two data stores whose transactions SaveContactStuff opens: the
    /// patient-and-tests store for contacts and addresses, and the configurations store for contact
    /// types.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// These three loaders are used only by GetContactStuff to read the existing records that an
    /// import matches against.
    /// </summary>
    private readonly ILoadContactService            _loadContactService;
    private readonly ILoadContactTypeService        _loadContactTypeService;
    private readonly ILoadPatientContactAddressService      _loadPatientContactAddressService;

    /// <summary>
    /// The contact type writers run inside the configurations-store transaction in
    /// SaveContactStuff.
    /// </summary>
    private readonly IAddContactTypeDataAccessService     _addContactTypeDataAccessService;
    private readonly IChangeContactTypeDataAccessService  _changeContactTypeDataAccessService;

    /// <summary>
    /// These writers for contacts, addresses and address associations run inside the
    /// patient-and-tests store transaction in SaveContactStuff.
    /// </summary>
    private readonly IAddContactDataAccessService                   _addContactDataAccessService;
    private readonly IChangeContactDataAccessService                _changeContactDataAccessService;
    private readonly IAddContactAddressDataAccessService            _addContactAddressDataAccessService;
    private readonly IChangeContactAddressDataAccessService         _changeContactAddressDataAccessService;
    private readonly IAddContactAddressAssociationDataAccessService _addContactAddressAssociationDataAccessService;

    #endregion

    #region Constructor

    /// <summary>
    /// Each dependency is null-checked and an ArgumentNullException names the missing parameter.
    /// The logger, entity information, file system and date/time services go to the base class,
    /// which exposes Logger and DateTimeInformationService.
    /// </summary>
    public ImportHiTrackContactTypesService
    (
        ILogFactoryService                              logFactoryService,
        IProvideDataStoreFactoryService                 dataStoreFactoryService,
        ILoadContactService                             contactLoadService,
        ILoadContactTypeService                         loadContactTypeService,
        ILoadPatientContactAddressService               loadPatientContactAddressService,
        IAddContactTypeDataAccessService                addContactTypeDataAccessService,
        IChangeContactTypeDataAccessService             changeContactTypeDataAccessService,
        IAddContactDataAccessService                    addContactDataAccessService,
        IChangeContactDataAccessService                 changeContactDataAccessService,
        IAddContactAddressDataAccessService             addContactAddressDataAccessService,
        IChangeContactAddressDataAccessService          changeContactAddressDataAccessService,
        IAddContactAddressAssociationDataAccessService  addContactAddressAssociationDataAccessService,
        IProvideEntityInformationService                entityInformationProviderService,
        IProvideFileSystemOperationsService             fileSystemOperationsService,
        IProvideDateTimeInformation                     dateTimeInformationService
    )
        : base(logFactoryService, entityInformationProviderService, fileSystemOperationsService, dateTimeInformationService)
    {
        _dataStoreFactoryService        = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadContactService             = contactLoadService ?? throw new ArgumentNullException(nameof(contactLoadService));
        _loadContactTypeService         = loadContactTypeService ?? throw new ArgumentNullException(nameof(loadContactTypeService));
        _loadPatientContactAddressService   = loadPatientContactAddressService ?? throw new ArgumentNullException(nameof(loadPatientContactAddressService));

        _addContactTypeDataAccessService    = addContactTypeDataAccessService ?? throw new ArgumentNullException(nameof(addContactTypeDataAccessService));
        _changeContactTypeDataAccessService = changeContactTypeDataAccessService ?? throw new ArgumentNullException(nameof(changeContactTypeDataAccessService));

        _addContactDataAccessService                    = addContactDataAccessService ?? throw new ArgumentNullException(nameof(addContactDataAccessService));
        _changeContactDataAccessService                 = changeContactDataAccessService ?? throw new ArgumentNullException(nameof(changeContactDataAccessService));
        _addContactAddressDataAccessService             = addContactAddressDataAccessService ?? throw new ArgumentNullException(nameof(addContactAddressDataAccessService));
        _changeContactAddressDataAccessService          = changeContactAddressDataAccessService ?? throw new ArgumentNullException(nameof(changeContactAddressDataAccessService));
        _addContactAddressAssociationDataAccessService  = addContactAddressAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addContactAddressAssociationDataAccessService));
    }

    #endregion

    //--- Exported Functions -----------------------------------------
    #region Exported Functions

    /// <inheritdoc />
    public Dictionary<string, ContactStuff> ImportAudiologists
    (
        string                                                  fileName,
        IMessagingService<HiTrackDataExchangeMessageCategory>   messagingService
    )
    {
        // The catch only adds the file name to the log and rethrows with `throw;`, so callers
        // still receive the original exception and stack trace.
        try
        {
            // Audiologist rows are keyed by their Code column and shown by Fullname. The
            // null-conditionals turn a null row into a null key or null text instead of throwing
            // here.
            return ImportFromFile<HiTrackAudiologist, ContactStuff>
            (
                HiTrackImportKind.Audiologists,
                fileName,
                RetrieveAudiologists,
                hiTrackResult => hiTrackResult?.Code,
                TransformAudiologist,
                audiologist => audiologist?.Fullname,
                messagingService
            );
        }
        catch (Exception e)
        {
            Logger.Error(e,
                "Failure while importing HiTrack audiologists from {0}.", fileName);
            throw;
        }
    }

    /// <inheritdoc />
    public Dictionary<string, ContactStuff> ImportPediatricians
    (
        string                                                  fileName,
        IMessagingService<HiTrackDataExchangeMessageCategory>   messagingService
    )
    {
        try
        {
            // Pediatrician rows are keyed by their Id column, not a Code column. The display text
            // is built as "Surname, Forename - Organization". A null row therefore formats as ", -
            // " because the null-conditionals yield empty interpolations.
            var result = ImportFromFile<HiTrackPediatrician, ContactStuff>
            (
                HiTrackImportKind.Pediatricians, 
                fileName,
                RetrievePediatricians,
                hiTrackResult => hiTrackResult?.Id,
                TransformPediatrician,
                pediatrician => $"{pediatrician?.Surname}, {pediatrician?.Forename} - {pediatrician?.Organization}",
                messagingService
            );

            return result;
        }
        catch (Exception e)
        {
            Logger.Error(e,
                "Failure while importing HiTrack pediatricians from {0}.", fileName);
            throw;
        }
    }

    /// <summary>
    /// Retrieves all exiting audiologists from database and build a dictionary that
    /// maps them by their HiTrack code to an audiologist that can be extended by the
    /// HiTrack data.
    /// </summary>
    public (List<ContactStuff>, Dictionary<string, ContactStuff>)
        RetrieveAudiologists
        (
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService
        )
    {
        // Loads audiologists without addresses (GetContactStuff with true, false) and keys each
        // existing entry by its contact type Code. GetOrCreate stores the import code in that same
        // Code property when it creates a new entry.
        return RetrieveElementsAndBuildNormalizedMap
        (
            HiTrackImportKind.Audiologists,
            () => GetContactStuff(true, false, messagingService),
            contactStuff => contactStuff?.ContactType.Code,
            messagingService
        );
    }

    /// <summary>
    /// Retrieves all exiting pediatricians from database and build a dictionary that
    /// maps them by their HiTrack id to a pediatrician that can be extended by the
    /// HiTrack data.
    /// </summary>
    public (List<ContactStuff>, Dictionary<string, ContactStuff>)
        RetrievePediatricians
        (
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService
        )
    {
        // Loads pediatricians together with their primary address (GetContactStuff with false,
        // true). Like audiologists, they are keyed by contact type Code, which GetOrCreate fills
        // from the import code.
        return RetrieveElementsAndBuildNormalizedMap
        (
            HiTrackImportKind.Pediatricians,
            () => GetContactStuff(false, true, messagingService),
            contactStuff => contactStuff?.ContactType.Code,
            messagingService
        );
    }

    #endregion

    //--- Implementation ---------------------------------------------

    private ContactStuff TransformAudiologist
    (
        HiTrackAudiologist?                                      hiTrackAudiologist,
        string                                                   code,
        ContactStuff?                                            existingContactStuff,
        ISet<Guid>                                               foundIds,
        List<ContactStuff>                                       notUsed, 
        IMessagingService<HiTrackDataExchangeMessageCategory>    messagingService)
    {
        // One timestamp is taken per row so that a newly created contact and contact type get the
        // same Created value.
        var now = DateTimeInformationService.Now;
        
        // Get existing or create a new contact
        var result = GetOrCreate(existingContactStuff, code, ContactRelationType.Audiologist, now);

        var contactType = result.ContactType;
        var contact     = result.Contact;
        
        // Update contact type
        var orderNumberChanged  = false;
        var isActiveChanged     = false;
        
        // IsActive follows the Show column tested with HasValue("Y"). The order number is copied
        // as given. Each setter raises its own flag only when the stored value differs.
        SetContactTypeActive(contactType, hiTrackAudiologist.Show.HasValue("Y"), ref isActiveChanged);
        SetOrderNumber(contactType, hiTrackAudiologist.OrderNumber, ref orderNumberChanged);
        
        // Logic for updating contact
        var nameChanged = false;

        // Fullname is split on commas: the first part goes to the surname (field 0) and the second
        // to the forename (field 1). Further parts are ignored and the organisation is never
        // touched. For example, "A, B, C" sets Surname "A" and Forename1 "B". A name without a
        // comma updates only the surname and leaves an existing forename unchanged. A null
        // Fullname splits into one empty part, so the surname becomes "".
        var names = (hiTrackAudiologist.Fullname ?? string.Empty).Split(',');
        for (var field = 0; field < Math.Min(2, names.Length); field++)
        {
            SetName(contact, field, names[field]?.Trim(), ref nameChanged);
        }
        
        // Update the modification state of the various parts to be saved
        result.ContactTypeState = GetModificationState(result.ContactTypeState, isActiveChanged || orderNumberChanged);
        result.ContactState     = GetModificationState(result.ContactState, nameChanged);
        
        // Try to save everything (contact and contact type)
        if (!SaveContactStuff(result, false))
        {
            // When saving fails, the row is logged with the contact Id and reported to the
            // messaging service as a single import failure.
            Logger.Error($"Error occurred when saving audiologist '{contact.Id}' with code '{code}'.");
            
            // If the resource string is null, the fallback format "{0} / {1}" renders as code and
            // full name, for example "12 / A, B".
            var message = string.Format(Resources.HiTrackPickListImporter_AudiologistImportFailure ?? "{0} / {1}", code, hiTrackAudiologist.Fullname);
            messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, message);

            // Null replaces the result even when the contact part was already committed and only
            // the contact type save failed, because SaveContactStuff commits the two in separate
            // transactions.
            return null;
        }
        
        // Return the updated contact stuff
        return result;
    }
    
    /// <summary>
    /// Helper method for updating the modification states
    /// </summary>
    /// <param name="existing">Existing modification state</param>
    /// <param name="isModified">The object has changes to be persisted</param>
    /// <returns>
    /// The new state of to be stored. When an unmodified object has changes
    /// <see cref="QuareVel.DataExchange.HiTrack.Csv.Model.ModificationState.Modified"/> is returned.
    /// </returns>
    private static ModificationState GetModificationState(ModificationState existing, bool isModified)
    {
        // Only NotModified is promoted. Created stays Created whether or not a change is reported,
        // and Modified never drops back. For example: (NotModified, true) gives Modified;
        // (Created, true) gives Created; (Modified, false) gives Modified.
        if (isModified && existing == ModificationState.NotModified)
        {
            return ModificationState.Modified;
        }
        
        return existing;
    }
    
    /// <summary>
    /// Helper method to either retrieve an existing contact stuff object or create a new one.
    /// </summary>
    /// <param name="existing">If not <c>null</c> this object is used, otherwise a new one is created</param>
    /// <param name="code">Code to be used when calling a new contact stuff object</param>
    /// <param name="relationType">The relation type for the case contact stuff needs to be created</param>
    /// <param name="now">The timestamp for the case contact stuff needs to be created</param>
    /// <returns>The updated result.</returns>
    private static ContactStuff GetOrCreate(ContactStuff? existing, string code, ContactRelationType relationType, DateTime now)
    {
        // An existing entry is returned unchanged; code, relationType and now are then ignored, so
        // an existing Code is never rewritten here.
        if (existing != null)
        {
            return existing;
        }
        
        // A new contact gets only a fresh Id and Created time. Its name fields are filled
        // afterwards by SetName in the transform.
        var contact = new Contact
        {
            Id      = Guid.NewGuid(),
            Created = now,
        };
                
        // ContactId links the new type to the new contact. GetContactStuff uses this link to pair
        // them again on later imports.
        var contactType = new ContactType
        {
            Id          = Guid.NewGuid(),
            Type        = relationType,
            Code        = code,
            Created     = now,
            ContactId   = contact.Id,
        };

        // Both parts start as Created so that SaveContactStuff adds them instead of changing them.
        // Any address is attached later by TransformPediatrician.
        var result = new ContactStuff(contactType, contact)
        {
            ContactState        = ModificationState.Created,
            ContactTypeState    = ModificationState.Created,
        };
        
        return result;
    }
    
    /// <summary>
    /// A helper function for updating a contact name field.
    /// </summary>
    /// <param name="contact">The target object to be updated</param>
    /// <param name="field"><c>0</c> for surname, <c>1</c> for forename and <c>2</c> for organization</param>
    /// <param name="name">The new value for this field</param>
    /// <param name="modified">An update flag, which is set when the object has been updated</param>
    private static void SetName(Contact contact, int field, string name, ref bool modified)
    {
        // Index 1 reads Forename1 and index 2 reads Organisation; any other index reads Surname.
        var currentValue
            = field == 1
                ? contact.Forename1
                : field == 2
                    ? contact.Organisation
                    : contact.Surname;

        // The comparison is ordinal, so it is case- and culture-sensitive: "smith" against "Smith"
        // counts as a change. Two nulls are equal, but null against "" is not.
        if (string.CompareOrdinal(currentValue, name) == 0)
        {
            return;
        }
        
        switch (field)
        {
            case 0: contact.Surname        = name; break;
            case 1: contact.Forename1      = name; break;
            case 2: contact.Organisation   = name; break;
        }

        // The flag is only ever set, never cleared, so one variable can collect the result of
        // several SetName calls.
        modified = true;
    }

    /// <summary>
    /// A helper for updating the order number
    /// </summary>
    /// <param name="contactType">The target object</param>
    /// <param name="orderNumber">The new value</param>
    /// <param name="modified">Flag showing when the object has been updated</param>
    private static void SetOrderNumber(ContactType contactType, short orderNumber, ref bool modified)
    {
        // Writes and flags only on a real difference, so re-importing an unchanged order number
        // leaves the contact type NotModified.
        if (contactType.OrderNumber == orderNumber)
        {
            return;
        }

        contactType.OrderNumber = orderNumber;
        modified = true;
    }

    /// <summary>
    /// A helper for updating the isActive flag
    /// </summary>
    /// <param name="contactType">The target object</param>
    /// <param name="active">The new value</param>
    /// <param name="modified">Flag showing when the object has been updated</param>
    private static void SetContactTypeActive(ContactType contactType, bool active, ref bool modified)
    {
        // As with the order number, an unchanged IsActive leaves the flag false, so no contact
        // type write happens.
        if (contactType.IsActive == active)
        {
            return;
        }

        contactType.IsActive = active;
        modified = true;
    }

    /// <summary>
    /// Works like TransformAudiologist, but has no order number and also maintains the contact's
    /// primary address.
    /// </summary>
    private ContactStuff TransformPediatrician
    (
        HiTrackPediatrician?                                     hiTrackPediatrician,
        string                                                   code,
        ContactStuff?                                            existingContactStuff,
        ISet<Guid>                                               foundIds,
        List<ContactStuff>                                       notUsed,
        IMessagingService<HiTrackDataExchangeMessageCategory>    messagingService)
    {
        // A single timestamp per row, used when GetOrCreate builds new records.
        var now = DateTimeInformationService.Now;
        
        // Get existing or create a new contact
        var result = GetOrCreate(existingContactStuff, code, ContactRelationType.Pediatrician, now);

        var contactType = result.ContactType;
        var contact     = result.Contact;
        
        // Update contact type
        var isActiveChanged = false;
        
        // For pediatricians only IsActive is taken from the Show column; the contact type order
        // number is left as stored.
        SetContactTypeActive(contactType, hiTrackPediatrician.Show.HasValue("Y"), ref isActiveChanged);
        
        // Logic for updating contact
        var nameChanged = false;

        // The separate Surname, Forename and Organization columns map to fields 0, 1 and 2 as
        // given, without the trimming applied to audiologist names. All three share one change
        // flag.
        SetName(contact, 0, hiTrackPediatrician.Surname, ref nameChanged);
        SetName(contact, 1, hiTrackPediatrician.Forename, ref nameChanged);
        SetName(contact, 2, hiTrackPediatrician.Organization, ref nameChanged);

        // Logic for updating primary address
        var addressChanged  = false;
        // For existing entries this is the primary address that GetContactStuff loaded; it is null
        // if none was found.
        var address         = result.Address;

        if (address == null)
        {
            // A new address gets only an Id. Its Created state makes SaveContactStuff add it
            // together with a Primary association to the contact.
            address = new ContactAddress
            {
                Id = Guid.NewGuid(),
            };

            result.Address      = address;
            result.AddressState = ModificationState.Created;
        }

        // Each address field passes through UpdateField with one shared change flag. Phone1 is
        // stored as Phone and Phone2 as CellPhone.
        address.Address1    = UpdateField(address.Address1, hiTrackPediatrician.Address1, ref addressChanged);
        address.Address2    = UpdateField(address.Address2, hiTrackPediatrician.Address2, ref addressChanged);
        address.City        = UpdateField(address.City, hiTrackPediatrician.City, ref addressChanged);
        address.State       = UpdateField(address.State, hiTrackPediatrician.State, ref addressChanged);
        address.Zip         = UpdateField(address.Zip, hiTrackPediatrician.Zip, ref addressChanged);
        address.Phone       = UpdateField(address.Phone, hiTrackPediatrician.Phone1, ref addressChanged);
        address.CellPhone   = UpdateField(address.CellPhone, hiTrackPediatrician.Phone2, ref addressChanged);
        
        // Update the modification state of the various parts to be saved
        result.ContactTypeState = GetModificationState(result.ContactTypeState, isActiveChanged);
        result.ContactState     = GetModificationState(result.ContactState, nameChanged);
        // A newly created address stays Created here, whatever addressChanged says.
        result.AddressState     = GetModificationState(result.AddressState, addressChanged);
        
        // Try to save everything (contact, contact type and contact address)
        if (!SaveContactStuff(result, true))
        {
            // Failure handling matches the audiologist path, but the user message shows the code
            // and only the surname.
            Logger.Error($"Error occurred when saving pediatrician '{contact.Id}' with code '{code}'.");

            var message = string.Format(Resources.HiTrackPickListImporter_PhysicianImportFailure ?? "{0} / {1}", code, hiTrackPediatrician.Surname);
            messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, message);

            // Null replaces the partly saved result, as in TransformAudiologist.
            return null;
        }
        
        // Return the updated contact stuff
        return result;
    }
    
    /// <summary>
    /// Helper method to retrieve contact stuff of audiologists or pediatricians
    /// </summary>
    /// <param name="fetchAudiologists">When true the function returns audiologists otherwise the result is focused on pediatricians.</param>
    /// <returns>A list of contact stuff objects or <c>null</c> when an error occurred.</returns>
    private List<ContactStuff> GetContactStuff(bool fetchAudiologists, bool withAddress, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        // One flag selects both the relation type to load and the import kind used in log and user
        // messages.
        var contactRelationType = fetchAudiologists ? ContactRelationType.Audiologist : ContactRelationType.Pediatrician;
        var hiTrackImportKind   = fetchAudiologists ? HiTrackImportKind.Audiologists : HiTrackImportKind.Pediatricians;
        
        try
        {
            // Contact types are loaded first. An unsuccessful result is logged and reported as a
            // data collection failure, and the method returns null instead of a partial list.
            var contactTypeResult = _loadContactTypeService.LoadByRelationType(contactRelationType, null);
            if (!contactTypeResult.IsOperationSuccessful)
            {
                Logger.Error("HiTrack: Failed to receive elements of type {0} from database.", hiTrackImportKind);

                messagingService.Add(HiTrackDataExchangeMessageCategory.DataCollectionFailure, FormatWithoutException(Resources.HiTrack_DataCollectionFailure, hiTrackImportKind));

                return null;
            }
            
            // Contacts of the same relation type are loaded next, with the same failure handling
            // as the contact types.
            var contactsResult = _loadContactService.LoadByRelationType(contactRelationType, false);
            if (!contactsResult.IsOperationSuccessful)
            {
                Logger.Error("HiTrack: Failed to receive elements of type {0} from database.", hiTrackImportKind);

                messagingService.Add(HiTrackDataExchangeMessageCategory.DataCollectionFailure, FormatWithoutException(Resources.HiTrack_DataCollectionFailure, hiTrackImportKind));
                
                return null;
            }

            // Build a map of contacts and contact addresses
            var contactToAddressMap = new Dictionary<Guid, ContactWithAddress>();
            
            // When withAddress is set, one address query runs per contact. FirstOrDefault keeps
            // the first primary address, or null if there is none.
            foreach (var contact in contactsResult.Entities)
            {
                var id          = contact.Id;
                var address     = default(ContactAddress);

                if (withAddress)
                {
                    address = _loadPatientContactAddressService.LoadByContact(id, AddressType.Primary).FirstOrDefault();
                }
                
                // Assignment through the indexer means a contact Id seen twice keeps the later
                // entry instead of throwing.
                contactToAddressMap[id] = new ContactWithAddress(contact, address);
            }

            // Build relation contact type <-> contact <-> contact address from map
            var result = new List<ContactStuff>();
            
            // Each contact type is paired with its contact through ContactId. Types whose contact
            // is not among the loaded contacts are dropped, and contacts without a matching type
            // never appear in the result.
            foreach (var contactType in contactTypeResult.Entities)
            {
                var id = contactType.ContactId;

                if (contactToAddressMap.TryGetValue(id, out var handled) && handled != null)
                {
                    result.Add(new ContactStuff(contactType, handled.Contact, handled.Address));
                }
            }

            return result;
        }
        catch (Exception e)
        {
            // Any exception while loading or pairing is logged and reported with the exception
            // details, and the method returns null as on a failed load.
            Logger.Error(e, "Failed to convert existing elements of type {0} to map (for HiTrack).", hiTrackImportKind);
            
            messagingService.Add(HiTrackDataExchangeMessageCategory.DataCollectionFailure, FormatWithException(Resources.HiTrack_DataCollectionFailure, hiTrackImportKind, e));

            return null;
        }
    }

    /// <summary>
    /// Function to save the contact stuff object. Each of the
    /// three parts (contact, address and contact type) are
    /// saved independently.
    /// </summary>
    /// <param name="result">Conains all aspects to be saved, where each contains a state flag which indicates its modification state.
    /// After the function has returned the data store is updated where the function returns true.</param>
    /// <returns>Success flag.</returns>
    private bool SaveContactStuff(ContactStuff result, bool isPediatrician)
    {
        // Save contact
        var contact         = result.Contact;
        // Contact and address live in the same store, so one transaction is opened if either of
        // them needs writing.
        var contactState    = result.ContactState;
        var addressState    = result.AddressState;
        
        if (contactState != ModificationState.NotModified || addressState != ModificationState.NotModified)
        {
            var address = result.Address;
            
            // The patient-and-tests store is requested by signature. Its audit sub-entity is set
            // before the transaction starts, so the writes are recorded as pediatrician or
            // audiologist entries.
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

            dataStoreService.AuditTrailCurrentSubEntity = isPediatrician switch
            {
                true    => AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPediatrician,
                false   => AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityAudiologist,
            };

            try
            {
                dataStoreService.StartTransaction();
            
                // The contact is written before the address and association, which refer to it by
                // Id within the same transaction.
                switch (contactState)
                {
                    case ModificationState.NotModified: break;

                    case ModificationState.Modified:
                        _changeContactDataAccessService.Change(contact);
                        break;

                    case ModificationState.Created:
                        _addContactDataAccessService.Add(contact);
                        break;
                }

                // When no address is attached, only the contact is written in this transaction.
                if (address != null)
                {
                    // The audit sub-entity is switched to the pediatrician primary address before
                    // any address write.
                    dataStoreService.AuditTrailCurrentSubEntity 
                        = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPediatricianPrimaryAddress;
                    
                    switch (addressState)
                    {
                        case ModificationState.NotModified: break;
                        
                        case ModificationState.Modified:
                            _changeContactAddressDataAccessService.Change(address);
                            break;

                        case ModificationState.Created:
                            // A new address is added, then linked to the contact as Primary. That
                            // link is what LoadByContact(id, AddressType.Primary) finds on the
                            // next import.
                            _addContactAddressDataAccessService.Add(address);
                            _addContactAddressAssociationDataAccessService.Add
                            (
                                new ContactToContactAddressAssociation
                                {
                                    ContactId = contact.Id,
                                    ContactAddressId = address.Id,
                                    AddressType = AddressType.Primary,
                                });
                            break;
                    }
                }
                
                // The audit sub-entity is cleared before commit so that later writes through this
                // store are not tagged as contact entries.
                dataStoreService.AuditTrailCurrentSubEntity = null;
                
                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException e)
            {
                // Concurrency and data store errors roll back, log and return false, so the
                // calling transform reports a single-row failure. Any other exception rolls back
                // and is rethrown.
                dataStoreService.Rollback();
                
                Logger.Error(e, $"Data store concurrency failure while saving contact with ID \"{contact.Id}\".");
                return false;
            }
            catch (DataStoreException e)
            {
                dataStoreService.Rollback();
                
                Logger.Error(e, $"Data store failure while saving contact with ID \"{contact.Id}\".");
                return false;
            }
            catch (Exception e)
            {
                dataStoreService.Rollback();
                
                Logger.Error(e, $"Failure while saving contact with ID \"{contact.Id}\".");
                throw;
            }
        }

        // Save contact type
        var contactTypeState = result.ContactTypeState;

        if (contactTypeState != ModificationState.NotModified)
        {
            var contactType         = result.ContactType;
            var dataStoreService    = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
            
            try
            {
                dataStoreService.StartTransaction();
            
                // Created leads to Add and Modified leads to Change, matching the states the
                // transforms set.
                switch (contactTypeState)
                {
                    case ModificationState.NotModified: break;

                    case ModificationState.Modified:
                        _changeContactTypeDataAccessService.Change(contactType);
                        break;

                    case ModificationState.Created:
                        _addContactTypeDataAccessService.Add(contactType);
                        break;
                }
            
                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException e)
            {
                // Error handling mirrors the contact part: store-related failures return false,
                // and anything else is rolled back and rethrown.
                dataStoreService.Rollback();
                
                Logger.Error(e, $"Data store concurrency failure while saving contact type with ID \"{contactType.Id}\".");
                return false;
            }
            catch (DataStoreException e)
            {
                dataStoreService.Rollback();
                
                Logger.Error(e, $"Data store failure while saving contact type with ID \"{contactType.Id}\".");
                return false;
            }
            catch (Exception e)
            {
                dataStoreService.Rollback();
                
                Logger.Error(e, $"Failure while saving contact type with ID \"{contactType.Id}\".");
                throw;
            }
        }
        
        // At here we're done
        return true;
    }
    
}

/// <summary>
/// Helper type representing contacts and their addresses.
/// </summary>
internal class ContactWithAddress
{
    #region Properties

    /// <summary>
    /// The given contact.
    /// </summary>
    public Contact Contact { get; }

    /// <summary>
    /// The given address or <c>null</c> when none exists.
    /// </summary>
    public ContactAddress? Address { get; }

    #endregion
    
    #region Constructor

    /// <summary>
    /// Holds a contact with its optional primary address as the value type of the map in
    /// GetContactStuff. The constructor stores both arguments as given.
    /// </summary>
    internal ContactWithAddress(Contact contact, ContactAddress? address)
    {
        Contact = contact;
        Address = address;
    }

    #endregion
}
