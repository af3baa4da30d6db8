/*
 * Saves a patient record with its contacts, addresses, comments and risk indicators as one data
 * store transaction, in a synchronous and an asynchronous form that follow the same steps. Each
 * call gets a data store service from the factory, starts a transaction and trims the physician
 * and audiologist names. It writes the patient, then the patient, mother and caregiver sections,
 * each with its contact, a patient-contact association, and an optional primary address and its
 * association. Comments, predefined comment associations and nonzero risk indicators follow. The
 * audit sub-entity marker on the store is switched before each section. The finally block commits
 * or rolls back, depending on whether a catch block ran.
 */
namespace QuareVel.PatientManagement.Services.DtoPatientInfos;

/// <summary>
/// Implements the service which is responsible for the persistence of a <see cref="PatientManagement.Model.Patient"/>
/// object.
/// </summary>
internal class DtoPatientInformationAddService : Contracts.Services.DtoPatientInfos.IAddDtoPatientInformationService
{
    /// <summary>
    /// Built from the log factory in the constructor and used only in the catch blocks, to log the
    /// patient id and the exception before rollback.
    /// </summary>
    private readonly Logger.Contracts.Services.ILogger _logger;
    /// <summary>
    /// Asked on each Add or AddAsync call for the store whose transaction, commit, rollback and
    /// audit sub-entity marker frame all writes of that call.
    /// </summary>
    private readonly DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Writes the patient row; it is called before any association, which reads Patient.Id
    /// afterwards.
    /// </summary>
    private readonly DataAccessLayer.Contracts.PatientManagement.Services.Patients.IAddPatientDataAccessService
        _addPatientDataAccessService;

    /// <summary>
    /// Links a contact to the patient with a relation type: Patient, BirthMother or
    /// PreferredContact, by section.
    /// </summary>
    private readonly DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations.
        IAddPatientContactAssociationDataAccessService _addPatientContactAssociationDataAccessService;

    /// <summary>
    /// Used three times per call at most, once for each of the patient, mother and caregiver
    /// contacts.
    /// </summary>
    private readonly DataAccessLayer.Contracts.PatientManagement.Services.Contacts.IAddContactDataAccessService
        _addContactDataAccessService;

    /// <summary>
    /// Links a contact to its address; every association created here uses AddressType.Primary.
    /// </summary>
    private readonly DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations.
        IAddContactAddressAssociationDataAccessService _addContactAddressAssociationDataAccessService;

    /// <summary>
    /// Writes the address object from the DTO; the association that follows reads its Id.
    /// </summary>
    private readonly DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses.
        IAddContactAddressDataAccessService _addContactAddressDataAccessService;

    private readonly DataAccessLayer.Contracts.FreeTextCommentManagement.Services.IAddFreeTextCommentDataAccessService
        _addFreeTextCommentDataAccessService;

    /// <summary>
    /// Each entry passed to it has had a new AssociationId set just before the call.
    /// </summary>
    private readonly DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services.
        IAddPredefinedCommentAssociationDataAccessService _addPredefinedCommentAssociationDataAccessService;

    /// <summary>
    /// Called only for entries whose RiskIndicatorValue is not zero.
    /// </summary>
    private readonly DataAccessLayer.Contracts.RiskIndicatorManagement.Services.
        IAddPatientRiskIndicatorDataAccessService _addPatientRiskIndicatorDataAccessService;

