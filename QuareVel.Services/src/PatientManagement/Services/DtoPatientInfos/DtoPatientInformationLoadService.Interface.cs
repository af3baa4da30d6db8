/*
 * Builds patient information DTOs for a set of patient ids. It loads the patients, their patient,
 * birth-mother and preferred-contact associations, the linked contacts and those contacts' primary
 * addresses, plus free-text comments, predefined comment associations and risk indicators. All
 * loads run inside one data store unit that is started, then committed or rolled back. The loaded
 * rows are then indexed in dictionaries keyed by patient, contact or address id, and a parallel
 * loop assembles one DTO per loaded patient from those lookups. A synchronous entry point blocks
 * on the asynchronous one.
 */
namespace QuareVel.PatientManagement.Services.DtoPatientInfos
{
    using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
    using QuareVel.Logger.Contracts.Services;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContactAssociations;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
    using QuareVel.Dto;
    using System;
    using QuareVel.DataStore.Contracts.Services;
    using System.Threading.Tasks;
    using QuareVel.PatientManagement.Model;
    using System.Linq;
    using System.Threading;
    using QuareVel.Dto.PatientManagement;
    using QuareVel.CommentManagement.Model;
    using QuareVel.RiskIndicatorManagement.Contracts.Services;
    using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
    using QuareVel.FreeTextCommentManagement.Contracts.Services;
    using QuareVel.RiskIndicatorManagement.Model;

