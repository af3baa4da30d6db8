/*
 * Adds or updates a contact together with its primary address in one transaction on the
 * patient-and-tests store, in synchronous and asynchronous forms. Before each write the store's
 * current audit trail sub-entity is set: first to the sub-entity for the contact's relation type,
 * then to the primary-address sub-entity, so the audit trail records each write under the matching
 * heading. Add also writes an association marking the address as the contact's primary address,
 * while Update changes only the contact and the address. A DataStoreException, or for updates a
 * concurrency exception, rolls back and returns a failure message id; any other exception rolls
 * back, is logged and is rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ContactManagement.Contracts.Services;
using QuareVel.ContactTypeManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.ContactManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ContactManagement.Services
{
    /// <summary>
    /// Keeps no state between calls beyond its injected services; the transaction and the audit
    /// sub-entity live on the store that each call fetches anew.
    /// </summary>
    internal class SaveDtoContactService : ISaveDtoContactService
    {
        #region Constructors

        /// <summary>
        /// The log factory is checked first but used last, to create the logger; each other
        /// dependency throws ArgumentNullException naming its parameter when null.
        /// </summary>
        public SaveDtoContactService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddContactDataAccessService addContactDataAccessService, IAddContactAddressDataAccessService addContactAddressDataAccessService, IAddContactAddressAssociationDataAccessService addContactAddressAssociationDataAccessService, IChangeContactDataAccessService changeContactDataAccessService, IChangeContactAddressDataAccessService changeContactAddressDataAccessService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException("logFactoryService");
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
            _addContactDataAccessService = addContactDataAccessService ?? throw new ArgumentNullException("addContactDataAccessService");
            _addContactAddressDataAccessService = addContactAddressDataAccessService ?? throw new ArgumentNullException("addContactAddressDataAccessService");
            _addContactAddressAssociationDataAccessService = addContactAddressAssociationDataAccessService ?? throw new ArgumentNullException("addContactAddressAssociationDataAccessService");
            _changeContactDataAccessService = changeContactDataAccessService ?? throw new ArgumentNullException("changeContactDataAccessService");
            _changeContactAddressDataAccessService = changeContactAddressDataAccessService ?? throw new ArgumentNullException("changeContactAddressDataAccessService");
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region ISaveDtoContactService

        /// <summary>
        /// All three argument checks run before the store is fetched, so invalid input never opens
        /// a transaction. Writes begin with StartTransaction, unlike the load services. The
        /// association is built from the Id values on the contact and address objects after both
        /// Add calls and links them with AddressType.Primary. It is written while the sub-entity is
        /// still the primary-address one.
        /// </summary>
        public DtoBusinessEntity Add(DtoContact dtoContact, ContactRelationType relationType)
        {
            // Check parameter
            if (dtoContact == null)
                throw new ArgumentNullException("dtoContact");
            // The exception names the property, Contact or ContactAddress, rather than a parameter
            // of this method.
            if (dtoContact.Contact == null)
                throw new ArgumentNullException("Contact");
            if (dtoContact.ContactAddress == null)
                throw new ArgumentNullException("ContactAddress");

            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            // Execute
            try
            {
                #region Write

                // Start transaction
                databaseStoreService.StartTransaction();

                // Set audit trail sub entity info
                databaseStoreService.AuditTrailCurrentSubEntity = GetContactRelationTypeAuditTrailSubEntity(relationType);

                // Add contact
                _addContactDataAccessService.Add(dtoContact.Contact);

                // Set audit trail sub entity info
                // Primary address of a contact has no own sub entity, so, assigned sub entity specific for primary address
                databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                // Add contact address
                _addContactAddressDataAccessService.Add(dtoContact.ContactAddress);

                // Add contact address association
                _addContactAddressAssociationDataAccessService.Add(new ContactToContactAddressAssociation() { ContactId = dtoContact.Contact.Id, ContactAddressId = dtoContact.ContactAddress.Id, AddressType = AddressType.Primary });

                // Commit transaction
                databaseStoreService.Commit();

                // Default return
                return new DtoBusinessEntity(true);

                #endregion
            }

            #region Exception handling

            catch (DataStoreException)
            {
                // Rollback and report failure
                databaseStoreService.Rollback();
                // A DataStoreException is not logged here; it is only rolled back and reported
                // with the general database failure id from the contact type message ids.
                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception unknownException)
            {
                // Rollback & log exception & escalate problem to upper layer
                databaseStoreService.Rollback();
                // Logging happens after rollback, and the bare throw keeps the original stack
                // trace for the caller.
                _logger.Error(unknownException, "Failure while adding contact.");
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Overloads Add by the extra token rather than by an Async suffix. Every data-access call
        /// is awaited inside the try, so a cancellation exception from any of them rolls back the
        /// whole add, including rows written before it. That exception is then logged and rethrown
        /// rather than reported as a failure.
        /// </summary>
        public async Task<DtoBusinessEntity> Add(DtoContact dtoContact, ContactRelationType relationType, CancellationToken cancellationToken)
        {
            // Check parameter
            if (dtoContact == null)
                throw new ArgumentNullException("dtoContact");
            if (dtoContact.Contact == null)
                throw new ArgumentNullException("Contact");
            if (dtoContact.ContactAddress == null)
                throw new ArgumentNullException("ContactAddress");

            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            // Execute
            try
            {
                #region Write

                // Start transaction
                databaseStoreService.StartTransaction();

                // Set audit trail sub entity info
                databaseStoreService.AuditTrailCurrentSubEntity = GetContactRelationTypeAuditTrailSubEntity(relationType);

                // Add contact
                await _addContactDataAccessService.AddAsync(dtoContact.Contact, cancellationToken);

                // Set audit trail sub entity info
                // Primary address of a contact has no own sub entity, so, assigned sub entity specific for primary address
                databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                // Add contact address
                await _addContactAddressDataAccessService.AddAsync(dtoContact.ContactAddress, cancellationToken);

                // Add contact address association
                await _addContactAddressAssociationDataAccessService.AddAsync(
                    new ContactToContactAddressAssociation()
                    {
                        ContactId = dtoContact.Contact.Id,
                        ContactAddressId = dtoContact.ContactAddress.Id,
                        AddressType = AddressType.Primary
                    },
                    cancellationToken);

                // Commit transaction
                databaseStoreService.Commit();

                // Default return
                return new DtoBusinessEntity(true);

                #endregion
            }

            #region Exception handling

            catch (DataStoreException)
            {
                // Rollback and report failure
                databaseStoreService.Rollback();
                // Same failure id as the synchronous Add, so the caller cannot tell from the
                // result which of the three writes failed.
                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception unknownException)
            {
                // Rollback & log exception & escalate problem to upper layer
                databaseStoreService.Rollback();
                _logger.Error(unknownException, "Failure while adding contact (async).");
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Requires the same three arguments as Add. The contact change runs under the
        /// relation-type sub-entity and the address change under the primary-address sub-entity. No
        /// association is written, so the existing link between contact and address is left as it
        /// is.
        /// </summary>
        public DtoBusinessEntity Update(DtoContact dtoContact, ContactRelationType relationType)
        {
            // Check parameter
            if (dtoContact == null)
                throw new ArgumentNullException("dtoContact");
            if (dtoContact.Contact == null)
                throw new ArgumentNullException("Contact");
            if (dtoContact.ContactAddress == null)
                throw new ArgumentNullException("ContactAddress");

            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            // Execute
            try
            {
                #region Write

                // Start transaction
                databaseStoreService.StartTransaction();

                // Set audit trail sub entity info
                databaseStoreService.AuditTrailCurrentSubEntity = GetContactRelationTypeAuditTrailSubEntity(relationType);

                // Change contact
                _changeContactDataAccessService.Change(dtoContact.Contact);

                // Set audit trail sub entity info
                // Primary address of a contact has no own sub entity, so, assigned sub entity specific for primary address
                databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                // Change contact address
                _changeContactAddressDataAccessService.Change(dtoContact.ContactAddress);

                // Commit transaction
                databaseStoreService.Commit();

                // Default return
                return new DtoBusinessEntity(true);

                #endregion
            }

            #region Exception handling

            catch (DataStoreException)
            {
                // Rollback and report failure
                databaseStoreService.Rollback();
                // The transaction is rolled back before returning, so neither the contact change
                // nor the address change is kept.
                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // Rollback and report concurrency failure
                databaseStoreService.Rollback();
                // C# rejects a catch for a type placed after a catch for its base type, so
                // DataStoreConcurrencyException does not derive from DataStoreException. It is
                // reported separately with the concurrency failure id, which lets callers tell a
                // conflicting edit from a general database failure.
                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception unknownException)
            {
                // Rollback & log exception & escalate problem to upper layer
                databaseStoreService.Rollback();
                _logger.Error(unknownException, "Failure while updating contact.");
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Mirrors Update with awaited, token-taking changes. Cancellation after the contact change
        /// rolls back that change too, and reaches the general catch, which logs and rethrows.
        /// </summary>
        public async Task<DtoBusinessEntity> UpdateAsync(DtoContact dtoContact, ContactRelationType relationType, CancellationToken cancellationToken)
        {
            // Check parameter
            if (dtoContact == null)
                throw new ArgumentNullException("dtoContact");
            if (dtoContact.Contact == null)
                throw new ArgumentNullException("Contact");
            if (dtoContact.ContactAddress == null)
                throw new ArgumentNullException("ContactAddress");

            // Initialize database manager
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            // Execute
            try
            {
                #region Write

                // Start transaction
                databaseStoreService.StartTransaction();

                // Set audit trail sub entity info
                databaseStoreService.AuditTrailCurrentSubEntity = GetContactRelationTypeAuditTrailSubEntity(relationType);

                // Change contact
                await _changeContactDataAccessService.ChangeAsync(dtoContact.Contact, cancellationToken);

                // Set audit trail sub entity info
                // Primary address of a contact has no own sub entity, so, assigned sub entity specific for primary address
                databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                // Change contact address
                await _changeContactAddressDataAccessService.ChangeAsync(dtoContact.ContactAddress, cancellationToken);

                // Commit transaction
                databaseStoreService.Commit();

                // Default return
                return new DtoBusinessEntity(true);

                #endregion
            }

            #region Exception handling

            catch (DataStoreException)
            {
                // Rollback and report failure
                databaseStoreService.Rollback();
                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // Rollback and report concurrency failure
                databaseStoreService.Rollback();
                // As in Update, a concurrency conflict from either awaited change returns
                // ConcurrencyFailure after rollback.
                return new DtoBusinessEntity(false, ContactTypeManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception unknownException)
            {
                // Rollback & log exception & escalate problem to upper layer
                databaseStoreService.Rollback();
                _logger.Error(unknownException, "Failure while updating contact (async).");
                throw;
            }

            #endregion
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps the five handled relation types to audit trail sub-entities; PreferredContact is
        /// recorded under the caregiver sub-entity and BirthMother under the mother sub-entity.
        /// </summary>
        private Guid? GetContactRelationTypeAuditTrailSubEntity(ContactRelationType relationType)
        {
            switch (relationType)
            {
                case ContactRelationType.Patient:
                    return AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatient;

                case ContactRelationType.BirthMother:
                    return AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityMother;

                case ContactRelationType.PreferredContact:
                    return AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityCaregiver;

                case ContactRelationType.Audiologist:
                    return AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityAudiologist;

                case ContactRelationType.Pediatrician:
                    return AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPediatrician;
            }
            // Any other relation type gives null, so the contact write in Add or Update runs with
            // no sub-entity set, while the address write still gets the primary-address
            // sub-entity.
            return null;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created from the log factory with the shared logger name and used only for exceptions
        /// that are rethrown.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Asked for the patient-and-tests store in every method; the returned store carries both
        /// the transaction and the current audit sub-entity.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddContactDataAccessService _addContactDataAccessService;
        private readonly IAddContactAddressDataAccessService _addContactAddressDataAccessService;
        /// <summary>
        /// Used only by the two Add overloads, to link the new contact to its address as primary.
        /// </summary>
        private readonly IAddContactAddressAssociationDataAccessService _addContactAddressAssociationDataAccessService;
        /// <summary>
        /// The change services are used only by Update and UpdateAsync, and the add services only
        /// by the two Add overloads.
        /// </summary>
        private readonly IChangeContactDataAccessService _changeContactDataAccessService;
        private readonly IChangeContactAddressDataAccessService _changeContactAddressDataAccessService;

        #endregion
    }
}