    /// <summary>
    /// Takes a log factory rather than a logger and stores every other dependency, throwing
    /// ArgumentNullException for the first null argument, checked in parameter order.
    /// </summary>
    public DtoPatientInformationAddService(Logger.Contracts.Services.ILogFactoryService logFactoryService,
        DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService,
        DataAccessLayer.Contracts.PatientManagement.Services.Patients.IAddPatientDataAccessService
            addPatientDataAccessService,
        DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations.
            IAddPatientContactAssociationDataAccessService addPatientContactAssociationDataAccessService,
        DataAccessLayer.Contracts.PatientManagement.Services.Contacts.IAddContactDataAccessService
            addContactDataAccessService,
        DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations.
            IAddContactAddressAssociationDataAccessService addContactAddressAssociationDataAccessService,
        DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses.IAddContactAddressDataAccessService
            addContactAddressDataAccessService,
        DataAccessLayer.Contracts.FreeTextCommentManagement.Services.IAddFreeTextCommentDataAccessService
            addFreeTextCommentDataAccessService,
        DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services.
            IAddPredefinedCommentAssociationDataAccessService addPredefinedCommentAssociationDataAccessService,
        DataAccessLayer.Contracts.RiskIndicatorManagement.Services.IAddPatientRiskIndicatorDataAccessService
            addPatientRiskIndicatorDataAccessService)
    {
        // Checked with an if because the log factory is not stored; it is only used once, at the
        // end, to create the logger.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // Each remaining dependency is assigned or rejected in one expression, so the instance
        // never holds a null service.
        _dataStoreFactoryService = dataStoreFactoryService ??
                                   throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _addPatientDataAccessService = addPatientDataAccessService ??
                                       throw new ArgumentNullException(nameof(addPatientDataAccessService));

        _addPatientContactAssociationDataAccessService = addPatientContactAssociationDataAccessService ??
                                                         throw new ArgumentNullException(
                                                             nameof(addPatientContactAssociationDataAccessService));

        _addContactDataAccessService = addContactDataAccessService ??
                                       throw new ArgumentNullException(nameof(addContactDataAccessService));

        _addContactAddressAssociationDataAccessService = addContactAddressAssociationDataAccessService ??
                                                         throw new ArgumentNullException(nameof(
                                                             addContactAddressAssociationDataAccessService));

        _addContactAddressDataAccessService = addContactAddressDataAccessService ??
                                              throw new ArgumentNullException(nameof(addContactAddressDataAccessService));

        _addFreeTextCommentDataAccessService = addFreeTextCommentDataAccessService ??
                                               throw new ArgumentNullException(nameof(addFreeTextCommentDataAccessService));

        _addPredefinedCommentAssociationDataAccessService = addPredefinedCommentAssociationDataAccessService ??
                                                            throw new ArgumentNullException(nameof(addPredefinedCommentAssociationDataAccessService));

        _addPatientRiskIndicatorDataAccessService = addPatientRiskIndicatorDataAccessService ??
                                                    throw new ArgumentNullException(nameof(addPatientRiskIndicatorDataAccessService));

        // Runs only after every guard has passed, so a null dependency throws before the log
        // factory's Create is called.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns a success DTO when all writes commit. A DataStoreException gives a failure DTO with
    /// DataStoreSaveFailure after rollback. Any other exception is logged, rolled back and
    /// rethrown. The method also changes the passed DTO: it trims names, fills in placeholder
    /// contacts, sets address ids and sets comment association ids.
    /// </summary>
    public Dto.DtoBusinessEntity Add(Dto.PatientManagement.DtoPatientInformation dtoPatientInformation)
    {
        // Both argument checks run before the store is fetched, so no transaction is started for
        // invalid input.
        if (dtoPatientInformation == null)
        {
            throw new ArgumentNullException(nameof(dtoPatientInformation));
        }

        // A DTO without a patient is rejected with ArgumentOutOfRangeException; every association
        // below needs Patient.Id.
        if (dtoPatientInformation.Patient == null)
        {
            throw new ArgumentOutOfRangeException("Patient");
        }

        // Transaction control and the audit marker are set on this instance. The data access calls
        // in between take no reference to it, so the commit or rollback in the finally block is
        // the only link this method makes between them.
        var dataStoreService =
            _dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.
                DataStorePatientAndTests);

        // Starts true and is set false only in the catch blocks, so the finally block commits
        // exactly when the try body ends without an exception.
        var isStoreSuccessfully = true;

        // StartTransaction is inside the try, so a failure there also goes through the catch
        // blocks and the Rollback in finally.
        try
        {
            // start transaction
            dataStoreService.StartTransaction();

            // remove leading \ trailing whitespaces and set them to null if empty
            dtoPatientInformation.Patient.Physician = dtoPatientInformation.Patient.Physician?.Trim();
            // Trimming first means an all-blank name becomes null. For example, "  Smith " is
            // stored as "Smith", "   " becomes "" and then null, and null stays null through the
            // ?. operators.
            if (dtoPatientInformation.Patient.Physician?.Length == 0)
                dtoPatientInformation.Patient.Physician = null;
            // The same normalisation as for the physician, applied to the audiologist.
            dtoPatientInformation.Patient.Audiologist = dtoPatientInformation.Patient.Audiologist?.Trim();
            if (dtoPatientInformation.Patient.Audiologist?.Length == 0)
                dtoPatientInformation.Patient.Audiologist = null;

            // add patient
            _addPatientDataAccessService.Add(dtoPatientInformation.Patient);

            // --- patient ----------------------------------------
            if (dtoPatientInformation.PatientContact != null ||
                dtoPatientInformation.PatientContactAddress != null)
            {
                // Set before the contact write so this section's writes carry the patient
                // sub-entity marker. The address write below switches it to the primary-address
                // marker.
                dataStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatient;

                // When only an address is given, an empty contact is created so the address still
                // has a contact to belong to. For example, PatientContact null and
                // PatientContactAddress set gives a new Contact, its association with the patient,
                // then the address.
                if (dtoPatientInformation.PatientContact == null)
                {
                    dtoPatientInformation.PatientContact = new PatientManagement.Model.Contact();
                }

                // The contact's Id is read right after this call for both the patient association
                // and the address association.
                _addContactDataAccessService.Add(dtoPatientInformation.PatientContact);

                // patient contact association
                _addPatientContactAssociationDataAccessService.Add(
                    new PatientManagement.Model.PatientContactAssociation
                    {
                        PatientId = dtoPatientInformation.Patient.Id,
                        ContactId = dtoPatientInformation.PatientContact.Id,
                        RelationToPatient = PatientManagement.Model.ContactRelationType.Patient
                    });

                // address
                if (dtoPatientInformation.PatientContactAddress != null)
                {
                    // Switches the marker so the address and its association are labelled as the
                    // patient's primary address rather than the patient contact.
                    dataStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                    // The address is written as given; its Id is passed unchanged to the
                    // association below.
                    _addContactAddressDataAccessService.Add(dtoPatientInformation.PatientContactAddress);

                    // association
                    _addContactAddressAssociationDataAccessService.Add(
                        new PatientManagement.Model.ContactToContactAddressAssociation()
                        {
                            ContactId = dtoPatientInformation.PatientContact.Id,
                            ContactAddressId = dtoPatientInformation.PatientContactAddress.Id,
                            AddressType = PatientManagement.Model.AddressType.Primary
                        });
                }
            }

            // --- mother ----------------------------------------
            if (dtoPatientInformation.MotherContact != null ||
                dtoPatientInformation.MotherContactAddress != null)
            {
                // The mother section repeats the patient pattern with the mother markers and the
                // BirthMother relation.
                dataStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityMother;
                // Same placeholder rule: a mother address without a mother contact still gets an
                // empty contact to link it to.
                if (dtoPatientInformation.MotherContact == null)
                {
                    dtoPatientInformation.MotherContact = new PatientManagement.Model.Contact();
                }

                // The mother contact Id is read after this write for the BirthMother association
                // and the address association.
                _addContactDataAccessService.Add(dtoPatientInformation.MotherContact);

                // patient contact association
                _addPatientContactAssociationDataAccessService.Add(
                    new PatientManagement.Model.PatientContactAssociation
                    {
                        PatientId = dtoPatientInformation.Patient.Id,
                        ContactId = dtoPatientInformation.MotherContact.Id,
                        RelationToPatient = PatientManagement.Model.ContactRelationType.BirthMother
                    });

                // address
                if (dtoPatientInformation.MotherContactAddress != null)
                {
                    // Labels the following address writes as the mother's primary address.
                    dataStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityMotherPrimaryAddress;
                    // An address with an unset Guid.Empty id gets a new Guid before the write, so
                    // the association below refers to that id.
                    if (dtoPatientInformation.MotherContactAddress.Id == Guid.Empty)
                    {
                        dtoPatientInformation.MotherContactAddress.Id = Guid.NewGuid();
                    }

                    // Written after the id check, so the stored address and the association share
                    // the same non-empty id.
                    _addContactAddressDataAccessService.Add(dtoPatientInformation.MotherContactAddress);

                    // association
                    _addContactAddressAssociationDataAccessService.Add(
                        new PatientManagement.Model.ContactToContactAddressAssociation()
                        {
                            ContactId = dtoPatientInformation.MotherContact.Id,
                            ContactAddressId = dtoPatientInformation.MotherContactAddress.Id,
                            AddressType = PatientManagement.Model.AddressType.Primary
                        });
                }
            }

            // --- caregiver ----------------------------------------
            if (dtoPatientInformation.CaregiverContact != null ||
                dtoPatientInformation.CaregiverContactAddress != null)
            {
                // The caregiver section follows the same steps, with the caregiver markers and the
                // PreferredContact relation.
                dataStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityCaregiver;

                // A caregiver address without a caregiver contact gets an empty Contact so the
                // address association has a ContactId.
                if (dtoPatientInformation.CaregiverContact == null)
                {
                    dtoPatientInformation.CaregiverContact = new PatientManagement.Model.Contact();
                }

                // The caregiver contact Id is used for the PreferredContact association and the
                // address association.
                _addContactDataAccessService.Add(dtoPatientInformation.CaregiverContact);

                // add patient contact association
                _addPatientContactAssociationDataAccessService.Add(new PatientManagement.Model.PatientContactAssociation
                {
                    PatientId = dtoPatientInformation.Patient.Id,
                    ContactId = dtoPatientInformation.CaregiverContact.Id,
                    RelationToPatient = PatientManagement.Model.ContactRelationType.PreferredContact
                });

                // add address
                if (dtoPatientInformation.CaregiverContactAddress != null)
                {
                    // Labels the caregiver address writes as the caregiver's primary address.
                    dataStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityCaregiverPrimaryAddress;

                    // As for the mother, an empty id is replaced with a new Guid before the
                    // address and its association are written.
                    if (dtoPatientInformation.CaregiverContactAddress.Id == Guid.Empty)
                    {
                        dtoPatientInformation.CaregiverContactAddress.Id = Guid.NewGuid();
                    }

                    // Stored with the id checked or set just above.
                    _addContactAddressDataAccessService.Add(dtoPatientInformation.CaregiverContactAddress);

                    // add association
                    _addContactAddressAssociationDataAccessService.Add(
                        new PatientManagement.Model.ContactToContactAddressAssociation()
                        {
                            ContactId = dtoPatientInformation.CaregiverContact.Id,
                            ContactAddressId = dtoPatientInformation.CaregiverContactAddress.Id,
                            AddressType = PatientManagement.Model.AddressType.Primary
                        });
                }
            }

            // Cleared so the comment and risk indicator writes below are not labelled with
            // whichever contact or address marker was set last.
            dataStoreService.AuditTrailCurrentSubEntity = null;

            // ToList takes a snapshot of the sequence; a null collection becomes an empty list, so
            // the loop runs zero times instead of throwing.
            var freeTextCommentsToSave = dtoPatientInformation.FreeTextComments?.ToList() ??
                new List<CommentManagement.Model.FreeTextComment>();
            foreach (var freeTextCommentEntry in freeTextCommentsToSave)
            {
                // Comments are written in the order of the collection, each as given.
                _addFreeTextCommentDataAccessService.Add(freeTextCommentEntry);
            }

            // A null collection becomes an empty list, the same as for free-text comments.
            var predefinedCommentAssociationsToSave = dtoPatientInformation.PredefinedCommentAssociations?.ToList() ??
                new List<CommentManagement.Model.PredefinedCommentAssociation>();
            foreach (var predefinedCommentAssociationEntry in predefinedCommentAssociationsToSave)
            {
                // Every entry gets a new AssociationId, overwriting any id the caller set, so each
                // call inserts new associations.
                predefinedCommentAssociationEntry.AssociationId = Guid.NewGuid();

                _addPredefinedCommentAssociationDataAccessService.Add(predefinedCommentAssociationEntry);
            }

            // The snapshot and null handling match the two comment collections above.
            var patientRiskIndicatorsToSave = dtoPatientInformation.PatientRiskIndicators?.ToList() ??
                new List<RiskIndicatorManagement.Model.PatientRiskIndicator>();
            foreach (var patientRiskIndicatorEntry in patientRiskIndicatorsToSave)
            {
                // Only save RiskIndicator entries with assigned value
                if (patientRiskIndicatorEntry.RiskIndicatorValue != 0)
                {
                    // Entries with RiskIndicatorValue 0 are skipped. For example, values 0, 3 and
                    // 0 lead to one call, for the entry with 3.
                    _addPatientRiskIndicatorDataAccessService.AddPatientRiskIndicator(patientRiskIndicatorEntry);
                }
            }
        }
        catch (DataStore.Contracts.Model.DataStoreException dse)
        {
            // Marks the call as failed before returning, so the finally block rolls back instead
            // of committing.
            isStoreSuccessfully = false;
            // The patient id is in the message so the failed save can be found in the log.
            _logger.Error(dse, $"Data store failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");

            // The failure DTO is the result of the call. The finally block's Rollback runs before
            // control reaches the caller.
            return new Dto.DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception e)
        {
            // Any other exception, including argument or null-reference errors from the steps
            // above, also forces a rollback.
            isStoreSuccessfully = false;
            _logger.Error(e, $"Failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");

            // Rethrown with its original stack once the finally block has rolled back the
            // transaction.
            throw;
        }
        finally
        {
            // write everything to db, commit or roll back if errors
            if (isStoreSuccessfully)
            {
                // Reached only when no catch block ran, so everything written since
                // StartTransaction is kept together.
                dataStoreService.Commit();
            }
            else
            {
                // Drops every write of this call, including the patient row, so a failure in a
                // later section leaves no partial patient.
                dataStoreService.Rollback();
            }
        }

        // Returned only after the finally block has committed.
        return new Dto.DtoBusinessEntity(true);
    }

