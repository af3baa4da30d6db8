/*
 * Builds export records for a set of patients: it loads each kind of related data in turn, then
 * joins the data per patient in memory. LoadAsync derives distinct patient ids and runs the loads
 * one after another. It turns each result into a dictionary keyed the way the merge looks it up,
 * then passes every dictionary to MergeLoadedData. LoadContactsWithAddressesAsync is reused three
 * times: for the patient, mother and caregiver contacts, for physician contacts and for
 * audiologist contacts. MergeLoadedData fills one DtoExportPatientData per patient in parallel and
 * tracks a latest modification date for the patient and for each test detail id.
 */
using System.Collections.Concurrent;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.Dto;
using QuareVel.Dto.AudiologyTestManagement;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataExchange.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Model;

namespace QuareVel.PatientManagement.Services.DataExchange;

/// <summary>
/// Holds only readonly dependencies set in the constructor, so the shared state across calls is
/// limited to those services; each LoadAsync call builds its own lists and dictionaries.
/// </summary>
internal class LoadExportDataService : ILoadExportDataService
{
    #region Public Constructors

    /// <summary>
    /// Every dependency is required. A null argument throws ArgumentNullException carrying that
    /// parameter's name, so a wiring mistake fails at construction rather than partway through an
    /// export.
    /// </summary>
    public LoadExportDataService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientDataAccessService patientLoadDataAccessService,
        ILoadPatientContactAssociationDataAccessService loadPatientContactAssociationsService,
        ILoadContactDataAccessService contactLoadDataAccessService,
        ILoadContactAddressAssociationDataAccessService contactToContactAddressAssociationsDataAccessService,
        ILoadContactAddressDataAccessService contactAddressesLoadDataAccessService,
        ILoadFreeTextCommentListService freeTextCommentListLoadService,
        ILoadPredefinedCommentAssociationListService predefinedCommentAssociationListLoadService,
        ILoadPredefinedTagAssociationService loadPredefinedTagAssociationsService,
        ILoadPatientRiskIndicatorListService loadPatientRiskIndicatorListService,
        ILoadPatientAudiologyTestDataAccessService loadAudiologyTestDataAccessService,
        ILoadContactTypeDataAccessService loadContactTypeDataAccessService,
        IProvideDateTimeInformation dateTimeInformationService,
        IEnumerableExtensionsService enumerableService)
    {
        // The log factory is checked on its own because it is not stored: it is used once below to
        // create the logger and then dropped.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // The data store factory is kept so LoadAsync can fetch the configuration data store,
        // which holds the contact types and is not started by the callers.
        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        this._patientLoadDataAccessService = patientLoadDataAccessService ?? throw new ArgumentNullException(nameof(patientLoadDataAccessService));
        this._loadPatientContactAssociationsService = loadPatientContactAssociationsService ?? throw new ArgumentNullException(nameof(loadPatientContactAssociationsService));
        this._contactLoadDataAccessService = contactLoadDataAccessService ?? throw new ArgumentNullException(nameof(contactLoadDataAccessService));
        this._contactToContactAddressAssociationsDataAccessService = contactToContactAddressAssociationsDataAccessService ?? throw new ArgumentNullException(nameof(contactToContactAddressAssociationsDataAccessService));
        this._contactAddressesLoadDataAccessService = contactAddressesLoadDataAccessService ?? throw new ArgumentNullException(nameof(contactAddressesLoadDataAccessService));
        this._freeTextCommentListLoadService = freeTextCommentListLoadService ?? throw new ArgumentNullException(nameof(freeTextCommentListLoadService));
        this._predefinedCommentAssociationListLoadService = predefinedCommentAssociationListLoadService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationListLoadService));
        this._loadPredefinedTagAssociationsService = loadPredefinedTagAssociationsService ?? throw new ArgumentNullException(nameof(loadPredefinedTagAssociationsService));
        this._loadPatientRiskIndicatorListService = loadPatientRiskIndicatorListService ?? throw new ArgumentNullException(nameof(loadPatientRiskIndicatorListService));
        this._loadAudiologyTestDataAccessService = loadAudiologyTestDataAccessService ?? throw new ArgumentNullException(nameof(loadAudiologyTestDataAccessService));
        this._loadContactTypeDataAccessService = loadContactTypeDataAccessService ?? throw new ArgumentNullException(nameof(loadContactTypeDataAccessService));
        this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        this._enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));
        // The logger is created last, after every other argument has been checked, so a failed
        // check never creates one.
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// Synchronous form of LoadAsync.
    /// </summary>
    public IEnumerable<DtoExportPatientData> Load(ExportCharacteristics exportCharacteristics, IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> patientAndTestIds)
    {
        // Runs the async load on the thread pool and blocks the caller until it ends.
        // GetAwaiter().GetResult() rethrows the original exception rather than wrapping it in an
        // AggregateException. No cancellation is possible through this form.
        return Task.Run(() => LoadAsync(exportCharacteristics, patientAndTestIds, CancellationToken.None)).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Loads all export data in three rounds. The first round loads patients, contacts, addresses,
    /// patient comments, risk indicators, contact types and tests. The second round loads the
    /// physician and audiologist contacts named by the loaded patients. The third round loads the
    /// test comments and tags for the requested test ids. A null id list is treated as empty.
    /// Null entries are skipped, and a null or empty test id selects no test comment or tag.
    /// </summary>
    public async Task<IEnumerable<DtoExportPatientData>> LoadAsync(
        ExportCharacteristics exportCharacteristics,
        IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> patientAndTestIds,
        CancellationToken cancellationToken)
    {
        // The input is copied into a list once because it is enumerated twice, first for the
        // patient ids and later for the test ids. A lazy source would otherwise be evaluated
        // twice.
        var patientAndTestIdsList = patientAndTestIds?.ToList() ?? new List<DtoPatientIdWithOptionalAudiologyTestId>();

        // A patient is named once per test, and the data access loads reject repeated ids, so the
        // patient ids are made distinct.
        var patientIds = patientAndTestIdsList
            .Where(x => x != null)
            .Select(x => x.PatientId)
            .Distinct()
            .ToArray();

        // The data access loads also reject an empty id list: no patient means nothing to export.
        if (!patientIds.Any())
        {
            // The early return happens before any data store is touched, so an empty or all-null
            // request starts no configuration store and issues no query.
            return new List<DtoExportPatientData>();
        }

        // Every load reads the started patient and test data store of the calling service, on its
        // one connection, so the loads run one after the other.

        // Load patients
        var patients = (await this._patientLoadDataAccessService.LoadByIdsAsync(patientIds, cancellationToken).ConfigureAwait(false)).ToList();

        // Load patient/contact associations of the patient, mother and caregiver relations
        IEnumerable<PatientContactAssociation> associationsList = (await this._loadPatientContactAssociationsService.LoadByPatientIdsAsync(patientIds,
            new[] { ContactRelationType.Patient, ContactRelationType.BirthMother, ContactRelationType.PreferredContact },
            cancellationToken).ConfigureAwait(false)).ToList();
        // The key pairs a patient id with a relation, and MergeLoadedData later asks for exactly
        // one contact per relation. A second association with the same patient and relation makes
        // ToDictionary throw an ArgumentException and aborts the whole export.
        var dictPairKeyToPatientContactAssociation = associationsList
            .Where(x => x != null)
            .ToDictionary(k => (k.PatientId, k.RelationToPatient), v => v);

        // Load contacts, contact-to-contact-address associations and contact addresses
        var (contactsList, contactToContactAddressAssociationsList, addressesList) = await this.LoadContactsWithAddressesAsync(associationsList.Where(x => x != null).Select(x => x.ContactId), cancellationToken).ConfigureAwait(false);
        // Contacts are keyed by their own Id, which matches the ContactId carried by each
        // patient/contact association. A duplicate contact id would throw here.
        var dictIdToContact = contactsList
            .Where(k => k != null)
            .ToDictionary(k => k.Id, v => v);

        // Keyed by contact id and address type. Only primary associations are loaded by
        // LoadContactsWithAddressesAsync, so in practice each contact has at most one entry.
        var dictPairKeyToContactToContactAddressAssociation = contactToContactAddressAssociationsList
            .Where(x => x != null)
            .ToDictionary(k => (k.ContactId, k.AddressType), v => v);

        // Addresses are keyed by Id, which the merge reaches through an association's
        // ContactAddressId.
        var dictIdToContactAddress = addressesList
            .Where(k => k != null)
            .ToDictionary(k => k.Id, v => v);

        // Load patient comments and risk indicators; a failed load has no entities and throws
        // when its result is enumerated.
        var freeTextCommentList = await this._freeTextCommentListLoadService.LoadByReferenceIdsAsync(patientIds, cancellationToken).ConfigureAwait(false);
        // GroupBy is deferred, and ToDictionary enumerates it here, so a failed comment load
        // surfaces at this line, before any merging. Each value stays a deferred Select over the
        // group; MergeLoadedData copies it with ToList.
        var patientFreeTextCommentDictionary = freeTextCommentList.Where(ftc => ftc is not null).GroupBy(ftc => ftc.ReferenceId, ftc => ftc).ToDictionary(group => group.Key, group => group.Select(ftc => ftc));
        var predefinedCommentAssociationList = await this._predefinedCommentAssociationListLoadService.LoadByReferenceIdsAsync(patientIds, cancellationToken).ConfigureAwait(false);
        // Same grouping as for free-text comments: predefined comment associations for the
        // patients, grouped by the patient id they reference.
        var patientPredefinedCommentAssociationsDictionary = predefinedCommentAssociationList.Where(ca => ca is not null).GroupBy(ca => ca.ReferenceId, ca => ca).ToDictionary(group => group.Key, group => group.Select(ca => ca));
        var patientRiskIndicatorList = await this._loadPatientRiskIndicatorListService.LoadByPatientIdsAsync(patientIds, cancellationToken).ConfigureAwait(false);
        // Risk indicators are grouped by PatientId rather than a reference id. A patient with none
        // gets no key, and the merge then leaves its risk indicator property unset.
        var patientRiskIndicatorsDictionary = patientRiskIndicatorList.Where(pri => pri is not null).GroupBy(pri => pri.PatientId, pri => pri).ToDictionary(group => group.Key, group => group.Select(pri => pri));

        // Load contact types, active and inactive. They are kept in the configuration data store,
        // which the export services do not start, so this load starts and ends it.
        var configurationDataStore = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        // Declared outside the try so the list is still in scope after the store has been
        // committed.
        IEnumerable<ContactType> contactTypesList;
        try
        {
            // Start must come before the load, because the contact type data access reads through
            // the started store.
            configurationDataStore.Start();
            // ToList forces the rows to be read while the store is still started, before Commit
            // ends it.
            contactTypesList = (await this._loadContactTypeDataAccessService.LoadAsync(null, cancellationToken).ConfigureAwait(false)).ToList();
            // Commit runs only after the list is fully read, so the store is ended on success as
            // well as on failure.
            configurationDataStore.Commit();
        }
        catch
        {
            // Any exception from Start, the load or Commit rolls the configuration store back. The
            // bare throw keeps the original exception and stack trace for the caller.
            configurationDataStore.Rollback();
            throw;
        }

        // Load the audiology tests of the patients
        var audiologyTestInformationList = new List<AudiologyTestInformation>();
        // The test data access takes one patient id at a time, so this issues one awaited call per
        // distinct patient. The calls run in sequence, in line with the single-connection rule
        // stated above.
        foreach (var patientId in patientIds)
        {
            // AddRange enumerates each result immediately, so every patient's tests are read
            // before the next call starts.
            audiologyTestInformationList.AddRange(await this._loadAudiologyTestDataAccessService.LoadPatientAudiologyTestsByPatientIdAsync(patientId, cancellationToken).ConfigureAwait(false));
        }

        // Physician ids are taken from the loaded patients, so this round can only start after the
        // patients are loaded. Distinct avoids asking for the same contact twice when several
        // patients share one physician.
        var patientIdsWithPhysician = patients
           .Where(x => x?.PhysicianId is not null)
           .Select(x => x.PhysicianId.Value)
           .Distinct()
           .ToArray();
        // Load additional contacts, their contact-to-contact-address associations and addresses
        var (additionalContactsList, additionalContactToContactAddressAssociationsList, additionalAddressesList) = await this.LoadContactsWithAddressesAsync(patientIdsWithPhysician, cancellationToken).ConfigureAwait(false);

        // Same derivation as for physicians. An audiologist shared by several patients is
        // requested once, and a patient without an AudiologistId contributes nothing.
        var patientIdsWithAudiologist = patients
           .Where(x => x?.AudiologistId is not null)
           .Select(x => x.AudiologistId.Value)
           .Distinct()
           .ToArray();
        // An empty id array returns three empty lists without a query, so when no patient names an
        // audiologist the audiologist dictionaries are simply empty.
        var (audiologistContactsList, audiologistContactToContactAddressAssociationsList, audiologistAddressesList) = await this.LoadContactsWithAddressesAsync(patientIdsWithAudiologist, cancellationToken).ConfigureAwait(false);

        // Contact types are keyed by ContactId, so the merge finds a physician's type by the
        // patient's PhysicianId. Two contact types with the same ContactId would make ToDictionary
        // throw.
        var additionalPediatricianDictIdToContactType = contactTypesList.Where(x => x is not null).ToDictionary(k => k.ContactId, v => v);
        // Physician contacts are keyed by Id. The merge looks them up with PhysicianId, so the two
        // must hold the same contact id.
        var additionalPediatricianDictIdToContact = additionalContactsList.Where(x => x is not null).ToDictionary(k => k.Id, v => v);
        // Keyed by contact id and address type, the same key shape the merge builds from
        // PhysicianId and AddressType.Primary.
        var additionalPediatricianDictPairKeyToContactToContactAddressAssociation = additionalContactToContactAddressAssociationsList.Where(x => x is not null).ToDictionary(k => (k.ContactId, k.AddressType), v => v);
        // Reached through the ContactAddressId of the physician's primary address association.
        var additionalPediatricianDictIdToContactAddress = additionalAddressesList.Where(x => x is not null).ToDictionary(k => k.Id, v => v);

        // Both contact type dictionaries are built from the same loaded list.
        var audiologistDictIdToContactType = contactTypesList.Where(x => x is not null).ToDictionary(k => k.ContactId, v => v);
        // Audiologist contacts are keyed by Id and matched in the merge against each patient's
        // AudiologistId.
        var audiologistDictIdToContact = audiologistContactsList.Where(x => x is not null).ToDictionary(k => k.Id, v => v);
        // Keyed by audiologist contact id and address type; the merge asks only for the primary
        // address.
        var audiologistlDictPairKeyToContactToContactAddressAssociation = audiologistContactToContactAddressAssociationsList.Where(x => x is not null).ToDictionary(k => (k.ContactId, k.AddressType), v => v);
        // Reached through the ContactAddressId of the audiologist's primary address association.
        var audiologistDictIdToContactAddress = audiologistAddressesList.Where(x => x is not null).ToDictionary(k => k.Id, v => v);


        // Extract IDs of tests
        var testIds = patientAndTestIdsList
          .Where(x => x != null && x.AudiologyTestId != null && x.AudiologyTestId != Guid.Empty)
          .Select(x => x.AudiologyTestId.Value)
          .Distinct()
          .ToList();

        // Tests with an empty PatientId are dropped before grouping, so they never reach a
        // patient. The remaining tests are grouped by the patient they belong to.
        var audiologyTestDictionary = audiologyTestInformationList.Where(ati => ati is not null && ati.PatientId != Guid.Empty).GroupBy(ati => ati.PatientId, ati => ati)
          .ToDictionary(group => group.Key, group => group?.Select(ati => ati));

        // The test comments, predefined comments and tags are loaded for the requested test ids,
        // which are the TestDetailIds of the tests. No test id means no test comment or tag.
        IEnumerable<FreeTextComment> freeTextCommentTestsList = new List<FreeTextComment>();
        // Starting with empty lists keeps the dictionaries below valid, and empty, when the
        // request carries no test ids.
        IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociationTestsList = new List<PredefinedCommentAssociation>();
        IEnumerable<PredefinedTagAssociation> predefinedTagAssociationTestsList = new List<PredefinedTagAssociation>();
        // Skipping the three loads when no test id was requested avoids sending them an empty id
        // list.
        if (testIds.Any())
        {
            // Comments are loaded for the requested ids only. In the merge a comment reaches a
            // patient only when its ReferenceId equals the TestDetailId of one of that patient's
            // loaded tests. So a test of the patient that was not requested gets no comments, even
            // though the test itself is exported.
            freeTextCommentTestsList = await this._freeTextCommentListLoadService.LoadByReferenceIdsAsync(testIds, cancellationToken).ConfigureAwait(false);
            predefinedCommentAssociationTestsList = await this._predefinedCommentAssociationListLoadService.LoadByReferenceIdsAsync(testIds, cancellationToken).ConfigureAwait(false);
            // The tag association loader is called with the same test ids, through its own
            // LoadAsync method.
            predefinedTagAssociationTestsList = await this._loadPredefinedTagAssociationsService.LoadAsync(testIds, cancellationToken).ConfigureAwait(false);
        }

        // Test free-text comments are grouped by ReferenceId, which the merge matches against
        // TestDetailId.
        var freeTextCommentTestsDictionary = freeTextCommentTestsList.Where(ftc => ftc is not null).GroupBy(ftc => ftc.ReferenceId, ftc => ftc)
          .ToDictionary(group => group.Key, group =>
          {
              return group != null ? group.Select(ftc => ftc) : null;
          });

        // Predefined comment associations for tests are grouped the same way, by the test they
        // reference.
        var predefinedCommentAssociationTestsDictionary = predefinedCommentAssociationTestsList.Where(ca => ca is not null).GroupBy(ca => ca.ReferenceId, ca => ca)
          .ToDictionary(group => group.Key, group =>
          {
              return group != null ? group.Select(ca => ca) : null;
          });

        // Tags are grouped by TagEntityReferenceId, the tag association's counterpart of
        // ReferenceId, and are matched against TestDetailId in the merge.
        var predefinedTagAssociationTestsDictionary = predefinedTagAssociationTestsList.Where(ca => ca is not null).GroupBy(ca => ca.TagEntityReferenceId, ca => ca)
          .ToDictionary(group => group.Key, group =>
          {
              return group != null ? group.Select(ca => ca) : null;
          });

        // Merge patients, patient/contact association, contacts and contact-to-contact-address association
        var exportPatientData = this.MergeLoadedData(patients,
            dictPairKeyToPatientContactAssociation,
            dictIdToContact,
            dictPairKeyToContactToContactAddressAssociation,
            dictIdToContactAddress,
            patientFreeTextCommentDictionary,
            patientPredefinedCommentAssociationsDictionary,
            patientRiskIndicatorsDictionary,
            audiologyTestDictionary,
            freeTextCommentTestsDictionary,
            predefinedCommentAssociationTestsDictionary,
            predefinedTagAssociationTestsDictionary,
            additionalPediatricianDictIdToContactType,
            additionalPediatricianDictIdToContact,
            additionalPediatricianDictPairKeyToContactToContactAddressAssociation,
            additionalPediatricianDictIdToContactAddress,
            audiologistDictIdToContactType,
            audiologistDictIdToContact,
            audiologistlDictPairKeyToContactToContactAddressAssociation,
            audiologistDictIdToContactAddress);

        // The result comes from MergeLoadedData's concurrent fill, so its order need not follow
        // the requested or loaded patient order.
        return exportPatientData;
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Joins the loaded data per patient without further loads. Every dictionary may be null, and
    /// each lookup then finds nothing. Contact, address, comment and risk indicator dates raise
    /// MaxLastPatientModificationDate, while test, test comment and tag dates raise the entry for
    /// their TestDetailId. Physician and audiologist data never change either date.
    /// </summary>
    private List<DtoExportPatientData> MergeLoadedData(IEnumerable<Patient> patients,
        Dictionary<(Guid patientId, ContactRelationType relationToPatient), PatientContactAssociation> contactAssociationDictionary,
        Dictionary<Guid, Contact> contactsDictionary,
        Dictionary<(Guid contactId, AddressType addressType), ContactToContactAddressAssociation> contactAddressAssociationDictionary,
        Dictionary<Guid, ContactAddress> addressesDictionary,
        Dictionary<Guid, IEnumerable<FreeTextComment>> patientFreeTextCommentDictionary,
        Dictionary<Guid, IEnumerable<PredefinedCommentAssociation>> patientPredefinedCommentAssociationsDictionary,
        Dictionary<Guid, IEnumerable<PatientRiskIndicator>> patientRiskIndicatorsDictionary,
        Dictionary<Guid, IEnumerable<AudiologyTestInformation>> audiologyTestDictionary,
        Dictionary<Guid, IEnumerable<FreeTextComment>> testFreeTextCommentDictionary,
        Dictionary<Guid, IEnumerable<PredefinedCommentAssociation>> testPredefinedCommentAssociationsDictionary,
        Dictionary<Guid, IEnumerable<PredefinedTagAssociation>> testPredefinedTagAssociationsDictionary,
        Dictionary<Guid, ContactType> pediatriciansByContactIdDictionary,
        Dictionary<Guid, Contact> pediatricianContactDictionary,
        Dictionary<(Guid addressableEntityId, AddressType type), ContactToContactAddressAssociation> pediatricianAddressAssociationDictionary,
        Dictionary<Guid, ContactAddress> pediatricianAddressDictionary,
        Dictionary<Guid, ContactType> audiologistByContactIdDictionary,
        Dictionary<Guid, Contact> audiologistContactDictionary,
        Dictionary<(Guid addressableEntityId, AddressType type), ContactToContactAddressAssociation> audiologistAddressAssociationDictionary,
        Dictionary<Guid, ContactAddress> audiologistAddressDictionary)
    {
        // Patients are processed concurrently, and each body adds its own result here. A
        // ConcurrentBag allows those concurrent adds, while the shared dictionaries are only read.
        var exportData = new ConcurrentBag<DtoExportPatientData>();

        // Each iteration builds and fills its own DTO, so the only object written by more than one
        // thread is the bag.
        Parallel.ForEach(patients, patient =>
        {
            // The patient's own Modified is the starting value that the later steps can only raise
            // through GetMax. The per-test dictionary starts empty and gets one key per
            // TestDetailId of the patient's tests.
            var exportPatientData = new DtoExportPatientData
            {
                Patient = patient,
                MaxLastPatientModificationDate = patient.Modified,
                MaxLastTestsModificationDateDictionary = new()
            };

            // Load contact of patient and check it's dates.
            if (contactAssociationDictionary != null && contactAssociationDictionary.TryGetValue((patient.Id, ContactRelationType.Patient), out var patientToPatientContactAssociation) && patientToPatientContactAssociation != null)
            {
                // The patient relation links the patient to the contact that holds the patient's
                // own personal data.
                if (contactsDictionary?.TryGetValue(patientToPatientContactAssociation.ContactId, out var patientContact) ?? false)
                {
                    // The patient's own contact is needed before the primary address lookup below,
                    // which is keyed by this contact's Id.
                    exportPatientData.PatientContact = patientContact;
                    // Each found related record feeds its Modified into GetMax together with the
                    // running value, so the field ends up reflecting every piece of data exported
                    // for the patient.
                    exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, exportPatientData.PatientContact.Modified).Value;
                }
            }

            // Load mother of patient and check it's dates.
            if (contactAssociationDictionary != null && contactAssociationDictionary.TryGetValue((patient.Id, ContactRelationType.BirthMother), out var patientToMotherContactAssociation) && patientToMotherContactAssociation != null)
            {
                // The mother's contact is found only when the association's ContactId was among
                // the loaded contacts.
                if (contactsDictionary?.TryGetValue(patientToMotherContactAssociation.ContactId, out var motherContact) ?? false)
                {
                    // Setting MotherContact here is what allows the mother's primary address
                    // lookup further down.
                    exportPatientData.MotherContact = motherContact;
                    exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, exportPatientData.MotherContact.Modified).Value;
                }
            }

            // Load caregiver of patient and check it's dates.
            if (contactAssociationDictionary != null && contactAssociationDictionary.TryGetValue((patient.Id, ContactRelationType.PreferredContact), out var patientToCaregiverContactAssociation) && patientToCaregiverContactAssociation != null)
            {
                // Same lookup as for the patient and mother, written with an explicit null check
                // in place of the null-conditional form.
                if (contactsDictionary != null && contactsDictionary.TryGetValue(patientToCaregiverContactAssociation.ContactId, out var caregiver))
                {
                    exportPatientData.CaregiverContact = caregiver;
                    // The caregiver's Modified feeds the same running patient date as the patient
                    // and mother contacts.
                    exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, exportPatientData.CaregiverContact.Modified).Value;
                }
            }

            // Load contact address of patient and check it's dates.
            if (exportPatientData.PatientContact != null &&
                contactAddressAssociationDictionary != null && contactAddressAssociationDictionary.TryGetValue((exportPatientData.PatientContact.Id, AddressType.Primary), out var patientContactToContactAddressAssociation) && patientContactToContactAddressAssociation != null &&
                addressesDictionary != null && addressesDictionary.TryGetValue(patientContactToContactAddressAssociation.ContactAddressId, out var patientAddress))
            {
                // The address is found in two hops: contact id and Primary give the association,
                // and its ContactAddressId gives the address. A missing hop leaves the address
                // unset and the date unchanged.
                exportPatientData.PatientContactAddress = patientAddress;
                exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, exportPatientData.PatientContactAddress.Modified).Value;
            }

            // Load contact address of mother and check it's dates.
            if (exportPatientData.MotherContact != null &&
                contactAddressAssociationDictionary != null && contactAddressAssociationDictionary.TryGetValue((exportPatientData.MotherContact.Id, AddressType.Primary), out var motherContactToContactAddressAssociation) && motherContactToContactAddressAssociation != null &&
                addressesDictionary != null && addressesDictionary.TryGetValue(motherContactToContactAddressAssociation.ContactAddressId, out var motherAddress))
            {
                // Set only when the mother contact was found above, since the lookup key uses
                // MotherContact.Id.
                exportPatientData.MotherContactAddress = motherAddress;
                exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, exportPatientData.MotherContactAddress.Modified).Value;
            }

            // Load contact address of caregiver and check it's dates.
            if (exportPatientData.CaregiverContact != null &&
                contactAddressAssociationDictionary != null && contactAddressAssociationDictionary.TryGetValue((exportPatientData.CaregiverContact.Id, AddressType.Primary), out var caregiverToContactAddressAssociation) && caregiverToContactAddressAssociation != null &&
                addressesDictionary != null && addressesDictionary.TryGetValue(caregiverToContactAddressAssociation.ContactAddressId, out var caregiverContactAddress))
            {
                // Set only when the caregiver contact was found above; its Modified raises the
                // patient date like the other addresses.
                exportPatientData.CaregiverContactAddress = caregiverContactAddress;
                exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, exportPatientData.CaregiverContactAddress.Modified).Value;
            }

            // Load patient freetext comments
            if (patientFreeTextCommentDictionary?.TryGetValue(patient.Id, out var PatientFreeTextCommentList) ?? false)
            {
                // The deferred group is copied once, so the stored list and the Max below read the
                // same items.
                var tempFreeTextCommentList = PatientFreeTextCommentList.ToList();
                exportPatientData.PatientFreeTextComments = tempFreeTextCommentList;
                // LINQ Max over nullable dates skips nulls: for items with Modified null, T1 and
                // T2 where T2 is later, it yields T2; if every Modified is null it yields null.
                // That value then goes to GetMax.
                exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, tempFreeTextCommentList.Max(ft => ft?.Modified)).Value;
            }
            // Load patient predefined comments
            if (patientPredefinedCommentAssociationsDictionary?.TryGetValue(patient.Id, out var patientPredefinedCommentList) ?? false)
            {
                // Copied once for the same reason as the free-text comments.
                var tempPredefinedCommentList = patientPredefinedCommentList.ToList();
                exportPatientData.PatientPredefinedCommentAssociations = tempPredefinedCommentList;
                // The latest non-null Modified among the patient's predefined comment associations
                // is combined with the running patient date.
                exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, tempPredefinedCommentList.Max(c => c?.Modified)).Value;
            }
            // Load patient risk indicators
            if (patientRiskIndicatorsDictionary?.TryGetValue(patient.Id, out var patientRiskIndicatorsList) ?? false)
            {
                // Risk indicators are copied once and stored as a list.
                var tempRiskIndicatorsList = patientRiskIndicatorsList.ToList();
                exportPatientData.PatientRiskIndicators = tempRiskIndicatorsList;
                // The risk indicators' latest Modified is the last input to the patient date.
                // Everything after this point affects only the test dates or no date at all.
                exportPatientData.MaxLastPatientModificationDate = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastPatientModificationDate, tempRiskIndicatorsList.Max(pr => pr?.Modified)).Value;
            }

            // The physician is resolved three ways from the same id: contact type by ContactId,
            // contact by Id, and primary address association by contact id. Each is set
            // independently, so a physician can have a type but no contact, or a contact but no
            // address.
            if (patient.PhysicianId.HasValue)
            {
                if (pediatriciansByContactIdDictionary?.TryGetValue(patient.PhysicianId.Value, out var pediatrician) ?? false)
                {
                    exportPatientData.Pediatrician = pediatrician;
                }

                if (pediatricianContactDictionary?.TryGetValue(patient.PhysicianId.Value, out var pediatricianContact) ?? false)
                {
                    exportPatientData.PediatricianContact = pediatricianContact;
                }

                // The association is stored on the DTO even when its address was not loaded, so an
                // association may appear without a PediatricianAddress.
                if (pediatricianAddressAssociationDictionary?.ContainsKey((patient.PhysicianId.Value, AddressType.Primary)) ?? false)
                {
                    // The indexer is safe here because ContainsKey has just confirmed the key.
                    var pediatricianAddressAssociation = pediatricianAddressAssociationDictionary[(patient.PhysicianId.Value, AddressType.Primary)];
                    exportPatientData.PediatricianContactToContactAddressAddressAssociation = pediatricianAddressAssociation;
                    if (pediatricianAddressDictionary?.TryGetValue(pediatricianAddressAssociation.ContactAddressId, out var pediatricianContactAddress) ?? false)
                    {
                        exportPatientData.PediatricianAddress = pediatricianContactAddress;
                    }
                }
            }

            // The audiologist is handled like the physician, through the audiologist dictionaries
            // built from the same contact type list.
            if (patient.AudiologistId.HasValue)
            {
                if (audiologistByContactIdDictionary?.TryGetValue(patient.AudiologistId.Value, out var audiologist) ?? false)
                {
                    exportPatientData.Audiologist = audiologist;
                }

                if (audiologistContactDictionary?.TryGetValue(patient.AudiologistId.Value, out var audiologistContact) ?? false)
                {
                    exportPatientData.AudiologistContact = audiologistContact;
                }

                // A null association dictionary skips the address lookup entirely, which is the
                // same outcome as a missing key.
                if (audiologistAddressAssociationDictionary != null)
                {
                    if (audiologistAddressAssociationDictionary.ContainsKey((patient.AudiologistId.Value, AddressType.Primary)))
                    {
                        // ContainsKey above guarantees the key exists for this indexer.
                        var audiologistAddressAssociation = audiologistAddressAssociationDictionary[(patient.AudiologistId.Value, AddressType.Primary)];
                        exportPatientData.AudiologistContactToContactAddressAddressAssociation = audiologistAddressAssociation;
                        // The address is set only when the association's ContactAddressId was
                        // among the loaded audiologist addresses.
                        if (audiologistAddressDictionary?.TryGetValue(audiologistAddressAssociation.ContactAddressId, out var audiologistContactAddress) ?? false)
                        {
                            exportPatientData.AudiologistAddress = audiologistContactAddress;
                        }
                    }
                }
            }

            // An empty set by default means a patient with no loaded tests skips the whole test
            // block below, so its three test collections stay unset.
            var testDetailIdHashSetList = new HashSet<Guid>();
            // The key is the patient id, matching the grouping of tests by PatientId in LoadAsync.
            if (audiologyTestDictionary?.TryGetValue(patient.Id, out var audiologyTestList) ?? false)
            {
                var tempAudiologyTestList = audiologyTestList.ToList();
                // Null tests are left out of the set. Several tests with the same TestDetailId
                // produce one entry, so their comments and tags are collected once.
                testDetailIdHashSetList = this._enumerableService.ToHashSet(tempAudiologyTestList.Where(t => t != null).Select(t => t.TestDetailId).Distinct());
                // The stored list is the materialized copy, including any null entries the group
                // held.
                exportPatientData.Tests = tempAudiologyTestList;

                foreach (var audiologyTest in tempAudiologyTestList)
                {
                    // Seeds one date per TestDetailId, using Created when the test was never
                    // modified. If two tests share a TestDetailId, the later one in the list
                    // overwrites the earlier seed.
                    exportPatientData.MaxLastTestsModificationDateDictionary[audiologyTest.TestDetailId] = audiologyTest.Modified ?? audiologyTest.Created;
                }
            }

            // Load tests information

            if (testDetailIdHashSetList.Any())
            {
                var exportTestFreeTextCommentDictionary = new Dictionary<Guid, IEnumerable<FreeTextComment>>();
                var exportTestPredefinedCommentAssociationsDictionary = new Dictionary<Guid, IEnumerable<PredefinedCommentAssociation>>();
                var exportTestPredefinedTagAssociationsDictionary = new Dictionary<Guid, IEnumerable<PredefinedTagAssociation>>();

                // Each TestDetailId is visited once. For each of the three kinds it copies the
                // matching group, if any, into the per-patient dictionary and raises that test's
                // date with the group's latest Modified.
                foreach (var testDetailId in testDetailIdHashSetList)
                {
                    List<FreeTextComment> testFreeTextCommentList = null;
                    if (testFreeTextCommentDictionary?.ContainsKey(testDetailId) ?? false)
                    {
                        if (!exportTestFreeTextCommentDictionary.ContainsKey(testDetailId))
                        {
                            // ToList copies the deferred group so the stored list and the Max
                            // below read the same items.
                            testFreeTextCommentList = testFreeTextCommentDictionary[testDetailId].ToList();
                            exportTestFreeTextCommentDictionary.Add(testDetailId, testFreeTextCommentList);
                        }
                    }

                    // A null list means no comments matched this test, so the seeded date is left
                    // as it is.
                    if (testFreeTextCommentList != null && testFreeTextCommentList.Any())
                    {
                        // The current entry, seeded from the test's own Modified or Created, is
                        // combined through GetMax with the latest comment Modified. Comments with
                        // Modified null, T1 and T3 pass T3, as LINQ Max skips nulls.
                        exportPatientData.MaxLastTestsModificationDateDictionary[testDetailId] = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastTestsModificationDateDictionary[testDetailId], testFreeTextCommentList.Max(c => c?.Modified)).Value;
                    }

                    List<PredefinedCommentAssociation> testPredefinedCommentAssociationList = null;
                    if (testPredefinedCommentAssociationsDictionary?.ContainsKey(testDetailId) ?? false)
                    {
                        if (!exportTestPredefinedCommentAssociationsDictionary.ContainsKey(testDetailId))
                        {
                            // Predefined comment associations of this test are copied once and
                            // stored under the test's TestDetailId.
                            testPredefinedCommentAssociationList = testPredefinedCommentAssociationsDictionary[testDetailId].ToList();
                            exportTestPredefinedCommentAssociationsDictionary.Add(testDetailId, testPredefinedCommentAssociationList);
                        }
                    }

                    if (testPredefinedCommentAssociationList != null && testPredefinedCommentAssociationList.Any())
                    {
                        // Raises this test's date with its predefined comment associations, in the
                        // same way as for free-text comments.
                        exportPatientData.MaxLastTestsModificationDateDictionary[testDetailId] = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastTestsModificationDateDictionary[testDetailId], testPredefinedCommentAssociationList.Max(a => a?.Modified)).Value;
                    }

                    List<PredefinedTagAssociation> testPredefinedTagAssociationList = null;
                    if (testPredefinedTagAssociationsDictionary?.ContainsKey(testDetailId) ?? false)
                    {
                        if (!exportTestPredefinedTagAssociationsDictionary.ContainsKey(testDetailId))
                        {
                            // Tag associations matched on TagEntityReferenceId equal to this
                            // TestDetailId are copied once.
                            testPredefinedTagAssociationList = testPredefinedTagAssociationsDictionary[testDetailId].ToList();
                            exportTestPredefinedTagAssociationsDictionary.Add(testDetailId, testPredefinedTagAssociationList);
                        }
                    }

                    if (testPredefinedTagAssociationList != null && testPredefinedTagAssociationList.Any())
                    {
                        // Tags are the last input to this test's date, after free-text and
                        // predefined comments.
                        exportPatientData.MaxLastTestsModificationDateDictionary[testDetailId] = this._dateTimeInformationService.GetMax(exportPatientData.MaxLastTestsModificationDateDictionary[testDetailId], testPredefinedTagAssociationList.Max(a => a?.Modified)).Value;
                    }
                }

                // The per-test lists are flattened into one list per kind for the patient. A test
                // with no matches adds nothing, and a patient with tests but no matches gets empty
                // lists rather than null.
                exportPatientData.TestFreeTextComments = exportTestFreeTextCommentDictionary.SelectMany(x => x.Value).ToList();
                exportPatientData.TestPredefinedCommentAssociations = exportTestPredefinedCommentAssociationsDictionary.SelectMany(x => x.Value).ToList();
                exportPatientData.TestPredefinedTagAssociations = exportTestPredefinedTagAssociationsDictionary.SelectMany(x => x.Value).ToList();
            }

            // Added only once the DTO is fully filled, so no other thread sees a partly built
            // record.
            exportData.Add(exportPatientData);
        });

        // The bag is copied into a list. A ConcurrentBag does not keep insertion order, so the
        // list order is unspecified.
        return exportData.ToList();
    }

    /// <summary>
    /// Loads the contacts with the given ids, their primary contact-to-contact-address
    /// associations and those addresses. The data access loads reject empty and repeated id lists,
    /// so the ids are made distinct and no id loads nothing.
    /// </summary>
    private async Task<(List<Contact> Contacts, List<ContactToContactAddressAssociation> Associations, List<ContactAddress> Addresses)> LoadContactsWithAddressesAsync(
        IEnumerable<Guid> contactIds,
        CancellationToken cancellationToken)
    {
        // Duplicates are removed because the same contact can be requested several times, for
        // example when two patients share a caregiver.
        var contactIdList = contactIds.Distinct().ToArray();
        if (!contactIdList.Any())
        {
            // Three empty lists let callers build their dictionaries the same way whether or not
            // any id was given.
            return (new List<Contact>(), new List<ContactToContactAddressAssociation>(), new List<ContactAddress>());
        }

        // Contacts are loaded once for the distinct ids, and the result is copied to a list so
        // callers can read it more than once.
        var contacts = (await this._contactLoadDataAccessService.LoadByIdsAsync(contactIdList, cancellationToken).ConfigureAwait(false)).ToList();
        // Only primary address associations are requested, matching the AddressType.Primary
        // lookups in MergeLoadedData.
        var associations = (await this._contactToContactAddressAssociationsDataAccessService.LoadByContactIdsAsync(contactIdList, new[] { AddressType.Primary }, cancellationToken).ConfigureAwait(false)).ToList();
        // Contacts sharing one address contribute its id once, so each address is requested a
        // single time.
        var addressIds = associations.Where(x => x != null).Select(x => x.ContactAddressId).Distinct().ToArray();
        // When no contact has a primary association, the address load is skipped and an empty list
        // is used, keeping empty id lists away from the loader.
        var addresses = addressIds.Any()
            ? (await this._contactAddressesLoadDataAccessService.LoadByIdAsync(addressIds, cancellationToken).ConfigureAwait(false)).ToList()
            : new List<ContactAddress>();

        // The tuple's element names let LoadAsync deconstruct it into contacts, associations and
        // addresses for each of its three uses.
        return (contacts, associations, addresses);
    }

    #endregion Private Methods

    #region Private Fields

    private readonly ILogger _logger;
    /// <summary>
    /// Used only to resolve the configuration data store for the contact type load.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPatientDataAccessService _patientLoadDataAccessService;
    private readonly ILoadPatientContactAssociationDataAccessService _loadPatientContactAssociationsService;
    private readonly ILoadContactDataAccessService _contactLoadDataAccessService;
    private readonly ILoadContactAddressAssociationDataAccessService _contactToContactAddressAssociationsDataAccessService;
    private readonly ILoadContactAddressDataAccessService _contactAddressesLoadDataAccessService;
    private readonly ILoadFreeTextCommentListService _freeTextCommentListLoadService;
    private readonly ILoadPredefinedCommentAssociationListService _predefinedCommentAssociationListLoadService;
    private readonly ILoadPredefinedTagAssociationService _loadPredefinedTagAssociationsService;
    private readonly ILoadPatientRiskIndicatorListService _loadPatientRiskIndicatorListService;
    /// <summary>
    /// Its per-patient method is called once for each distinct patient id in LoadAsync.
    /// </summary>
    private readonly ILoadPatientAudiologyTestDataAccessService _loadAudiologyTestDataAccessService;
    private readonly ILoadContactTypeDataAccessService _loadContactTypeDataAccessService;
    /// <summary>
    /// Provides GetMax, which every modification date in MergeLoadedData passes through.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    /// <summary>
    /// Provides the ToHashSet used to collect each patient's distinct TestDetailIds.
    /// </summary>
    private readonly IEnumerableExtensionsService _enumerableService;

    #endregion Private Fields
}
