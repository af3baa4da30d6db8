/*
 * Saves an edited patient record and its related data in one data store transaction: the patient
 * row, up to three contacts (the patient's own, the birth mother and a preferred contact), each
 * with an optional primary address, then free text comments, predefined comment associations and
 * risk indicators. Save and SaveAsync run the same sequence, one blocking and one awaiting each
 * data access call. Contacts and addresses with an empty id get a fresh Guid and are added with
 * their association rows, while those that already have an id are changed. The three collections
 * are reconciled against what the store holds for the patient. On failure the transaction is
 * rolled back and every id assigned during the call is reset to Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using AuditTrailSignatures = QuareVel.AuditTrail.Contracts.Model.AuditTrailSignatures;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.DtoPatientInfos
{
    /// <summary>
    ///     A service class to Save <see cref="DtoPatientInformation"/> entity.
    /// </summary>
    /// <seealso cref="ISaveDtoPatientInformationService"/>
    internal class DtoPatientInformationSaveService : ISaveDtoPatientInformationService
    {
        #region Fields

        /// <summary>
        ///     Instance of a logger to access logging targets.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        ///     Instance of a service to provide the database store.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        ///     Instance of a service to change patient data.
        /// </summary>
        private readonly IChangePatientDataAccessService _changePatientDataAccessService;

        /// <summary>
        ///     Instance of a service to add a contact.
        /// </summary>
        private readonly IAddContactDataAccessService _addContactDataAccessService;

        /// <summary>
        ///     Instance of a service to change a contact.
        /// </summary>
        private readonly IChangeContactDataAccessService _changeContactDataAccessService;

        /// <summary>
        ///     Instance of a service to add an association between a patient and a contact.
        /// </summary>
        private readonly IAddPatientContactAssociationDataAccessService _addPatientContactAssociationDataAccessService;

        /// <summary>
        ///     Instance of a service to add a contact address.
        /// </summary>
        private readonly IAddContactAddressDataAccessService _addContactAddressDataAccessService;

        /// <summary>
        ///     Instance of a service to change a contact address.
        /// </summary>
        private readonly IChangeContactAddressDataAccessService _changeContactAddressDataAccessService;

        /// <summary>
        ///     Instance of a service to add an association between a contact and a contact address.
        /// </summary>
        private readonly IAddContactAddressAssociationDataAccessService _addContactAddressAssociationDataAccessService;

        /// <summary>
        ///     Instance of a service to add a <see cref="FreeTextComment"/>.
        /// </summary>
        private readonly IAddFreeTextCommentDataAccessService _addFreeTextCommentDataAccessService;

        /// <summary>
        ///     Instance of a service to load a <see cref="FreeTextComment"/>.
        /// </summary>
        private readonly ILoadFreeTextCommentListDataAccessService _loadFreeTextCommentDataAccessService;

        /// <summary>
        ///     Instance of a service to delete a <see cref="FreeTextComment"/>.
        /// </summary>
        private readonly IDeleteFreeTextCommentDataAccessService _deleteFreeTextCommentDataAccessService;

        /// <summary>
        ///     Instance of a service to add a <see cref="PredefinedCommentAssociation"/>.
        /// </summary>
        private readonly IAddPredefinedCommentAssociationDataAccessService _addPredefinedCommentAssociationDataAccessService;

        /// <summary>
        ///     Instance of a service to load a <see cref="PredefinedCommentAssociation"/>.
        /// </summary>
        private readonly ILoadPredefinedCommentAssociationListDataAccessService _loadPredefinedCommentAssociationDataAccessService;

        /// <summary>
        ///     Instance of a service to delete a <see cref="PredefinedCommentAssociation"/>.
        /// </summary>
        private readonly IDeletePredefinedCommentAssociationDataAccessService _deletePredefinedCommentAssociationDataAccessService;

        /// <summary>
        ///     Instance of a service to add a <see cref="PatientRiskIndicator"/>.
        /// </summary>
        private readonly IAddPatientRiskIndicatorDataAccessService _addPatientRiskIndicatorDataAccessService;

        /// <summary>
        ///     Instance of a service to load a <see cref="PatientRiskIndicator"/>.
        /// </summary>
        private readonly ILoadPatientRiskIndicatorListDataAccessService _loadPatientRiskIndicatorDataAccessService;

        /// <summary>
        ///     Instance of a service to change a <see cref="PatientRiskIndicator"/>.
        /// </summary>
        private readonly IChangePatientRiskIndicatorDataAccessService _changePatientRiskIndicatorDataAccessService;

        /// <summary>
        ///     Instance of a service to delete a <see cref="PatientRiskIndicator"/>.
        /// </summary>
        private readonly IDeletePatientRiskIndicatorDataAccessService _deletePatientRiskIndicatorDataAccessService;

        #endregion


        /// <summary>
        ///     Initializes a new instance of the <see cref="DtoPatientInformationSaveService"/> class.
        /// </summary>
        /// <param name="logFactoryService">
        ///     The factory service providing required instances of a logger to access the logging.
        /// </param>
        /// <param name="dataStoreFactoryService">
        ///     The data store factory service.
        /// </param>
        /// <param name="changePatientDataAccessService">
        ///     The service providing changing of patients in the data access layer.
        /// </param>
        /// <param name="addContactDataAccessService">
        ///     The service providing adding of contacts in the data access layer.
        /// </param>
        /// <param name="changeContactDataAccessService">
        ///     The service providing changing of contacts in the data access layer.
        /// </param>
        /// <param name="addPatientContactAssociationDataAccessService">
        ///     The service providing adding of patient-contact associations in the data access layer.
        /// </param>
        /// <param name="addContactAddressDataAccessService">
        ///     The service providing adding of contact addresses in the data access layer.
        /// </param>
        /// <param name="changeContactAddressDataAccessService">
        ///     The service providing changing of contact addresses in the data access layer.
        /// </param>
        /// <param name="addContactAddressAssociationDataAccessService">
        ///     The service providing adding of contact-contact address associations in the data access layer.
        /// </param>
        /// <param name="addFreeTextCommentDataAccessService">
        ///     The service providing adding of a <see cref="FreeTextComment"/> in the data access layer.
        /// </param>
        /// <param name="loadFreeTextCommentDataAccessService">
        ///     The service providing loading of a <see cref="FreeTextComment"/> in the data access layer.
        /// </param>
        /// <param name="deleteFreeTextCommentDataAccessService">
        ///     The service providing deleting of a <see cref="FreeTextComment"/> in the data access layer.
        /// </param>
        /// <param name="addPredefinedCommentAssociationDataAccessService">
        ///     The service providing adding of a <see cref="PredefinedCommentAssociation"/> in the data access layer.
        /// </param>
        /// <param name="loadPredefinedCommentAssociationDataAccessService">
        ///     The service providing loading of a <see cref="PredefinedCommentAssociation"/> in the data access layer.
        /// </param>
        /// <param name="deletePredefinedCommentAssociationDataAccessService">
        ///     The service providing deleting of a <see cref="PredefinedCommentAssociation"/> in the data access layer.
        /// </param>
        /// <param name="addPatientRiskIndicatorDataAccessService">
        ///     The service providing adding of a <see cref="PatientRiskIndicator"/> in the data access layer.
        /// </param>
        /// <param name="loadPatientRiskIndicatorDataAccessService">
        ///     The service providing loading of a <see cref="PatientRiskIndicator"/> in the data access layer.
        /// </param>
        /// <param name="changePatientRiskIndicatorDataAccessService">
        ///     The service providing changing of a <see cref="PatientRiskIndicator"/> in the data access layer.
        /// </param>
        /// <param name="deletePatientRiskIndicatorDataAccessService">
        ///     The service providing deleting of a <see cref="PatientRiskIndicator"/> in the data access layer.
        /// </param>
        public DtoPatientInformationSaveService(
                ILogFactoryService                                    logFactoryService,
                IProvideDataStoreFactoryService                       dataStoreFactoryService,
                IChangePatientDataAccessService                       changePatientDataAccessService,
                IAddContactDataAccessService                          addContactDataAccessService,
                IChangeContactDataAccessService                       changeContactDataAccessService,
                IAddPatientContactAssociationDataAccessService        addPatientContactAssociationDataAccessService,
                IAddContactAddressDataAccessService                   addContactAddressDataAccessService,
                IChangeContactAddressDataAccessService                changeContactAddressDataAccessService,
                IAddContactAddressAssociationDataAccessService        addContactAddressAssociationDataAccessService,
                IAddFreeTextCommentDataAccessService                  addFreeTextCommentDataAccessService,
                ILoadFreeTextCommentListDataAccessService             loadFreeTextCommentDataAccessService,
                IDeleteFreeTextCommentDataAccessService               deleteFreeTextCommentDataAccessService,
                IAddPredefinedCommentAssociationDataAccessService     addPredefinedCommentAssociationDataAccessService,
                ILoadPredefinedCommentAssociationListDataAccessService loadPredefinedCommentAssociationDataAccessService,
                IDeletePredefinedCommentAssociationDataAccessService  deletePredefinedCommentAssociationDataAccessService,
                IAddPatientRiskIndicatorDataAccessService             addPatientRiskIndicatorDataAccessService,
                ILoadPatientRiskIndicatorListDataAccessService        loadPatientRiskIndicatorDataAccessService,
                IChangePatientRiskIndicatorDataAccessService          changePatientRiskIndicatorDataAccessService,
                IDeletePatientRiskIndicatorDataAccessService          deletePatientRiskIndicatorDataAccessService)
        {
            // The log factory is checked first but used only on the last line of the constructor.
            // It is not kept as a field; only the logger it creates is kept.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            // Every dependency is required. Each assignment throws ArgumentNullException naming
            // its own argument, so the first null one in declaration order is the one reported,
            // and no instance is built with a missing service.
            _dataStoreFactoryService              = dataStoreFactoryService              ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _changePatientDataAccessService       = changePatientDataAccessService       ?? throw new ArgumentNullException(nameof(changePatientDataAccessService));
            _addContactDataAccessService          = addContactDataAccessService          ?? throw new ArgumentNullException(nameof(addContactDataAccessService));
            _changeContactDataAccessService       = changeContactDataAccessService       ?? throw new ArgumentNullException(nameof(changeContactDataAccessService));
            _addPatientContactAssociationDataAccessService = addPatientContactAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addPatientContactAssociationDataAccessService));
            _addContactAddressDataAccessService           = addContactAddressDataAccessService           ?? throw new ArgumentNullException(nameof(addContactAddressDataAccessService));
            _changeContactAddressDataAccessService        = changeContactAddressDataAccessService        ?? throw new ArgumentNullException(nameof(changeContactAddressDataAccessService));
            _addContactAddressAssociationDataAccessService = addContactAddressAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addContactAddressAssociationDataAccessService));
            _addFreeTextCommentDataAccessService          = addFreeTextCommentDataAccessService          ?? throw new ArgumentNullException(nameof(addFreeTextCommentDataAccessService));
            _loadFreeTextCommentDataAccessService         = loadFreeTextCommentDataAccessService         ?? throw new ArgumentNullException(nameof(loadFreeTextCommentDataAccessService));
            _deleteFreeTextCommentDataAccessService       = deleteFreeTextCommentDataAccessService       ?? throw new ArgumentNullException(nameof(deleteFreeTextCommentDataAccessService));
            _addPredefinedCommentAssociationDataAccessService = addPredefinedCommentAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addPredefinedCommentAssociationDataAccessService));
            _loadPredefinedCommentAssociationDataAccessService = loadPredefinedCommentAssociationDataAccessService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentAssociationDataAccessService));
            _deletePredefinedCommentAssociationDataAccessService = deletePredefinedCommentAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deletePredefinedCommentAssociationDataAccessService));
            _addPatientRiskIndicatorDataAccessService     = addPatientRiskIndicatorDataAccessService     ?? throw new ArgumentNullException(nameof(addPatientRiskIndicatorDataAccessService));
            _loadPatientRiskIndicatorDataAccessService    = loadPatientRiskIndicatorDataAccessService    ?? throw new ArgumentNullException(nameof(loadPatientRiskIndicatorDataAccessService));
            _changePatientRiskIndicatorDataAccessService  = changePatientRiskIndicatorDataAccessService  ?? throw new ArgumentNullException(nameof(changePatientRiskIndicatorDataAccessService));
            _deletePatientRiskIndicatorDataAccessService  = deletePatientRiskIndicatorDataAccessService  ?? throw new ArgumentNullException(nameof(deletePatientRiskIndicatorDataAccessService));

            // One logger per service instance, created under the module's logger name and shared
            // by Save and SaveAsync for their failure messages.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }


        #region ISaveDtoPatientInformationService implementation

        /// <inheritdoc/>
        public DtoBusinessEntity Save(DtoPatientInformation dtoPatientInformation)
        {
            // A null input is rejected before a data store is fetched or a transaction is started,
            // so there is nothing to roll back in that case.
            if (dtoPatientInformation == null) throw new ArgumentNullException(nameof(dtoPatientInformation));

            // A data store service is fetched from the factory under the patient-and-tests
            // registration on every call. The transaction, the audit sub-entity settings, the
            // commit and the rollbacks below all act on this one instance.
            IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            // Holds each contact and address that receives a new id during this call, so the catch
            // blocks can reset exactly those ids to Guid.Empty after a rollback. Ids that the
            // caller's objects already carried are not in this list and are never touched.
            var entitiesWithNewId = new List<IProvideEntityWithId>();

            // Everything from StartTransaction through Commit sits in this try, so a failure at
            // any step, including Commit itself, ends in one of the three handlers, and each of
            // them rolls back.
            try
            {
                // The transaction is started before the first write, so the patient, contact,
                // address, comment and risk indicator changes commit or roll back as one unit.
                databaseStoreService.StartTransaction();

                #region Save patient

                // A null Patient only skips this update; the sections below still run.
                if (dtoPatientInformation.Patient != null)
                {
                    // Both name fields are normalised before the write. Surrounding whitespace is
                    // trimmed, and a value that trims to nothing becomes null. For example, "
                    // Smith " becomes "Smith" and "   " becomes null, while a null value stays
                    // null through the ?. operator.
                    dtoPatientInformation.Patient.Physician = dtoPatientInformation.Patient.Physician?.Trim();
                    // A ?.Length comparison with 0 is false when the value is null, so only a
                    // string that is empty after trimming is replaced here.
                    if (dtoPatientInformation.Patient.Physician?.Length == 0) dtoPatientInformation.Patient.Physician = null;

                    // The audiologist field gets the same trim-then-null treatment as the
                    // physician field above.
                    dtoPatientInformation.Patient.Audiologist = dtoPatientInformation.Patient.Audiologist?.Trim();
                    if (dtoPatientInformation.Patient.Audiologist?.Length == 0) dtoPatientInformation.Patient.Audiologist = null;

                    // The patient row only ever goes through the change service; this method has
                    // no path that adds a patient. The trimmed values also stay on the caller's
                    // object after the call.
                    _changePatientDataAccessService.Change(dtoPatientInformation.Patient);
                }

                #endregion


                #region Save patient's primary contact (and address, if applicable)

                // The group is saved when either the contact or its address was supplied. An
                // address on its own still needs a contact for its association, which is why one
                // is created below.
                if ((dtoPatientInformation.PatientContact != null) || (dtoPatientInformation.PatientContactAddress != null))
                {
                    // The sub-entity is set before the contact writes, so they run with the
                    // patient-contact value set. It is switched again before the address writes.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityPatient;

                    // The new Contact is stored on the caller's object, so a submission that has
                    // only an address still has a contact to link it to. That contact then goes
                    // through the same add-or-change choice as a supplied one.
                    if (dtoPatientInformation.PatientContact == null) dtoPatientInformation.PatientContact = new Contact();

                    // Adding needs both a patient and an empty contact id. Patient?.Id is a
                    // nullable Guid that is null only when Patient is null, so the first test is
                    // just a check that a patient is present. Every other case, including an empty
                    // contact id with no patient, goes to the change branch.
                    if (dtoPatientInformation.Patient?.Id != null && dtoPatientInformation.PatientContact.Id == Guid.Empty)
                    {   // add contact and patient-contact association

                        // The id is assigned before Add so the same value can be used in the
                        // patient-contact association written right after. Once the save commits,
                        // the new id stays on the submitted object, so a second save of the same
                        // object takes the change path instead of adding a duplicate.
                        dtoPatientInformation.PatientContact.Id = Guid.NewGuid();
                        // The contact is registered before Add is called, so if Add or any later
                        // step throws, the rollback handler still clears this id.
                        entitiesWithNewId.Add(dtoPatientInformation.PatientContact);
                        // The contact row is written before the association that refers to it.
                        _addContactDataAccessService.Add(dtoPatientInformation.PatientContact);

                        // Links the new contact to the patient with the Patient relation. The
                        // mother and caregiver groups build the same record with BirthMother and
                        // PreferredContact.
                        _addPatientContactAssociationDataAccessService.Add(
                                new PatientContactAssociation
                                    {
                                        PatientId      = dtoPatientInformation.Patient.Id,
                                        ContactId      = dtoPatientInformation.PatientContact.Id,
                                        RelationToPatient = ContactRelationType.Patient
                                    });
                    }
                    else
                    {   // change existing contact
                        
                        // An existing contact is updated as submitted. No association is written
                        // or checked on this path.
                        _changeContactDataAccessService.Change(dtoPatientInformation.PatientContact);
                    }


                    // handle primary address

                    if (dtoPatientInformation.PatientContactAddress != null)
                    {
                        // The sub-entity is switched here, so the address writes run under the
                        // primary-address value rather than the contact value set above.
                        databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                        // Whether the address is added or changed depends only on its own id, not
                        // on whether a patient is present, because its association links it to the
                        // contact rather than to the patient.
                        if (dtoPatientInformation.PatientContactAddress.Id == Guid.Empty)
                        {   // add contact address and contact-contactaddress association

                            // The id is assigned before both writes. The association below needs
                            // it, and once the save commits it stays on the submitted object.
                            dtoPatientInformation.PatientContactAddress.Id = Guid.NewGuid();
                            // The address is tracked for reset on rollback, the same way as the
                            // contact id.
                            entitiesWithNewId.Add(dtoPatientInformation.PatientContactAddress);
                            // The address row is written first, then its link row.
                            _addContactAddressDataAccessService.Add(dtoPatientInformation.PatientContactAddress);

                            // The link uses PatientContact.Id, which for a contact added above is
                            // the Guid just assigned. The address is marked Primary.
                            _addContactAddressAssociationDataAccessService.Add(
                                    new ContactToContactAddressAssociation
                                        {
                                            ContactId        = dtoPatientInformation.PatientContact.Id,
                                            ContactAddressId = dtoPatientInformation.PatientContactAddress.Id,
                                            AddressType      = AddressType.Primary,
                                        });
                        }
                        else
                        {   // change existing contact address
                            
                            // An existing address is updated in place, and its link to the contact
                            // is left as it is.
                            _changeContactAddressDataAccessService.Change(dtoPatientInformation.PatientContactAddress);
                        }
                    }
                }
                #endregion


                #region Save mother's contact (and address, if applicable)

                // The mother's group has the same shape as the patient's own contact: either her
                // contact or her address alone is enough to start it.
                if ((dtoPatientInformation.MotherContact != null) || (dtoPatientInformation.MotherContactAddress != null))
                {
                    // The mother's group has its own sub-entity values, one for the contact writes
                    // and one for the address writes.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityMother;

                    // When only a mother address was supplied, an empty Contact is created on the
                    // caller's object so the address can be linked.
                    if (dtoPatientInformation.MotherContact == null) dtoPatientInformation.MotherContact = new Contact();

                    // Same add rule as for the patient contact: a patient must be present and the
                    // mother contact's id must be empty. Otherwise the contact is changed.
                    if (dtoPatientInformation.Patient?.Id != null && dtoPatientInformation.MotherContact.Id == Guid.Empty)
                    {   // add contact and patient-contact association

                        // This fresh id is what both the BirthMother association below and the
                        // association for the mother's address refer to.
                        dtoPatientInformation.MotherContact.Id = Guid.NewGuid();
                        // It is registered for rollback reset before the first write that could
                        // fail.
                        entitiesWithNewId.Add(dtoPatientInformation.MotherContact);
                        _addContactDataAccessService.Add(dtoPatientInformation.MotherContact);

                        // BirthMother marks the link as the mother's. The three groups differ only
                        // in this relation value and in their audit sub-entities.
                        _addPatientContactAssociationDataAccessService.Add(
                                new PatientContactAssociation
                                    {
                                        PatientId      = dtoPatientInformation.Patient.Id,
                                        ContactId      = dtoPatientInformation.MotherContact.Id,
                                        RelationToPatient = ContactRelationType.BirthMother
                                    });
                    }
                    else
                    {   // change existing contact
                        
                        // An existing mother contact is updated without touching its association
                        // to the patient.
                        _changeContactDataAccessService.Change(dtoPatientInformation.MotherContact);
                    }


                    // handle primary address

                    if (dtoPatientInformation.MotherContactAddress != null)
                    {
                        // The mother's address writes run under her own primary-address
                        // sub-entity.
                        databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityMotherPrimaryAddress;

                        // As with the patient's address, an empty id selects the add path no
                        // matter whether a patient is present.
                        if (dtoPatientInformation.MotherContactAddress.Id == Guid.Empty)
                        {   // add contact address and contact-contactaddress association

                            // The new address id is needed by the association written right after
                            // the address row.
                            dtoPatientInformation.MotherContactAddress.Id = Guid.NewGuid();
                            // Tracked, so a rollback returns this address to an unsaved state.
                            entitiesWithNewId.Add(dtoPatientInformation.MotherContactAddress);
                            _addContactAddressDataAccessService.Add(dtoPatientInformation.MotherContactAddress);

                            // Links the address to MotherContact.Id; for a mother contact added
                            // above, that is the Guid assigned a few lines earlier.
                            _addContactAddressAssociationDataAccessService.Add(
                                    new ContactToContactAddressAssociation
                                        {
                                            ContactId        = dtoPatientInformation.MotherContact.Id,
                                            ContactAddressId = dtoPatientInformation.MotherContactAddress.Id,
                                            AddressType      = AddressType.Primary,
                                        });
                        }
                        else
                        {   // change existing contact address
                            
                            // An existing mother address is changed in place.
                            _changeContactAddressDataAccessService.Change(dtoPatientInformation.MotherContactAddress);
                        }
                    }
                }
                #endregion


                #region Save caregiver's contact (and address, if applicable)

                // The caregiver group uses the PreferredContact relation; otherwise it follows the
                // same steps as the two groups above.
                if ((dtoPatientInformation.CaregiverContact != null) || (dtoPatientInformation.CaregiverContactAddress != null))
                {
                    // Sets the caregiver sub-entity for the contact writes that follow.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityCaregiver;

                    // An address-only caregiver submission gets an empty Contact, so the address
                    // link has a contact to point at.
                    if (dtoPatientInformation.CaregiverContact == null) dtoPatientInformation.CaregiverContact = new Contact();

                    // Add only when a patient is present and the caregiver contact's id is empty;
                    // every other combination is a change.
                    if (dtoPatientInformation.Patient?.Id != null && dtoPatientInformation.CaregiverContact.Id == Guid.Empty)
                    {   // add contact and patient-contact association

                        // The new caregiver id is assigned before both the contact row and the
                        // PreferredContact association are written.
                        dtoPatientInformation.CaregiverContact.Id = Guid.NewGuid();
                        // Tracked for reset if the transaction is rolled back.
                        entitiesWithNewId.Add(dtoPatientInformation.CaregiverContact);
                        _addContactDataAccessService.Add(dtoPatientInformation.CaregiverContact);

                        // The PreferredContact relation is what distinguishes this link from the
                        // patient's own and the mother's.
                        _addPatientContactAssociationDataAccessService.Add(
                                new PatientContactAssociation
                                    {
                                        PatientId      = dtoPatientInformation.Patient.Id,
                                        ContactId      = dtoPatientInformation.CaregiverContact.Id,
                                        RelationToPatient = ContactRelationType.PreferredContact
                                    });
                    }
                    else
                    {   // change existing contact
                        
                        // An existing caregiver contact is updated; its patient association is not
                        // touched.
                        _changeContactDataAccessService.Change(dtoPatientInformation.CaregiverContact);
                    }


                    // handle primary address

                    if (dtoPatientInformation.CaregiverContactAddress != null)
                    {
                        // Caregiver address writes run under the caregiver primary-address
                        // sub-entity.
                        databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityCaregiverPrimaryAddress;

                        // An empty address id means a new address, whatever the state of the
                        // contact.
                        if (dtoPatientInformation.CaregiverContactAddress.Id == Guid.Empty)
                        {   // add contact address and contact-contactaddress association

                            // The fresh id is shared by the address row and its Primary link to
                            // the caregiver contact.
                            dtoPatientInformation.CaregiverContactAddress.Id = Guid.NewGuid();
                            // Tracked, so a rollback can reset it to Guid.Empty.
                            entitiesWithNewId.Add(dtoPatientInformation.CaregiverContactAddress);
                            _addContactAddressDataAccessService.Add(dtoPatientInformation.CaregiverContactAddress);

                            // Links the address to CaregiverContact.Id as its Primary address.
                            _addContactAddressAssociationDataAccessService.Add(
                                    new ContactToContactAddressAssociation
                                        {
                                            ContactId        = dtoPatientInformation.CaregiverContact.Id,
                                            ContactAddressId = dtoPatientInformation.CaregiverContactAddress.Id,
                                            AddressType      = AddressType.Primary,
                                        });
                        }
                        else
                        {   // change existing contact address
                            
                            // An existing caregiver address is changed in place.
                            _changeContactAddressDataAccessService.Change(dtoPatientInformation.CaregiverContactAddress);
                        }
                    }
                }
                // Cleared after the three contact groups, so the comment and risk indicator writes
                // below do not run with the last contact sub-entity still set.
                databaseStoreService.AuditTrailCurrentSubEntity = default;

                #endregion

                #region Save FreeTextComments

                // A null collection counts as an empty one. So submitting no free text comments at
                // all deletes every stored comment for the patient in the delete loop below.
                List<FreeTextComment> newFreeTextComments = dtoPatientInformation.FreeTextComments?.ToList() ?? new List<FreeTextComment>();
                // Null entries are dropped before the ids are taken, so they neither add nor
                // protect anything.
                List<System.Guid> newFreeTextCommentIds = newFreeTextComments.Where(ftc => ftc != null).Select(ftc => ftc.Id).ToList();

                // From here on Patient.Id is read directly, so a Patient must be present for the
                // save to get past this point. The stored comments are loaded with the patient id
                // as the only reference id.
                List<FreeTextComment> currentFreeTextComments = _loadFreeTextCommentDataAccessService.LoadFreeTextCommentsByReferenceIds(new Guid[] { dtoPatientInformation.Patient.Id }).ToList();
                List<System.Guid> currentFreeTextCommentIds = currentFreeTextComments.Where(ftc => ftc != null).Select(ftc => ftc.Id).ToList();

                // Except works as a set difference and removes duplicates, so an id listed twice
                // is added once. Example: submitted {A, B} and stored {B, C} gives A to add and C
                // to delete. B is left as stored, so a comment that already exists is never
                // rewritten here.
                IEnumerable<System.Guid> idsOfFreeTextCommentsToAdd = newFreeTextCommentIds.Except(currentFreeTextCommentIds);
                foreach (System.Guid freeTextCommentIdToAdd in idsOfFreeTextCommentsToAdd)
                {
                    // Takes the first non-null submitted comment with this id. One always exists,
                    // because the id came from that same filtered list.
                    FreeTextComment ftcToAdd = newFreeTextComments.Where(ftc => ftc != null).FirstOrDefault(ftc => ftc.Id == freeTextCommentIdToAdd);
                    _addFreeTextCommentDataAccessService.Add(ftcToAdd);
                }

                // The reverse difference: stored ids that are missing from the submission are
                // deleted by id.
                IEnumerable<System.Guid> idsOfFreeTextCommentsToDelete = currentFreeTextCommentIds.Except(newFreeTextCommentIds);
                foreach (System.Guid idOfFreeTextCommentToDelete in idsOfFreeTextCommentsToDelete)
                {
                    _deleteFreeTextCommentDataAccessService.Delete(idOfFreeTextCommentToDelete);
                }
                #endregion

                #region Save PredefinedCommentAssociations

                // Predefined comment associations are reconciled the same way, keyed by
                // AssociationId instead of Id. Associations present on both sides are left as
                // stored.
                List<PredefinedCommentAssociation> newPredefinedCommentAssociations = dtoPatientInformation.PredefinedCommentAssociations?.ToList() ?? new List<PredefinedCommentAssociation>();
                // Null entries are skipped before AssociationId is read.
                var newPredefinedCommentAssociationIds = newPredefinedCommentAssociations.Where(ftc => ftc != null).Select(pdc => pdc.AssociationId).ToList();

                // Stored associations are loaded with the patient id as the reference id, the same
                // way as the free text comments.
                List<PredefinedCommentAssociation> currentPredefinedCommentAssociations = _loadPredefinedCommentAssociationDataAccessService.LoadByReferenceIds(new Guid[] { dtoPatientInformation.Patient.Id }).ToList();
                List<System.Guid> currentPredefinedCommentAssociationIds = currentPredefinedCommentAssociations.Where(assoc => assoc != null).Select(assoc => assoc.AssociationId).ToList();

                // Example: submitted {P, Q} and stored {Q, R} gives P to add here and R to delete
                // below; Q is untouched.
                IEnumerable<System.Guid> idsOfPredefinedCommentAssociationToAdd = newPredefinedCommentAssociationIds.Except(currentPredefinedCommentAssociationIds);
                foreach (System.Guid predefinedCommentAssociationIdToAdd in idsOfPredefinedCommentAssociationToAdd)
                {
                    // Takes the first non-null submitted association with that AssociationId. It
                    // always exists, because the id came from the same filtered list.
                    PredefinedCommentAssociation ftcToAdd = newPredefinedCommentAssociations.Where(ftc => ftc != null).FirstOrDefault(ca => ca.AssociationId == predefinedCommentAssociationIdToAdd);
                    _addPredefinedCommentAssociationDataAccessService.Add(ftcToAdd);
                }

                // Associations that are stored but no longer submitted are deleted by their
                // AssociationId.
                IEnumerable<System.Guid> idsOfPredefinedCommentAssociationToDelete = currentPredefinedCommentAssociationIds.Except(newPredefinedCommentAssociationIds);
                foreach (System.Guid idOfPredefinedCommentAssociationToDelete in idsOfPredefinedCommentAssociationToDelete)
                {
                    _deletePredefinedCommentAssociationDataAccessService.Delete(idOfPredefinedCommentAssociationToDelete);
                }
                #endregion

                #region Save PatientRiskIndicators

                // Risk indicators are keyed by RiskIndicatorId and, unlike the comments, have
                // three outcomes: add, delete or change, with a value of 0 treated specially.
                List<PatientRiskIndicator> newPatientRiskIndicators = dtoPatientInformation.PatientRiskIndicators?.ToList() ?? new List<PatientRiskIndicator>();
                var newRiskIndicatorIds = newPatientRiskIndicators.Where(pri => pri != null).Select(pri => pri.RiskIndicatorId).ToList();

                // The stored indicators are loaded for the patient's id.
                List<PatientRiskIndicator> currentPatientRiskIndicators = _loadPatientRiskIndicatorDataAccessService.LoadPatientRiskIndicatorsByPatientIds(new Guid[] { dtoPatientInformation.Patient.Id }).ToList();
                var currentRiskIndicatorIds = currentPatientRiskIndicators.Where(pri => pri != null).Select(pri => pri.RiskIndicatorId).ToList();

                // Example: stored {A:2, B:1} and submitted {A:0, C:0, D:3}. The ids to add are {C,
                // D}; C is skipped because its value is 0, so only D is written. B is deleted
                // below. A is in both, and since its new value is 0 and its stored value 2 is not,
                // A is deleted rather than changed.
                IEnumerable<System.Guid> idsOfPatientRiskIndicatorsToAdd = newRiskIndicatorIds.Except(currentRiskIndicatorIds);
                foreach (Guid riskIndicatorIdToAdd in idsOfPatientRiskIndicatorsToAdd)
                {
                    // The first non-null submitted entry with this id; it is never null here,
                    // because the id was taken from the non-null entries.
                    PatientRiskIndicator caToAdd = newPatientRiskIndicators.Where(pri => pri != null).FirstOrDefault(pri => pri.RiskIndicatorId == riskIndicatorIdToAdd);
                    // A value of exactly 0 is not stored as a new row. A null value compares
                    // unequal to (int?)0 under lifted comparison, so it is added.
                    if (caToAdd.RiskIndicatorValue != (int?)0)
                    {
                        _addPatientRiskIndicatorDataAccessService.AddPatientRiskIndicator(caToAdd);
                    }
                }
               
                // Stored indicators that are missing from the submission are deleted.
                IEnumerable<System.Guid> idsOfPatientRiskIndicatorsToDelete = currentRiskIndicatorIds.Except(newRiskIndicatorIds);
                foreach (System.Guid riskIndicatorIdToDelete in idsOfPatientRiskIndicatorsToDelete)
                {
                    // The stored entry is looked up again, because the delete call needs its
                    // PatientId as well as the indicator id.
                    PatientRiskIndicator ri = currentPatientRiskIndicators.Where(pri => pri != null).FirstOrDefault(pri => pri.RiskIndicatorId == riskIndicatorIdToDelete);
                    _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicator(ri.RiskIndicatorId, ri.PatientId);
                }
    
                // Intersect yields each id present on both sides once.
                IEnumerable<System.Guid> idsOfPatientRiskIndicatorsToChange = newRiskIndicatorIds.Intersect(currentRiskIndicatorIds);
                foreach (Guid riskIndicatorIdToChange in idsOfPatientRiskIndicatorsToChange)
                {
                    // Reads the submitted entry from the original collection rather than the
                    // copied list. The collection cannot be null here, because this id came from
                    // it, and the first non-null match is used.
                    PatientRiskIndicator ri = dtoPatientInformation.PatientRiskIndicators.FirstOrDefault(pri => pri != null && pri.RiskIndicatorId == riskIndicatorIdToChange);
                    // The stored entry supplies the indicator and patient ids if this indicator
                    // turns out to be deleted.
                    PatientRiskIndicator existingRi = currentPatientRiskIndicators.FirstOrDefault(pri => pri != null && pri.RiskIndicatorId == riskIndicatorIdToChange);
                    // A submitted 0 deletes the stored row only when the stored value is not
                    // already 0. Any other new value, including null, goes to the change service.
                    // Examples: stored 2 and new 0 deletes; stored null and new 0 deletes; stored
                    // 0 and new 0 changes; stored 2 and new 5 changes.
                    if (ri.RiskIndicatorValue == (int?)0 && existingRi?.RiskIndicatorValue != (int?)0)
                    {
                            _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicator(existingRi.RiskIndicatorId, existingRi.PatientId);
                    }
                    else
                    {
                        _changePatientRiskIndicatorDataAccessService.ChangePatientRiskIndicator(ri);
                    }
                }

                #endregion

                // Commit is the last step in the try. If it throws, the handlers below still roll
                // back and clear the assigned ids.
                databaseStoreService.Commit();
            }
            catch (DataStoreConcurrencyException ex)
            {
                // A concurrency failure comes back to the caller as an unsuccessful result with
                // the concurrency message id instead of being thrown. C# accepts a handler for a
                // derived exception type only before a handler for its base type.
                databaseStoreService.Rollback();
                // Resetting the ids after the rollback makes the caller's new contacts and
                // addresses look unsaved again, so a retry with the same object takes the add path
                // instead of changing rows that were never committed.
                entitiesWithNewId.ForEach(e => e.Id = Guid.Empty);
                // Patient?.Id keeps the log call from throwing when Patient is null; a null Guid?
                // is written into the message as empty text.
                _logger.Error(ex, $"Data store concurrency failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
                // The failed result carries only a message id; details go to the log.
                return new DtoBusinessEntity(false, PatientManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exDataStore)
            {
                // Other data store failures get the same rollback and id reset but a separate save
                // failure message id.
                databaseStoreService.Rollback();
                entitiesWithNewId.ForEach(e => e.Id = Guid.Empty);
                _logger.Error(exDataStore, $"Data store failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
                return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception ex)
            {
                // Any other exception is rolled back, logged, and then rethrown with a bare throw,
                // which keeps its original stack trace.
                databaseStoreService.Rollback();
                entitiesWithNewId.ForEach(e => e.Id = Guid.Empty);
                _logger.Error(ex, $"Failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
                throw;
            }

            // Reached only when Commit returned without throwing.
            return new DtoBusinessEntity(true);
        }

        /// <inheritdoc/>
        public async Task<DtoBusinessEntity> SaveAsync(DtoPatientInformation dtoPatientInformation, CancellationToken cancellationToken)
        {
            // Because this is an async method, the ArgumentNullException is stored in the returned
            // task and surfaces when the task is awaited, not when SaveAsync is called.
            if (dtoPatientInformation == null) throw new ArgumentNullException(nameof(dtoPatientInformation));

            // As in Save, one data store instance per call carries the transaction and the audit
            // sub-entity for every write below.
            IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            var entitiesWithNewId = new List<IProvideEntityWithId>();

            try
            {
                // StartTransaction, Commit and Rollback are still synchronous calls here; only the
                // data access calls are awaited.
                databaseStoreService.StartTransaction();

                #region Save patient

                // Same normalisation as in Save: trimmed names, and names that trim to nothing
                // become null.
                if (dtoPatientInformation.Patient != null)
                {
                    dtoPatientInformation.Patient.Physician = dtoPatientInformation.Patient.Physician?.Trim();
                    // Only an empty string after trimming is replaced; null stays null.
                    if (dtoPatientInformation.Patient.Physician?.Length == 0) dtoPatientInformation.Patient.Physician = null;

                    dtoPatientInformation.Patient.Audiologist = dtoPatientInformation.Patient.Audiologist?.Trim();
                    // The audiologist field gets the same trim-then-null rule.
                    if (dtoPatientInformation.Patient.Audiologist?.Length == 0) dtoPatientInformation.Patient.Audiologist = null;

                    // The token is passed to every awaited data access call in this method, so
                    // cancellation can interrupt any step before Commit.
                    await _changePatientDataAccessService.ChangeAsync(dtoPatientInformation.Patient, cancellationToken);
                }

                #endregion


                #region Save patient's primary contact (and address, if applicable)

                // Either the patient contact or its address alone is enough to save this group.
                if ((dtoPatientInformation.PatientContact != null) || (dtoPatientInformation.PatientContactAddress != null))
                {
                    // Sets the patient-contact sub-entity for the contact writes that follow.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityPatient;

                    // Gives an address-only submission a contact on the caller's object to link
                    // the address to.
                    if (dtoPatientInformation.PatientContact == null) dtoPatientInformation.PatientContact = new Contact();

                    // This tests Patient != null directly, which selects the same cases as Save's
                    // Patient?.Id != null: Id is used as a plain Guid in the association and the
                    // load arrays below, so it is null only when Patient is.
                    if (dtoPatientInformation.Patient != null && dtoPatientInformation.PatientContact.Id == Guid.Empty)
                    {   // add contact and patient-contact association

                        // The id is assigned before AddAsync so the association written next can
                        // reference it, and so it stays on the submitted object once committed.
                        dtoPatientInformation.PatientContact.Id = Guid.NewGuid();
                        // Registered before the awaited write, so a fault or a cancellation during
                        // AddAsync still gets this id reset.
                        entitiesWithNewId.Add(dtoPatientInformation.PatientContact);
                        // The contact row is written before the association that refers to it.
                        await _addContactDataAccessService.AddAsync(dtoPatientInformation.PatientContact, cancellationToken);

                        // The Patient relation links the new contact to the patient; the token is
                        // passed along with it.
                        await _addPatientContactAssociationDataAccessService.AddAsync(
                                new PatientContactAssociation
                                    {
                                        PatientId      = dtoPatientInformation.Patient.Id,
                                        ContactId      = dtoPatientInformation.PatientContact.Id,
                                        RelationToPatient = ContactRelationType.Patient
                                    },
                                cancellationToken);
                    }
                    else
                    {   // change existing contact
                        
                        // An existing contact is changed; its association is not touched.
                        await _changeContactDataAccessService.ChangeAsync(dtoPatientInformation.PatientContact, cancellationToken);
                    }


                    // handle primary address

                    if (dtoPatientInformation.PatientContactAddress != null)
                    {
                        // Address writes run under the patient primary-address sub-entity.
                        databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                        // An empty id adds a new address; any other id changes the stored one.
                        if (dtoPatientInformation.PatientContactAddress.Id == Guid.Empty)
                        {   // add contact address and contact-contactaddress association

                            // The new id is needed by the link row written next.
                            dtoPatientInformation.PatientContactAddress.Id = Guid.NewGuid();
                            // Tracked for reset on rollback.
                            entitiesWithNewId.Add(dtoPatientInformation.PatientContactAddress);
                            await _addContactAddressDataAccessService.AddAsync(dtoPatientInformation.PatientContactAddress, cancellationToken);

                            // Links the address to PatientContact.Id as Primary.
                            await _addContactAddressAssociationDataAccessService.AddAsync(
                                    new ContactToContactAddressAssociation
                                        {
                                            ContactId        = dtoPatientInformation.PatientContact.Id,
                                            ContactAddressId = dtoPatientInformation.PatientContactAddress.Id,
                                            AddressType      = AddressType.Primary,
                                        },
                                    cancellationToken);
                        }
                        else
                        {   // change existing contact address
                            
                            // An existing address is changed in place; its link stays as it is.
                            await _changeContactAddressDataAccessService.ChangeAsync(dtoPatientInformation.PatientContactAddress, cancellationToken);
                        }
                    }
                }
                #endregion


                #region Save mother's contact (and address, if applicable)

                // The mother group starts when her contact or her address was supplied.
                if ((dtoPatientInformation.MotherContact != null) || (dtoPatientInformation.MotherContactAddress != null))
                {
                    // Mother contact writes run under the mother sub-entity.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityMother;

                    // An empty Contact is created for a mother address that was submitted without
                    // a contact.
                    if (dtoPatientInformation.MotherContact == null) dtoPatientInformation.MotherContact = new Contact();

                    // Adds the mother contact only when a patient is present and the contact's id
                    // is empty.
                    if (dtoPatientInformation.Patient != null && dtoPatientInformation.MotherContact.Id == Guid.Empty)
                    {   // add contact and patient-contact association

                        // The fresh id is referenced by both the BirthMother association and the
                        // mother's address link.
                        dtoPatientInformation.MotherContact.Id = Guid.NewGuid();
                        // Tracked, so a failed save returns it to Guid.Empty.
                        entitiesWithNewId.Add(dtoPatientInformation.MotherContact);
                        await _addContactDataAccessService.AddAsync(dtoPatientInformation.MotherContact, cancellationToken);

                        // BirthMother is the relation used for this group.
                        await _addPatientContactAssociationDataAccessService.AddAsync(
                                new PatientContactAssociation
                                    {
                                        PatientId      = dtoPatientInformation.Patient.Id,
                                        ContactId      = dtoPatientInformation.MotherContact.Id,
                                        RelationToPatient = ContactRelationType.BirthMother
                                    },
                                cancellationToken);
                    }
                    else
                    {   // change existing contact
                        
                        // An existing mother contact is changed without touching its association.
                        await _changeContactDataAccessService.ChangeAsync(dtoPatientInformation.MotherContact, cancellationToken);
                    }


                    // handle primary address

                    if (dtoPatientInformation.MotherContactAddress != null)
                    {
                        // Mother address writes run under her primary-address sub-entity.
                        databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityMotherPrimaryAddress;

                        // Add or change for the mother's address depends only on its id.
                        if (dtoPatientInformation.MotherContactAddress.Id == Guid.Empty)
                        {   // add contact address and contact-contactaddress association

                            // Assigned before the two writes that need it.
                            dtoPatientInformation.MotherContactAddress.Id = Guid.NewGuid();
                            // Tracked for rollback reset.
                            entitiesWithNewId.Add(dtoPatientInformation.MotherContactAddress);
                            await _addContactAddressDataAccessService.AddAsync(dtoPatientInformation.MotherContactAddress, cancellationToken);

                            // Links the address to MotherContact.Id as Primary.
                            await _addContactAddressAssociationDataAccessService.AddAsync(
                                    new ContactToContactAddressAssociation
                                        {
                                            ContactId        = dtoPatientInformation.MotherContact.Id,
                                            ContactAddressId = dtoPatientInformation.MotherContactAddress.Id,
                                            AddressType      = AddressType.Primary,
                                        },
                                    cancellationToken);
                        }
                        else
                        {   // change existing contact address
                            
                            // Changes an existing mother address.
                            await _changeContactAddressDataAccessService.ChangeAsync(dtoPatientInformation.MotherContactAddress, cancellationToken);
                        }
                    }
                }
                #endregion


                #region Save caregiver's contact (and address, if applicable)

                // The caregiver group is saved with the PreferredContact relation.
                if ((dtoPatientInformation.CaregiverContact != null) || (dtoPatientInformation.CaregiverContactAddress != null))
                {
                    // Caregiver contact writes run under the caregiver sub-entity.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityCaregiver;

                    // An address-only caregiver submission gets an empty Contact to link to.
                    if (dtoPatientInformation.CaregiverContact == null) dtoPatientInformation.CaregiverContact = new Contact();

                    // Adds the caregiver contact only when a patient is present and its id is
                    // empty.
                    if (dtoPatientInformation.Patient != null && dtoPatientInformation.CaregiverContact.Id == Guid.Empty)
                    {   // add contact and patient-contact association

                        // The fresh id is shared by the contact row, the PreferredContact
                        // association and the address link.
                        dtoPatientInformation.CaregiverContact.Id = Guid.NewGuid();
                        // Tracked for reset on rollback.
                        entitiesWithNewId.Add(dtoPatientInformation.CaregiverContact);
                        await _addContactDataAccessService.AddAsync(dtoPatientInformation.CaregiverContact, cancellationToken);

                        // The PreferredContact relation distinguishes this link from the other two
                        // groups.
                        await _addPatientContactAssociationDataAccessService.AddAsync(
                                new PatientContactAssociation
                                    {
                                        PatientId      = dtoPatientInformation.Patient.Id,
                                        ContactId      = dtoPatientInformation.CaregiverContact.Id,
                                        RelationToPatient = ContactRelationType.PreferredContact
                                    },
                                cancellationToken);
                    }
                    else
                    {   // change existing contact
                        
                        // Changes an existing caregiver contact.
                        await _changeContactDataAccessService.ChangeAsync(dtoPatientInformation.CaregiverContact, cancellationToken);
                    }


                    // handle primary address

                    if (dtoPatientInformation.CaregiverContactAddress != null)
                    {
                        // Caregiver address writes run under the caregiver primary-address
                        // sub-entity.
                        databaseStoreService.AuditTrailCurrentSubEntity = AuditTrailSignatures.DataEntrySubEntityCaregiverPrimaryAddress;

                        // An empty id means a new caregiver address.
                        if (dtoPatientInformation.CaregiverContactAddress.Id == Guid.Empty)
                        {   // add contact address and contact-contactaddress association

                            // Assigned before the address row and its link are written.
                            dtoPatientInformation.CaregiverContactAddress.Id = Guid.NewGuid();
                            // Tracked for rollback reset.
                            entitiesWithNewId.Add(dtoPatientInformation.CaregiverContactAddress);
                            await _addContactAddressDataAccessService.AddAsync(dtoPatientInformation.CaregiverContactAddress, cancellationToken);

                            // Links the address to CaregiverContact.Id as Primary.
                            await _addContactAddressAssociationDataAccessService.AddAsync(
                                    new ContactToContactAddressAssociation
                                        {
                                            ContactId        = dtoPatientInformation.CaregiverContact.Id,
                                            ContactAddressId = dtoPatientInformation.CaregiverContactAddress.Id,
                                            AddressType      = AddressType.Primary,
                                        },
                                    cancellationToken);
                        }
                        else
                        {   // change existing contact address
                            
                            // Changes an existing caregiver address.
                            await _changeContactAddressDataAccessService.ChangeAsync(dtoPatientInformation.CaregiverContactAddress, cancellationToken);
                        }
                    }
                }
                // Cleared, so the writes below do not carry the last contact sub-entity.
                databaseStoreService.AuditTrailCurrentSubEntity = default;

                #endregion

                #region Save FreeTextComments

                // A null collection is treated as empty, which deletes every stored free text
                // comment for the patient.
                List<FreeTextComment> newFreeTextComments = dtoPatientInformation.FreeTextComments?.ToList() ?? new List<FreeTextComment>();
                List<System.Guid> newFreeTextCommentIds = newFreeTextComments.Where(ftc => ftc != null).Select(ftc => ftc.Id).ToList();

                // The awaited load is copied to a list, so the stored state is read once before
                // both differences are taken; Patient must be non-null to reach this point.
                List<FreeTextComment> currentFreeTextComments = (await _loadFreeTextCommentDataAccessService.LoadFreeTextCommentsByReferenceIdsAsync(new Guid[] { dtoPatientInformation.Patient.Id }, cancellationToken)).ToList();
                List<System.Guid> currentFreeTextCommentIds = currentFreeTextComments.Where(ftc => ftc != null).Select(ftc => ftc.Id).ToList();

                // Ids submitted but not yet stored are added; duplicates collapse because Except
                // is a set difference.
                IEnumerable<System.Guid> idsOfFreeTextCommentsToAdd = newFreeTextCommentIds.Except(currentFreeTextCommentIds);
                foreach (System.Guid freeTextCommentIdToAdd in idsOfFreeTextCommentsToAdd)
                {
                    // The matching comment always exists, because the id came from the same
                    // non-null entries.
                    FreeTextComment ftcToAdd = newFreeTextComments.Where(ftc => ftc != null).FirstOrDefault(ftc => ftc.Id == freeTextCommentIdToAdd);
                    await _addFreeTextCommentDataAccessService.AddAsync(ftcToAdd, cancellationToken);
                }

                // Stored comments that are missing from the submission are deleted by id.
                IEnumerable<System.Guid> idsOfFreeTextCommentsToDelete = currentFreeTextCommentIds.Except(newFreeTextCommentIds);
                foreach (System.Guid idOfFreeTextCommentToDelete in idsOfFreeTextCommentsToDelete)
                {
                    await _deleteFreeTextCommentDataAccessService.DeleteAsync(idOfFreeTextCommentToDelete, cancellationToken);
                }
                #endregion

                #region Save PredefinedCommentAssociations

                // Predefined comment associations are reconciled by AssociationId; ones present on
                // both sides are not written.
                List<PredefinedCommentAssociation> newPredefinedCommentAssociations = dtoPatientInformation.PredefinedCommentAssociations?.ToList() ?? new List<PredefinedCommentAssociation>();
                var newPredefinedCommentAssociationIds = newPredefinedCommentAssociations.Where(ftc => ftc != null).Select(pdc => pdc.AssociationId).ToList();

                // Stored associations are loaded once for the patient's id and copied to a list.
                List<PredefinedCommentAssociation> currentPredefinedCommentAssociations = (await _loadPredefinedCommentAssociationDataAccessService.LoadByReferenceIdsAsync(new Guid[] { dtoPatientInformation.Patient.Id }, cancellationToken)).ToList();
                List<System.Guid> currentPredefinedCommentAssociationIds = currentPredefinedCommentAssociations.Where(assoc => assoc != null).Select(assoc => assoc.AssociationId).ToList();

                // New association ids are those submitted but not stored.
                IEnumerable<System.Guid> idsOfPredefinedCommentAssociationToAdd = newPredefinedCommentAssociationIds.Except(currentPredefinedCommentAssociationIds);
                foreach (System.Guid predefinedCommentAssociationIdToAdd in idsOfPredefinedCommentAssociationToAdd)
                {
                    // The first non-null submitted association with this id is written.
                    PredefinedCommentAssociation ftcToAdd = newPredefinedCommentAssociations.Where(ftc => ftc != null).FirstOrDefault(ca => ca.AssociationId == predefinedCommentAssociationIdToAdd);
                    await _addPredefinedCommentAssociationDataAccessService.AddAsync(ftcToAdd, cancellationToken);
                }

                // Stored associations that are no longer submitted are deleted.
                IEnumerable<System.Guid> idsOfPredefinedCommentAssociationToDelete = currentPredefinedCommentAssociationIds.Except(newPredefinedCommentAssociationIds);
                foreach (System.Guid idOfPredefinedCommentAssociationToDelete in idsOfPredefinedCommentAssociationToDelete)
                {
                    await _deletePredefinedCommentAssociationDataAccessService.DeleteAsync(idOfPredefinedCommentAssociationToDelete, cancellationToken);
                }
                #endregion

                #region Save PatientRiskIndicators

                // Risk indicators follow the same add, delete and change rules as in Save,
                // including the special handling of a value of 0.
                List<PatientRiskIndicator> newPatientRiskIndicators = dtoPatientInformation.PatientRiskIndicators?.ToList() ?? new List<PatientRiskIndicator>();
                var newRiskIndicatorIds = newPatientRiskIndicators.Where(pri => pri != null).Select(pri => pri.RiskIndicatorId).ToList();

                // The stored indicators for the patient are loaded once and copied to a list.
                List<PatientRiskIndicator> currentPatientRiskIndicators = (await _loadPatientRiskIndicatorDataAccessService.LoadPatientRiskIndicatorsByPatientIdsAsync(new Guid[] { dtoPatientInformation.Patient.Id }, cancellationToken)).ToList();
                var currentRiskIndicatorIds = currentPatientRiskIndicators.Where(pri => pri != null).Select(pri => pri.RiskIndicatorId).ToList();

                // Example: stored {A:2}, submitted {A:5, C:0}. C is a candidate to add but is
                // skipped for its 0 value, and A is handled in the change loop below.
                IEnumerable<System.Guid> idsOfPatientRiskIndicatorsToAdd = newRiskIndicatorIds.Except(currentRiskIndicatorIds);
                foreach (Guid riskIndicatorIdToAdd in idsOfPatientRiskIndicatorsToAdd)
                {
                    // Never null, because the id came from the non-null submitted entries.
                    PatientRiskIndicator caToAdd = newPatientRiskIndicators.Where(pri => pri != null).FirstOrDefault(pri => pri.RiskIndicatorId == riskIndicatorIdToAdd);
                    // Only an exact 0 is skipped; null and nonzero values are added.
                    if (caToAdd.RiskIndicatorValue != (int?)0)
                    {
                        await _addPatientRiskIndicatorDataAccessService.AddPatientRiskIndicatorAsync(caToAdd, cancellationToken);
                    }
                }

                // Stored indicators missing from the submission are deleted using their stored
                // indicator and patient ids.
                IEnumerable<System.Guid> idsOfPatientRiskIndicatorsToDelete = currentRiskIndicatorIds.Except(newRiskIndicatorIds);
                foreach (System.Guid riskIndicatorIdToDelete in idsOfPatientRiskIndicatorsToDelete)
                {
                    // The delete call needs the stored entry's PatientId, so the entry is looked
                    // up again.
                    PatientRiskIndicator ri = currentPatientRiskIndicators.Where(pri => pri != null).FirstOrDefault(pri => pri.RiskIndicatorId == riskIndicatorIdToDelete);
                    await _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicatorAsync(ri.RiskIndicatorId, ri.PatientId, cancellationToken);
                }
    
                // Ids present on both sides, each once, are either changed or deleted below.
                IEnumerable<System.Guid> idsOfPatientRiskIndicatorsToChange = newRiskIndicatorIds.Intersect(currentRiskIndicatorIds);
                foreach (Guid riskIndicatorIdToChange in idsOfPatientRiskIndicatorsToChange)
                {
                    // The first non-null submitted entry with this id, read from the original
                    // collection.
                    PatientRiskIndicator ri = dtoPatientInformation.PatientRiskIndicators.FirstOrDefault(pri => pri != null && pri.RiskIndicatorId == riskIndicatorIdToChange);
                    PatientRiskIndicator existingRi = currentPatientRiskIndicators.FirstOrDefault(pri => pri != null && pri.RiskIndicatorId == riskIndicatorIdToChange);
                    // Deletes when the new value is 0 and the stored value is not 0 (null counts
                    // as not 0); otherwise the submitted entry is written through the change
                    // service.
                    if (ri.RiskIndicatorValue == (int?)0 && existingRi?.RiskIndicatorValue != (int?)0)
                    {
                            await _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicatorAsync(existingRi.RiskIndicatorId, existingRi.PatientId, cancellationToken);
                    }
                    else
                    {
                        await _changePatientRiskIndicatorDataAccessService.ChangePatientRiskIndicatorAsync(ri, cancellationToken);
                    }
                }

                #endregion

                // Commit is not awaited and takes no token. Once it returns, the only step left is
                // the success return, so cancellation can no longer affect the save.
                databaseStoreService.Commit();
            }
            catch (DataStoreConcurrencyException ex)
            {
                // Same outcome as in Save: roll back, reset the new ids, log the failure and
                // return the concurrency message id.
                databaseStoreService.Rollback();
                entitiesWithNewId.ForEach(e => e.Id = Guid.Empty);
                // The "(async)" suffix marks log entries that come from this method rather than
                // from Save.
                _logger.Error(ex, $"Data store concurrency failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\" (async).");
                return new DtoBusinessEntity(false, PatientManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exDataStore)
            {
                // Other data store failures are rolled back and reported with the save failure
                // message id.
                databaseStoreService.Rollback();
                entitiesWithNewId.ForEach(e => e.Id = Guid.Empty);
                _logger.Error(exDataStore, $"Data store failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\" (async).");
                return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception ex)
            {
                // Any other exception, including a cancellation exception that is not a data store
                // exception, is rolled back, its new ids are reset, and it is rethrown.
                databaseStoreService.Rollback();
                entitiesWithNewId.ForEach(e => e.Id = Guid.Empty);
                _logger.Error(ex, $"Failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\" (async).");
                throw;
            }

            // Reached only after a successful Commit.
            return new DtoBusinessEntity(true);
        }

        #endregion
    }
}