    /// <summary>
    /// Follows the same steps, markers and rules as Add, awaiting each data access call with the
    /// token. Commit and Rollback stay synchronous. An OperationCanceledException is not a
    /// DataStoreException, so cancellation is logged, rolled back and rethrown by the general
    /// handler.
    /// </summary>
    public async Task<Dto.DtoBusinessEntity> AddAsync(Dto.PatientManagement.DtoPatientInformation dtoPatientInformation,
        CancellationToken cancellationToken)
    {
        // As in Add, both checks throw before the store is fetched or a transaction starts.
        if (dtoPatientInformation == null)
        {
            throw new ArgumentNullException(nameof(dtoPatientInformation));
        }

        if (dtoPatientInformation.Patient == null)
        {
            // nameof gives "Patient", the same parameter name Add reports for this case.
            throw new ArgumentOutOfRangeException(nameof(dtoPatientInformation.Patient));
        }

        // The same store key as Add; transaction control and audit markers for this call are set
        // on this instance.
        var databaseStoreService =
            _dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.
                DataStorePatientAndTests);

        // Set false only by the catch blocks below, which decides between Commit and Rollback in
        // finally.
        var isStoreSuccessfully = true;

        try
        {
            // start transaction
            databaseStoreService.StartTransaction();

            // remove leading \ trailing whitespaces and set them to null if empty
            dtoPatientInformation.Patient.Physician = dtoPatientInformation.Patient.Physician?.Trim();
            // A blank physician name is trimmed to "" and then stored as null. For example, " Lee"
            // becomes "Lee" and "  " becomes null.
            if (dtoPatientInformation.Patient.Physician?.Length == 0)
                dtoPatientInformation.Patient.Physician = null;
            // The same normalisation for the audiologist name.
            dtoPatientInformation.Patient.Audiologist = dtoPatientInformation.Patient.Audiologist?.Trim();
            if (dtoPatientInformation.Patient.Audiologist?.Length == 0)
                dtoPatientInformation.Patient.Audiologist = null;

            // add patient
            await _addPatientDataAccessService.AddAsync(dtoPatientInformation.Patient, cancellationToken);

            // --- patient  ----------------------------------------
            if (dtoPatientInformation.PatientContact != null ||
                dtoPatientInformation.PatientContactAddress != null)
            {
                // The patient contact writes are labelled with the patient sub-entity marker.
                databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatient;
                // An address given without a patient contact gets an empty Contact to hang the
                // address association on.
                if (dtoPatientInformation.PatientContact == null)
                {
                    dtoPatientInformation.PatientContact = new PatientManagement.Model.Contact();
                }

                // The contact Id is read after this await for both associations of this section.
                await _addContactDataAccessService.AddAsync(dtoPatientInformation.PatientContact, cancellationToken);

                // patient contact association
                await _addPatientContactAssociationDataAccessService.AddAsync(
                    new PatientManagement.Model.PatientContactAssociation
                    {
                        PatientId = dtoPatientInformation.Patient.Id,
                        ContactId = dtoPatientInformation.PatientContact.Id,
                        RelationToPatient = PatientManagement.Model.ContactRelationType.Patient
                    }, cancellationToken);

                // address
                if (dtoPatientInformation.PatientContactAddress != null)
                {
                    // Switches to the patient primary-address marker before the address writes.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityPatientPrimaryAddress;

                    // Written as given; its Id goes straight into the association below.
                    await _addContactAddressDataAccessService.AddAsync(dtoPatientInformation.PatientContactAddress,
                        cancellationToken);

                    // association
                    await _addContactAddressAssociationDataAccessService.AddAsync(
                        new PatientManagement.Model.ContactToContactAddressAssociation()
                        {
                            ContactId = dtoPatientInformation.PatientContact.Id,
                            ContactAddressId = dtoPatientInformation.PatientContactAddress.Id,
                            AddressType = PatientManagement.Model.AddressType.Primary
                        }, cancellationToken);
                }
            }

            // --- mother  ----------------------------------------
            if (dtoPatientInformation.MotherContact != null ||
                dtoPatientInformation.MotherContactAddress != null)
            {
                // The mother section, labelled with the mother marker and linked as BirthMother.
                databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityMother;
                if (dtoPatientInformation.MotherContact == null)
                {
                    // A mother address without a mother contact gets an empty contact, as in Add.
                    dtoPatientInformation.MotherContact = new PatientManagement.Model.Contact();
                }

                // The mother contact Id is read after this await for both associations.
                await _addContactDataAccessService.AddAsync(dtoPatientInformation.MotherContact, cancellationToken);

                // patient contact association
                await _addPatientContactAssociationDataAccessService.AddAsync(
                    new PatientManagement.Model.PatientContactAssociation
                    {
                        PatientId = dtoPatientInformation.Patient.Id,
                        ContactId = dtoPatientInformation.MotherContact.Id,
                        RelationToPatient = PatientManagement.Model.ContactRelationType.BirthMother
                    }, cancellationToken);

                // address
                if (dtoPatientInformation.MotherContactAddress != null)
                {
                    // Labels the mother's address writes as her primary address.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityMotherPrimaryAddress;
                    // A new Guid replaces an empty address id, so the stored address and its
                    // association share a real id.
                    if (dtoPatientInformation.MotherContactAddress.Id == Guid.Empty)
                    {
                        dtoPatientInformation.MotherContactAddress.Id = Guid.NewGuid();
                    }

                    await _addContactAddressDataAccessService.AddAsync(dtoPatientInformation.MotherContactAddress,
                        cancellationToken);

                    // association
                    await _addContactAddressAssociationDataAccessService.AddAsync(
                        new PatientManagement.Model.ContactToContactAddressAssociation()
                        {
                            ContactId = dtoPatientInformation.MotherContact.Id,
                            ContactAddressId = dtoPatientInformation.MotherContactAddress.Id,
                            AddressType = PatientManagement.Model.AddressType.Primary
                        }, cancellationToken);
                }
            }

            // --- caregiver  ----------------------------------------
            if (dtoPatientInformation.CaregiverContact != null ||
                dtoPatientInformation.CaregiverContactAddress != null)
            {
                // The caregiver section, labelled with the caregiver marker and linked as
                // PreferredContact.
                databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityCaregiver;
                if (dtoPatientInformation.CaregiverContact == null)
                {
                    // A caregiver address alone still gets an empty caregiver contact.
                    dtoPatientInformation.CaregiverContact = new PatientManagement.Model.Contact();
                }

                // The caregiver contact Id is read after this await for both associations.
                await _addContactDataAccessService.AddAsync(dtoPatientInformation.CaregiverContact, cancellationToken);

                // add patient contact association
                await _addPatientContactAssociationDataAccessService.AddAsync(new PatientManagement.Model.PatientContactAssociation
                {
                    PatientId = dtoPatientInformation.Patient.Id,
                    ContactId = dtoPatientInformation.CaregiverContact.Id,
                    RelationToPatient = PatientManagement.Model.ContactRelationType.PreferredContact
                }, cancellationToken);

                // add address
                if (dtoPatientInformation.CaregiverContactAddress != null)
                {
                    // Labels the caregiver's address writes as the primary address.
                    databaseStoreService.AuditTrailCurrentSubEntity = AuditTrail.Contracts.Model.AuditTrailSignatures.DataEntrySubEntityCaregiverPrimaryAddress;
                    // An empty id is replaced before the address and association writes.
                    if (dtoPatientInformation.CaregiverContactAddress.Id == Guid.Empty)
                    {
                        dtoPatientInformation.CaregiverContactAddress.Id = Guid.NewGuid();
                    }

                    await _addContactAddressDataAccessService.AddAsync(dtoPatientInformation.CaregiverContactAddress,
                        cancellationToken);

                    // add association
                    await _addContactAddressAssociationDataAccessService.AddAsync(
                        new PatientManagement.Model.ContactToContactAddressAssociation()
                        {
                            ContactId = dtoPatientInformation.CaregiverContact.Id,
                            ContactAddressId = dtoPatientInformation.CaregiverContactAddress.Id,
                            AddressType = PatientManagement.Model.AddressType.Primary
                        }, cancellationToken);
                }
            }

            // Cleared so the comment and risk indicator writes carry no contact or address marker.
            databaseStoreService.AuditTrailCurrentSubEntity = null;

            // A null collection becomes an empty list; each comment is awaited in turn, so writes
            // never overlap.
            var freeTextCommentsToSave = dtoPatientInformation.FreeTextComments?.ToList() ??
                new List<CommentManagement.Model.FreeTextComment>();
            foreach (var freeTextCommentEntry in freeTextCommentsToSave)
            {
                await _addFreeTextCommentDataAccessService.AddAsync(freeTextCommentEntry, cancellationToken);
            }

            // A null collection becomes an empty list, as for free-text comments.
            var predefinedCommentAssociationsToSave = dtoPatientInformation.PredefinedCommentAssociations?.ToList() ??
                new List<CommentManagement.Model.PredefinedCommentAssociation>();
            foreach (var predefinedCommentAssociationEntry in predefinedCommentAssociationsToSave)
            {
                // A new AssociationId is set on each entry before its write, overwriting the
                // caller's value.
                predefinedCommentAssociationEntry.AssociationId = Guid.NewGuid();

                await _addPredefinedCommentAssociationDataAccessService.AddAsync(predefinedCommentAssociationEntry, cancellationToken);
            }

            // The snapshot and null handling are the same as for the comment collections.
            var patientRiskIndicatorsToSave = dtoPatientInformation.PatientRiskIndicators?.ToList() ??
                new List<RiskIndicatorManagement.Model.PatientRiskIndicator>();
            foreach (var patientRiskIndicatorEntry in patientRiskIndicatorsToSave)
            {
                // Only save RiskIndicator entries with assigned value
                if (patientRiskIndicatorEntry.RiskIndicatorValue != 0)
                {
                    // Only nonzero values are written; an entry with RiskIndicatorValue 0 gets no
                    // call.
                    await _addPatientRiskIndicatorDataAccessService.AddPatientRiskIndicatorAsync(patientRiskIndicatorEntry, cancellationToken);
                }
            }
        }
        catch (DataStore.Contracts.Model.DataStoreException dse)
        {
            // Forces the rollback in finally; the failure DTO below becomes the task's result.
            isStoreSuccessfully = false;
            _logger.Error(dse, $"Data store failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\" (async).");

            // The returned task completes with this failure DTO after the finally block has rolled
            // back.
            return new Dto.DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception e)
        {
            // Catches every other exception, cancellation included, so the transaction is rolled
            // back before the exception reaches the awaiting caller.
            isStoreSuccessfully = false;
            _logger.Error(e, $"Failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\" (async).");

            throw;
        }
        finally
        {
            // write everything to db, commit or roll back if errors
            if (isStoreSuccessfully)
            {
                // Runs only when the try body finished without any exception.
                databaseStoreService.Commit();
            }
            else
            {
                // Discards every write of this call, the patient row included.
                databaseStoreService.Rollback();
            }
        }

        // Reached only after a successful commit.
        return new Dto.DtoBusinessEntity(true);
    }
}