    /// <summary>
    /// Holds one loader per kind of row it reads, plus a logger. All fields are readonly and set
    /// once in the constructor, so concurrent calls share only these references.
    /// </summary>
    internal class DtoPatientInformationLoadService : ILoadDtoPatientInformationService
    {
        /// <summary>
        /// Created from the log factory in the constructor and used only to log a failed load
        /// before the exception is rethrown.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Each load asks this factory for the data store service registered as
        /// DataStorePatientAndTests, whose Start, Commit and Rollback bracket the loads.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadPatientDataAccessService _patientLoadDataAccessService;
        private readonly ILoadPatientContactAssociationDataAccessService _loadPatientContactAssociationsService;
        private readonly ILoadContactDataAccessService _contactLoadDataAccessService;
        private readonly ILoadContactAddressAssociationDataAccessService _contactToContactAddressAssociationsDataAccessService;
        private readonly ILoadContactAddressDataAccessService _contactAddressesLoadDataAccessService;
        private readonly ILoadPatientRiskIndicatorListService _loadPatientRiskIndicatorListService;
        private readonly ILoadPredefinedCommentAssociationListService _predefinedCommentAssociationListLoadService;
        private readonly ILoadFreeTextCommentListService _freeTextCommentListLoadService;

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException naming that
        /// parameter. The log factory is checked first and is not stored; it is only used to create
        /// the logger.
        /// </summary>
        public DtoPatientInformationLoadService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadPatientDataAccessService patientLoadDataAccessService,
            ILoadPatientContactAssociationDataAccessService loadPatientContactAssociationsService,
            ILoadContactDataAccessService contactLoadDataAccessService,
            ILoadContactAddressAssociationDataAccessService contactToContactAddressAssociationsDataAccessService,
            ILoadContactAddressDataAccessService contactAddressesLoadDataAccessService,
            ILoadPatientRiskIndicatorListService loadPatientRiskIndicatorListService,
            ILoadPredefinedCommentAssociationListService predefinedCommentAssociationListLoadService,
            ILoadFreeTextCommentListService freeTextCommentListLoadService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _patientLoadDataAccessService = patientLoadDataAccessService ?? throw new ArgumentNullException(nameof(patientLoadDataAccessService));
            _loadPatientContactAssociationsService = loadPatientContactAssociationsService ?? throw new ArgumentNullException(nameof(loadPatientContactAssociationsService));
            _contactLoadDataAccessService = contactLoadDataAccessService ?? throw new ArgumentNullException(nameof(contactLoadDataAccessService));
            _contactToContactAddressAssociationsDataAccessService = contactToContactAddressAssociationsDataAccessService ?? throw new ArgumentNullException(nameof(contactToContactAddressAssociationsDataAccessService));
            _contactAddressesLoadDataAccessService = contactAddressesLoadDataAccessService ?? throw new ArgumentNullException(nameof(contactAddressesLoadDataAccessService));
            _loadPatientRiskIndicatorListService = loadPatientRiskIndicatorListService ?? throw new ArgumentNullException(nameof(loadPatientRiskIndicatorListService));
            _predefinedCommentAssociationListLoadService = predefinedCommentAssociationListLoadService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationListLoadService));
            _freeTextCommentListLoadService = freeTextCommentListLoadService ?? throw new ArgumentNullException(nameof(freeTextCommentListLoadService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Runs the asynchronous load on the thread pool and blocks until it finishes, with no
        /// cancellation. Exceptions from the load surface unwrapped through GetResult.
        /// </summary>
        public DtoBusinessResultEntities<DtoPatientInformation> LoadByIds(IEnumerable<Guid> patientIds)
        {
            return Task.Run(() => LoadByIdsAsync(patientIds, CancellationToken.None)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns one DTO per patient that the patient load returns, so ids with no stored patient
        /// produce no entry and the result can be shorter than the id list. Load failures roll back
        /// the store and are rethrown.
        /// </summary>
        public async Task<DtoBusinessResultEntities<DtoPatientInformation>> LoadByIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
        {
            var serviceResult = new DtoBusinessResultEntities<DtoPatientInformation>(true);
            // The same token goes to every load and to Parallel.ForEach, so a cancellation during
            // assembly makes the loop throw OperationCanceledException.
            var linqOptions = new ParallelOptions { CancellationToken = cancellationToken };
            // Parallel workers add to this bag concurrently; the bag keeps no insertion order.
            var dtoPatientInformationList = new ConcurrentBag<DtoPatientInformation>();
            // The data access loads reject repeated and empty id lists, so the ids are made
            // distinct and no id loads no patient.
            var ids = patientIds?.Distinct().ToArray() ?? new Guid[0];
            // A null or empty id list returns an empty entity list without starting the data
            // store. For example, ids {A, A, B} become {A, B} and continue, while null becomes an
            // empty array and stops here.
            if (ids.Length == 0)
            {
                serviceResult.Entities = new List<DtoPatientInformation>();
                return serviceResult;
            }

            // The data store service is fetched anew on each call.
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            IEnumerable<Patient> patients;
            PatientContactAssociation[] patientContacts;
            // These start empty so that, when a stage finds no ids to load, the following stages
            // see empty arrays instead of null.
            Contact[] contacts = new Contact[0];
            ContactToContactAddressAssociation[] contactAddresses = new ContactToContactAddressAssociation[0];
            ContactAddress[] addresses = new ContactAddress[0];
            DtoBusinessResultEntities<FreeTextComment> comments;
            DtoBusinessResultEntities<PredefinedCommentAssociation> predefindedCommentAssociations;
            DtoBusinessResultEntities<PatientRiskIndicator> patientRiskIndicators;

            // The loads run one after the other on the started store: the contacts are found
            // through the patient associations, and the addresses through the contacts' primary
            // address associations.
            dataStoreService.Start();
            // All loads, including the three list services, sit inside the try, so any failure
            // rolls back the store, is logged, and is rethrown with its original stack trace.
            try
            {
                // A null result from the patient load is treated as no patients.
                patients = await _patientLoadDataAccessService.LoadByIdsAsync(ids, cancellationToken) ?? new Patient[0];
                // Only the three relation types that the assembly loop reads are requested.
                patientContacts = (await _loadPatientContactAssociationsService.LoadByPatientIdsAsync(ids, new[] { ContactRelationType.Patient, ContactRelationType.BirthMother, ContactRelationType.PreferredContact }, cancellationToken))?.ToArray() ?? new PatientContactAssociation[0];
                // Null associations are skipped and the contact ids are deduplicated, so a contact
                // shared by two patients, such as one mother of two siblings, is loaded once.
                var contactIds = patientContacts.Where(pca => pca is not null).Select(pca => pca.ContactId).Distinct().ToArray();
                // With no contact ids, both the contact and contact-address loads are skipped,
                // which also leaves the address id list empty below.
                if (contactIds.Length > 0)
                {
                    contacts = (await _contactLoadDataAccessService.LoadByIdsAsync(contactIds, cancellationToken))?.ToArray() ?? new Contact[0];
                    // Only Primary address associations are requested, matching the only address
                    // type the assembly loop looks up.
                    contactAddresses = ((await _contactToContactAddressAssociationsDataAccessService.LoadByContactIdsAsync(contactIds, new[] { AddressType.Primary }, cancellationToken)) ?? new ContactToContactAddressAssociation[0]).ToArray();
                }

                var addressIds = contactAddresses.Where(caa => caa is not null).Select(caa => caa.ContactAddressId).Distinct().ToArray();
                if (addressIds.Length > 0)
                {
                    addresses = ((await _contactAddressesLoadDataAccessService.LoadByIdAsync(addressIds, cancellationToken)) ?? new ContactAddress[0]).ToArray();
                }

                // All three list loads use the patient ids as reference ids. Their results are
                // later grouped by ReferenceId or PatientId to find each patient's entries.
                comments = await _freeTextCommentListLoadService.LoadByReferenceIdsAsync(ids, cancellationToken);
                predefindedCommentAssociations = await _predefinedCommentAssociationListLoadService.LoadByReferenceIdsAsync(ids, cancellationToken);
                patientRiskIndicators = await _loadPatientRiskIndicatorListService.LoadByPatientIdsAsync(ids, cancellationToken);
                // The commit runs only after every load has succeeded.
                dataStoreService.Commit();
            }
            catch (Exception exception)
            {
                dataStoreService.Rollback();
                _logger.Error(exception, "Failure while loading patient information.");
                throw;
            }

            // Entities is used only when its runtime type is List<FreeTextComment>. Any other
            // collection type, or null, yields an empty list, and those comments are not attached.
            // The same applies to the two result sets below.
            var commentsList = comments.Entities as List<FreeTextComment>;
            var freeTestComments = commentsList != null ? commentsList : new List<FreeTextComment>();

            var predefinedCommentAssociationList = predefindedCommentAssociations.Entities as List<PredefinedCommentAssociation>;
            var preDefinedCommentAssociationsList = predefinedCommentAssociationList != null ? predefinedCommentAssociationList : new List<PredefinedCommentAssociation>();

            var patientRiskIndicatorsList = patientRiskIndicators.Entities as List<PatientRiskIndicator>;
            var patientRiskIndicatorsLoadList = patientRiskIndicatorsList != null ? patientRiskIndicatorsList : new List<PatientRiskIndicator>();

            // Each patient may have at most one association per relation type. A second
            // association for the same (PatientId, relation) pair makes ToDictionary throw
            // ArgumentException. That would happen after the commit and outside the try, so it is
            // neither rolled back nor logged here.
            var contactAssociationDictionary = patientContacts.ToDictionary(k => (k.PatientId, k.RelationToPatient), v => v);
            // Null contacts are skipped. Two contacts with the same Id would make ToDictionary
            // throw.
            var contactsDictionary = contacts.Where(pca => pca is not null).ToDictionary(k => k.Id, v => v);
            // Keyed by (ContactId, AddressType). Since only Primary was requested, this allows one
            // primary address association per contact, and a duplicate throws.
            var contactAddressAssocationDictionary = contactAddresses.Where(k => k is not null).ToDictionary(k => (k.ContactId, k.AddressType), v => v);
            // Indexes the loaded addresses by their Id so the loop can resolve an association's
            // ContactAddressId.
            var addressesDictionary = addresses.ToDictionary(k => k.Id, v => v);
            // Groups comments by ReferenceId. For example, three comments referencing patient A
            // and one referencing B give two entries: A with three comments and B with one. Each
            // value is a lazy projection over its group.
            var freeTextCommentsDictionary = freeTestComments.Where(ftc => ftc is not null).GroupBy(ftc => ftc.ReferenceId).Where(group => group is not null).ToDictionary(group => group.Key, group => group.Select(ftc => ftc));
            var predefinedCommentAssociationsDictionary = preDefinedCommentAssociationsList.Where(c => c is not null).GroupBy(ca => ca.ReferenceId).Where(group => group is not null).ToDictionary(group => group.Key, group => group.Select(ca => ca));
            // Risk indicators are grouped by PatientId rather than ReferenceId.
            var patientRiskIndicatorsDictionary = patientRiskIndicatorsLoadList.Where(pri => pri is not null).GroupBy(pri => pri.PatientId).Where(group => group is not null).ToDictionary(group => group.Key, group => group.Select(pri => pri));

            // The loop body only reads the dictionaries, which are no longer modified at this
            // point. It writes only to its own DTO and to the concurrent bag.
            Parallel.ForEach(
                patients,
                linqOptions,
                (patient) =>
                {
                    // A DTO is added for each patient even when nothing else matches. Properties
                    // without a match keep the DTO's defaults.
                    var dtoPatientInformation = new DtoPatientInformation { Patient = patient };

                    // For example, if patient P has an association (P, Patient) pointing to
                    // contact C1, and C1 came back from the contact load, PatientContact becomes
                    // C1. If C1 was not returned, PatientContact stays unset.
                    if (patient is not null && contactAssociationDictionary.TryGetValue((patient.Id, ContactRelationType.Patient), out var patientContactAssociation) && patientContactAssociation is not null)
                    {
                        if (contactsDictionary?.TryGetValue(patientContactAssociation.ContactId, out Contact patientContact) ?? false)
                        {
                            dtoPatientInformation.PatientContact = patientContact;
                        }
                    }

                    if (patient is not null && contactAssociationDictionary.TryGetValue((patient.Id, ContactRelationType.BirthMother), out var motherContactAssociation) && motherContactAssociation is not null)
                    {
                        if (contactsDictionary?.TryGetValue(motherContactAssociation.ContactId, out Contact motherContact) ?? false)
                        {
                            dtoPatientInformation.MotherContact = motherContact;
                        }
                    }

                    // The PreferredContact relation fills the CaregiverContact property.
                    if (patient is not null && contactAssociationDictionary.TryGetValue((patient.Id, ContactRelationType.PreferredContact), out var caregiverContactAssociation) && caregiverContactAssociation is not null)
                    {
                        if (contactsDictionary?.TryGetValue(caregiverContactAssociation.ContactId, out Contact caregiverContact) ?? false)
                        {
                            dtoPatientInformation.CaregiverContact = caregiverContact;
                        }
                    }

                    // Addresses are only looked up for contacts that resolved above, and only the
                    // Primary address type is used; other address types linked to the contact are
                    // ignored.
                    if (dtoPatientInformation.PatientContact is not null)
                    {
                        // The lookup chain is (contact Id, Primary), then the association, then
                        // its ContactAddressId, then the address. A missing link at any step
                        // leaves PatientContactAddress unset.
                        if ((contactAddressAssocationDictionary?.TryGetValue((dtoPatientInformation.PatientContact.Id, AddressType.Primary), out ContactToContactAddressAssociation patientContactAddress) ?? false) && patientContactAddress is not null)
                        {
                            if (addressesDictionary?.TryGetValue(patientContactAddress.ContactAddressId, out ContactAddress patientAddress) ?? false)
                            {
                                dtoPatientInformation.PatientContactAddress = patientAddress;
                            }
                        }
                    }

                    if (dtoPatientInformation.MotherContact is not null)
                    {
                        // Resolves the mother's primary address through the same chain used for
                        // the patient contact.
                        if ((contactAddressAssocationDictionary?.TryGetValue((dtoPatientInformation.MotherContact.Id, AddressType.Primary), out ContactToContactAddressAssociation motherContactAddress) ?? false) && motherContactAddress is not null)
                        {
                            if (addressesDictionary?.TryGetValue(motherContactAddress.ContactAddressId, out ContactAddress motherAddress) ?? false)
                            {
                                dtoPatientInformation.MotherContactAddress = motherAddress;
                            }
                        }
                    }

                    if (dtoPatientInformation.CaregiverContact is not null)
                    {
                        // Resolves the caregiver's primary address the same way.
                        if ((contactAddressAssocationDictionary?.TryGetValue((dtoPatientInformation.CaregiverContact.Id, AddressType.Primary), out ContactToContactAddressAssociation caregiverContactAddress) ?? false) && caregiverContactAddress is not null)
                        {
                            if (addressesDictionary?.TryGetValue(caregiverContactAddress.ContactAddressId, out ContactAddress caregiverAddress) ?? false)
                            {
                                dtoPatientInformation.CaregiverContactAddress = caregiverAddress;
                            }
                        }
                    }

                    // Looked up by patient.Id because the comments were loaded with the patient
                    // ids as reference ids. A patient with no comments keeps the default value.
                    if (freeTextCommentsDictionary?.TryGetValue(patient.Id, out IEnumerable<FreeTextComment> freeTextComments) ?? false)
                    {
                        dtoPatientInformation.FreeTextComments = freeTextComments;
                    }

                    if (predefinedCommentAssociationsDictionary?.TryGetValue(patient.Id, out IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations) ?? false)
                    {
                        dtoPatientInformation.PredefinedCommentAssociations = predefinedCommentAssociations;
                    }

                    // Risk indicators were grouped by PatientId, so they match directly on the
                    // patient's Id.
                    if (patientRiskIndicatorsDictionary?.TryGetValue(patient.Id, out IEnumerable<PatientRiskIndicator> patientRiskIndicators) ?? false)
                    {
                        dtoPatientInformation.PatientRiskIndicators = patientRiskIndicators;
                    }

                    dtoPatientInformationList.Add(dtoPatientInformation);
                });

            // Copies the bag into a list. The order follows the parallel workers' scheduling, not
            // the order of the input ids.
            serviceResult.Entities = dtoPatientInformationList.ToList();
            return serviceResult;
        }
    }
}
