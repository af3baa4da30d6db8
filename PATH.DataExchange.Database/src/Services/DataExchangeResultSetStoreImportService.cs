/*
 * Imports one data exchange result set into the patient-and-test data store inside a single
 * transaction, handling patients, audiology tests, free text comments, predefined comment
 * associations and patient risk indicators in that order. For each entity type, a missing-ID
 * lookup decides which records are new: new records are added, already stored ones are reported as
 * skipped, and a DataStoreException on a single record only clears that stage's success flag.
 * After the import, the device import work list, combined test results, screening information,
 * overall comment state and overall risk state are re-evaluated for the affected patients. Each
 * step writes its outcome into a message container, and that container's ID is returned with the
 * result. Any cleared flag ends in an exception that rolls back the whole transaction and yields
 * an unsuccessful result, while cancellation also rolls back but is rethrown to the caller.
 */
namespace PATH.DataExchange.Database.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using QuareVel;
    using QuareVel.Dto;
    using QuareVel.Dto.PatientManagement;
    using QuareVel.Dto.RiskIndicatorManagement;

    using QuareVel.Messaging.Contracts.Services;

    using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
    using QuareVel.AudiologyTestManagement.Model;
    using QuareVel.AudiologyTestManagement.Model.Enums;
    using QuareVel.CommentManagement.Model;
    using QuareVel.FreeTextCommentManagement.Contracts.Services;
    using QuareVel.InstrumentManagement.Contracts.Model;
    using QuareVel.Logger.Contracts.Services;
    using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
    using QuareVel.PatientManagement.Contracts.Services.Migration;
    using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
    using QuareVel.PatientManagement.Contracts.Services.PatientComment;
    using QuareVel.PatientManagement.Contracts.Services.Patients;
    using QuareVel.PatientManagement.Contracts.Services.WorkLists;

    using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
    using QuareVel.PredefinedCommentManagement.Contracts.Services;

    using QuareVel.RiskIndicatorManagement.Contracts.Services;
    using QuareVel.RiskIndicatorManagement.Model;
    using QuareVel.UserManagement.Contracts.Services;
    using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
    using QuareVel.DataExchange.Model;
    using QuareVel.PatientManagement.Contracts.Services;
    using QuareVel.IoC.Contracts.Services;
    using QuareVel.DataStore.Contracts.Model;
    using QuareVel.DataStore.Contracts.Services;
    using QuareVel.Calendar.Contracts.Services;
    using QuareVel.DataExchange.Model.DataExchangeResultSets;
    using QuareVel.AuditTrail.Contracts.Model;

    /// <summary>
    /// This service imports a data exchange result set with the help of the data store services.
    /// </summary>
    internal class DataExchangeResultSetStoreImportService : IStoreDataExchangeResultSetService
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The type resolver service
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// The data date time information service
        /// </summary>
        private readonly IProvideDateTimeInformation _dataDateTimeInformationService;

        /// <summary>
        /// The data store factory service
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// The load DTO patient information service
        /// </summary>
        private readonly ILoadDtoPatientInformationService _loadDtoPatientInformationService;

        /// <summary>
        /// The save DTO patient information service
        /// </summary>
        private readonly ISaveDtoPatientInformationService _saveDtoPatientInformationService;

        /// <summary>
        /// The load missing impacted patient ids service
        /// </summary>
        private readonly ILoadMissingPatientIdsService _loadMissingPatientIdsService;

        /// <summary>
        /// The patient add service
        /// </summary>
        private readonly IAddDtoPatientInformationService _patientAddService;

        /// <summary>
        /// The patient tracking migration service
        /// </summary>
        private readonly IMigrateTrackingPatientService _trackingPatientMigrationService;

        /// <summary>
        /// The patient information summary service
        /// </summary>
        private readonly IProvideDtoPatientInformationSummary _patientInformationSummaryService;

        /// <summary>
        /// The patient screening information evaluation service
        /// </summary>
        private readonly IEvaluatePatientScreeningInformationService _patientScreeningInformationEvalService;

        /// <summary>
        /// The overall patient risk evaluation service
        /// </summary>
        private readonly IEvaluateOverallPatientRiskIndicatorService _overallPatientRiskEvaluationService;

        /// <summary>
        /// The overall patient comment evaluation service
        /// </summary>
        private readonly IEvaluateOverallPatientCommentService _overallPatientCommentEvaluationService;



        // AudiologyTestManagement

        /// <summary>
        /// The load missing audiology test ids service
        /// </summary>
        private readonly ILoadMissingAudiologyTestIdsService _loadMissingAudiologyTestIdsService;

        /// <summary>
        /// The audiology test add service
        /// </summary>
        private readonly IAddAudiologyTestInformationService _audiologyTestAddService;

        /// <summary>
        /// The test information summary service
        /// </summary>
        private readonly IProvideAudiologyTestInformationSummaryService _testInformationSummaryService;



        // FreeTextCommentManagement

        /// <summary>
        /// The load missing free text comment ids service
        /// </summary>
        private readonly ILoadMissingFreeTextCommentIdsService _loadMissingFreeTextCommentIdsService;

        /// <summary>
        /// The free text comment add service
        /// </summary>
        private readonly IAddFreeTextCommentService _addFreeTextCommentService;

        /// <summary>
        /// The free text comment summary service
        /// </summary>
        private readonly IProvideFreeTextCommentSummaryService _freeTextCommentSummaryService;



        // PredefinedCommentAssociationManagement

        /// <summary>
        /// The load missing predefined comment association ids service
        /// </summary>
        private readonly ILoadMissingPredefinedCommentAssociationIdsService
            _loadMissingPredefinedCommentAssociationIdsService;

        /// <summary>
        /// The predefined comment association add service
        /// </summary>
        private readonly IAddPredefinedCommentAssociationService _addPredefinedCommentAssociationService;

        /// <summary>
        /// The predefined comment association summary service
        /// </summary>
        private readonly IProvidePredefinedCommentAssociationSummaryService _predefinedCommentAssociationSummaryService;



        // PredefinedCommentManagement

        /// <summary>
        /// The load predefined comment list service
        /// </summary>
        private readonly ILoadPredefinedCommentListService _loadPredefinedCommentListService;



        // RiskIndicatorManagement

        /// <summary>
        /// The load missing patient risk indicator service
        /// </summary>
        private readonly ILoadMissingPatientRiskIndicatorService _loadMissingPatientRiskIndicatorService;

        /// <summary>
        /// The patient risk indicator add service
        /// </summary>
        private readonly ISavePatientRiskIndicatorService _addPatientRiskIndicatorService;

        /// <summary>
        /// The patient risk indicator summary service
        /// </summary>
        private readonly IProvidePatientRiskIndicatorSummaryService _patientRiskIndicatorSummaryService;

        /// <summary>
        /// The load risk indicator list service
        /// </summary>
        private readonly ILoadRiskIndicatorListService _loadRiskIndicatorListService;



        // UserManagement

        /// <summary>
        /// The user information service
        /// </summary>
        private readonly IUserManagementSystemInformationService _userInformationService;



        // Messaging

        /// <summary>
        /// The messaging container manager
        /// </summary>
        private readonly IMessagingContainerManagerService _messagingContainerManager;



        // Device import work list
        private readonly IEvaluateDeviceImportWorkListService _evaluateDeviceImportWorkListService;


        /// <summary>
        /// Initializes a new instance of the <see cref="DataExchangeResultSetStoreImportService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="typeResolverService">The type resolver service.</param>
        /// <param name="dataDateTimeInformationService">The data date time information service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="loadDtoPatientInformationService">The load Dto patient information service.</param>
        /// <param name="saveDtoPatientInformationService">The save Dto patient information service.</param>
        /// <param name="loadMissingPatientIdsService">The load missing patient ids service.</param>
        /// <param name="patientAddService">The patient add service.</param>
        /// <param name="trackingPatientMigrationService">The tracking patient migration service.</param>
        /// <param name="patientInformationSummaryService">The patient information summary service.</param>
        /// <param name="patientScreeningInformationEvalService">The patient screening information eval service.</param>
        /// <param name="overallPatientRiskEvaluationService">The overall patient risk evaluation service.</param>
        /// <param name="overallPatientCommentEvaluationService">The overall patient comment evaluation service.</param>
        /// <param name="loadMissingAudiologyTestIdsService">The load missing audiology test ids service.</param>
        /// <param name="audiologyTestAddService">The audiology test add service.</param>
        /// <param name="testInformationSummaryService">The test information summary service.</param>
        /// <param name="loadMissingFreeTextCommentIdsService">The load missing free text comment ids service.</param>
        /// <param name="addFreeTextCommentService">The add free text comment service.</param>
        /// <param name="freeTextCommentSummaryService">The free text comment summary service.</param>
        /// <param name="loadMissingPredefinedCommentAssociationIdsService">The load missing predefined comment association ids service.</param>
        /// <param name="addPredefinedCommentAssociationService">The add predefined comment association service.</param>
        /// <param name="predefinedCommentAssociationSummaryService">The predefined comment association summary service.</param>
        /// <param name="loadPredefinedCommentListService">The load predefined comment list service.</param>
        /// <param name="loadMissingPatientRiskIndicatorService">The load missing patient risk indicator service.</param>
        /// <param name="addPatientRiskIndicatorService">The add patient risk indicator service.</param>
        /// <param name="patientRiskIndicatorSummaryService">The patient risk indicator summary service.</param>
        /// <param name="loadRiskIndicatorListService">The load risk indicator list service.</param>
        /// <param name="userInformationService">The user information service.</param>
        /// <param name="messagingContainerManager">The messaging container manager service.</param>
        /// <param name="evaluateDeviceImportWorkListService">The evaluate device import work list service.</param>
        /// <exception cref="ArgumentNullException">
        /// logFactoryService
        /// or
        /// typeResolverService
        /// or
        /// dataDateTimeInformationService
        /// or
        /// dataStoreFactoryService
        /// or
        /// loadDtoPatientInformationService
        /// or
        /// saveDtoPatientInformationService
        /// or
        /// loadMissingPatientIdsService
        /// or
        /// patientAddService
        /// or
        /// trackingPatientMigrationService
        /// or
        /// patientInformationSummaryService
        /// or
        /// patientScreeningInformationEvalService
        /// or
        /// overallPatientRiskEvaluationService
        /// or
        /// overallPatientCommentEvaluationService
        /// or
        /// loadMissingAudiologyTestIdsService
        /// or
        /// audiologyTestAddService
        /// or
        /// testInformationSummaryService
        /// or
        /// loadMissingFreeTextCommentIdsService
        /// or
        /// addFreeTextCommentService
        /// or
        /// freeTextCommentSummaryService
        /// or
        /// loadMissingPredefinedCommentAssociationIdsService
        /// or
        /// addPredefinedCommentAssociationService
        /// or
        /// predefinedCommentAssociationSummaryService
        /// or
        /// loadPredefinedCommentListService
        /// or
        /// loadMissingPatientRiskIndicatorService
        /// or
        /// addPatientRiskIndicatorService
        /// or
        /// patientRiskIndicatorSummaryService
        /// or
        /// loadRiskIndicatorListService
        /// or
        /// userInformationService
        /// or
        /// messagingContainerManager
        /// or
        /// evaluateDeviceImportWorkListService
        /// </exception>
        public DataExchangeResultSetStoreImportService(
            QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideDateTimeInformation dataDateTimeInformationService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadDtoPatientInformationService loadDtoPatientInformationService,
            ISaveDtoPatientInformationService saveDtoPatientInformationService,
            ILoadMissingPatientIdsService loadMissingPatientIdsService,
            IAddDtoPatientInformationService patientAddService,
            IMigrateTrackingPatientService trackingPatientMigrationService,
            IProvideDtoPatientInformationSummary patientInformationSummaryService,
            IEvaluatePatientScreeningInformationService patientScreeningInformationEvalService,
            IEvaluateOverallPatientRiskIndicatorService overallPatientRiskEvaluationService,
            IEvaluateOverallPatientCommentService overallPatientCommentEvaluationService,
            ILoadMissingAudiologyTestIdsService loadMissingAudiologyTestIdsService,
            IAddAudiologyTestInformationService audiologyTestAddService,
            IProvideAudiologyTestInformationSummaryService testInformationSummaryService,
            ILoadMissingFreeTextCommentIdsService loadMissingFreeTextCommentIdsService,
            IAddFreeTextCommentService addFreeTextCommentService,
            IProvideFreeTextCommentSummaryService freeTextCommentSummaryService,
            ILoadMissingPredefinedCommentAssociationIdsService loadMissingPredefinedCommentAssociationIdsService,
            IAddPredefinedCommentAssociationService addPredefinedCommentAssociationService,
            IProvidePredefinedCommentAssociationSummaryService predefinedCommentAssociationSummaryService,
            ILoadPredefinedCommentListService loadPredefinedCommentListService,
            ILoadMissingPatientRiskIndicatorService loadMissingPatientRiskIndicatorService,
            ISavePatientRiskIndicatorService addPatientRiskIndicatorService,
            IProvidePatientRiskIndicatorSummaryService patientRiskIndicatorSummaryService,
            ILoadRiskIndicatorListService loadRiskIndicatorListService,
            IUserManagementSystemInformationService userInformationService,
            IMessagingContainerManagerService messagingContainerManager,
            IEvaluateDeviceImportWorkListService evaluateDeviceImportWorkListService)
        {
            // The log factory is checked on its own because it is not stored; it is used only
            // once, at the end of the constructor, to create the logger.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // Each remaining dependency is checked and stored in one throw expression. When
            // several arguments are null, the exception names the first one in the order of these
            // assignments, which differs from the parameter order for the predefined comment list
            // service.
            this._typeResolverService
                = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            this._dataDateTimeInformationService = dataDateTimeInformationService
                                                   ?? throw new ArgumentNullException(
                                                       nameof(dataDateTimeInformationService));
            this._dataStoreFactoryService = dataStoreFactoryService
                                            ?? throw new ArgumentNullException(
                                                nameof(dataStoreFactoryService));
            this._loadDtoPatientInformationService = loadDtoPatientInformationService
                                                     ?? throw new ArgumentNullException(
                                                         nameof(loadDtoPatientInformationService));
            this._saveDtoPatientInformationService = saveDtoPatientInformationService
                                                     ?? throw new ArgumentNullException(
                                                         nameof(saveDtoPatientInformationService));
            this._loadMissingPatientIdsService = loadMissingPatientIdsService
                                                 ?? throw new ArgumentNullException(
                                                     nameof(loadMissingPatientIdsService));
            this._patientAddService = patientAddService ?? throw new ArgumentNullException(nameof(patientAddService));
            this._trackingPatientMigrationService
                = trackingPatientMigrationService ?? throw new ArgumentNullException(
                      nameof(trackingPatientMigrationService));
            this._patientInformationSummaryService = patientInformationSummaryService
                                                     ?? throw new ArgumentNullException(
                                                         nameof(patientInformationSummaryService));
            this._patientScreeningInformationEvalService = patientScreeningInformationEvalService
                                                           ?? throw new ArgumentNullException(
                                                               nameof(patientScreeningInformationEvalService));



            this._overallPatientRiskEvaluationService = overallPatientRiskEvaluationService
                                                        ?? throw new ArgumentNullException(
                                                            nameof(overallPatientRiskEvaluationService));
            this._overallPatientCommentEvaluationService = overallPatientCommentEvaluationService
                                                           ?? throw new ArgumentNullException(
                                                               nameof(overallPatientCommentEvaluationService));
            this._loadMissingAudiologyTestIdsService = loadMissingAudiologyTestIdsService
                                                       ?? throw new ArgumentNullException(
                                                           nameof(loadMissingAudiologyTestIdsService));
            this._audiologyTestAddService = audiologyTestAddService
                                            ?? throw new ArgumentNullException(nameof(audiologyTestAddService));
            this._testInformationSummaryService
                = testInformationSummaryService ?? throw new ArgumentNullException(
                      nameof(testInformationSummaryService));
            this._loadMissingFreeTextCommentIdsService = loadMissingFreeTextCommentIdsService
                                                         ?? throw new ArgumentNullException(
                                                             nameof(loadMissingFreeTextCommentIdsService));
            this._addFreeTextCommentService = addFreeTextCommentService
                                              ?? throw new ArgumentNullException(nameof(addFreeTextCommentService));
            this._freeTextCommentSummaryService = freeTextCommentSummaryService
                                                  ?? throw new ArgumentNullException(
                                                      nameof(freeTextCommentSummaryService));
            this._loadMissingPredefinedCommentAssociationIdsService
                = loadMissingPredefinedCommentAssociationIdsService ?? throw new ArgumentNullException(
                      nameof(loadMissingPredefinedCommentAssociationIdsService));
            this._addPredefinedCommentAssociationService = addPredefinedCommentAssociationService
                                                           ?? throw new ArgumentNullException(
                                                               nameof(addPredefinedCommentAssociationService));
            this._predefinedCommentAssociationSummaryService = predefinedCommentAssociationSummaryService
                                                               ?? throw new ArgumentNullException(
                                                                   nameof(predefinedCommentAssociationSummaryService));
            this._loadMissingPatientRiskIndicatorService = loadMissingPatientRiskIndicatorService
                                                           ?? throw new ArgumentNullException(
                                                               nameof(loadMissingPatientRiskIndicatorService));
            this._addPatientRiskIndicatorService = addPatientRiskIndicatorService
                                                   ?? throw new ArgumentNullException(
                                                       nameof(addPatientRiskIndicatorService));
            this._patientRiskIndicatorSummaryService = patientRiskIndicatorSummaryService
                                                       ?? throw new ArgumentNullException(
                                                           nameof(patientRiskIndicatorSummaryService));
            this._loadRiskIndicatorListService = loadRiskIndicatorListService
                                                 ?? throw new ArgumentNullException(
                                                     nameof(loadRiskIndicatorListService));
            this._loadPredefinedCommentListService = loadPredefinedCommentListService
                                                     ?? throw new ArgumentNullException(
                                                         nameof(loadPredefinedCommentListService));
            this._messagingContainerManager = messagingContainerManager
                                              ?? throw new ArgumentNullException(nameof(messagingContainerManager));
            this._userInformationService = userInformationService
                                           ?? throw new ArgumentNullException(nameof(userInformationService));
            this._evaluateDeviceImportWorkListService 
                = evaluateDeviceImportWorkListService 
                  ?? throw new ArgumentNullException(nameof(evaluateDeviceImportWorkListService));



            // Obtain logger instance
            this._logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        /// <summary>
        /// Stores the the specified data exchange result set and asynchronously returns a value indicating the success of the operation.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="dataExchangeResultSet">The data exchange result set.</param>
        /// <param name="messageContainerSourceId">The message container source identifier.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>
        /// A task containing the data exchange result entities
        /// </returns>
        public async Task<DataExchangeResultEntities<Guid>> StoreAsync(
            IDataExchangeClient client,
            IDataExchangeResultSet dataExchangeResultSet,
            Guid messageContainerSourceId,
            CancellationToken cancellationToken)
        {
            // Read by the finally block to choose between commit and rollback. Only the two outer
            // catch blocks clear it, so every normal return commits, including the early return
            // for a set without patients. Per-stage failures reach it only through the exception
            // thrown when the overall result is false.
            bool storingDataSuccessful = true;

            // Started before any work so the elapsed time logged in the finally block covers every
            // path, including early returns, failures and cancellation.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Created before the try block so the catch blocks and the early return can still hand
            // back its ContainerId. The caller reads the messages through that ID.
            var messageContainer
                = this._messagingContainerManager
                      .CreateMessageContainer<Model.DataExchangeDatabaseMessageCategory>(messageContainerSourceId);

            // Obtain the language information
            string userLanguage = this._userInformationService.AuthenticationUserInformation?.UserLanguage ?? "en";

            // Compose audit trail session
            AuditTrailSession auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginDataExchangeResultSetStoreImport,
                Timestamp = this._dataDateTimeInformationService.Now,
                UserId = this._userInformationService.AuthenticationUserInformation?.UserId,
                UserLoginName = this._userInformationService.AuthenticationUserInformation?.UserLoginName
            };

            // Obtain the data store access
            var dataStoreAccess
                = this._dataStoreFactoryService
                      .Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

            // One try block spans every stage and every re-evaluation. Anything that escapes a
            // stage lands in the catch blocks below and decides the fate of the whole transaction
            // in the finally block.
            try
            {
                // Placed inside the try block so that a failure while opening the transaction
                // still clears the success flag and triggers the rollback path.
                dataStoreAccess.StartTransaction(auditTrailSession);



                // Import patients
                List<DtoPatientInformation> dtoDevicePatientInformations
                    = dataExchangeResultSet.GetEntities<DtoPatientInformation>().ToList();

                // A set with no patient entries returns success right away. Tests, comments and
                // risk indicators in the same set are then never examined, and the finally block
                // commits the still-empty transaction.
                if (!dtoDevicePatientInformations.Any())
                {
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.NoPatientDataToImport,
                        null);

                    return new DataExchangeResultEntities<Guid>(true, messageContainer.ContainerId);
                }

                bool patientImportSuccessful = true;

                // Only non-null entries with a non-empty patient ID are looked up, and each ID
                // appears once. For example, entries [A, A, null, B, empty ID] give [A, B]. The
                // same list is passed to the screening evaluation near the end.
                List<Guid> impactedPatientIds = dtoDevicePatientInformations
                                                .Where(p => p?.Patient != null && p.Patient.Id != Guid.Empty)
                                                .Select(p => p.Patient.Id)
                                                .Distinct()
                                                .ToList();

                // The reported count is the raw list size, so nulls, duplicates and entries
                // without an ID are included; the example above reports 5.
                messageContainer.Add(
                    Model.DataExchangeDatabaseMessageCategory.PatientsDataRecordsToImport,
                    $"{DataExchangeDataStoreStringResources.Import_Patient_NumberOfPatients} {dtoDevicePatientInformations.Count}");

                // A DataStoreException thrown while adding a single patient is handled inside the
                // loop. Any other exception in this block, except cancellation, is treated as a
                // critical failure of the whole patient stage.
                try
                {
                    // The returned Values are treated as the IDs that are not yet in the store;
                    // they become nonExistingPatientIds below, whatever the variable's name
                    // suggests.
                    DtoBusinessResultValues<Guid> loadExistingIdsResult
                        = await this._loadMissingPatientIdsService
                              .GetMissingPatientIdsAsync(impactedPatientIds, cancellationToken);

                    // Unlike the later stages, a failed lookup here does not stop the import. It
                    // only clears the patient flag, which makes the final overall check throw, so
                    // the transaction is rolled back at the end anyway.
                    if (!loadExistingIdsResult.IsOperationSuccessful)
                    {
                        messageContainer.Add(
                            Model.DataExchangeDatabaseMessageCategory.Error,
                            DataExchangeDataStoreStringResources.Import_Patient_FailedToEvaluateMissingIds);

                        patientImportSuccessful = false;
                    }

                    // A HashSet gives constant-time Contains checks for each device entry in the
                    // loop below.
                    HashSet<Guid> nonExistingPatientIds
                        = new HashSet<Guid>(loadExistingIdsResult.Values.Distinct());
                    // Patients that already exist are the impacted IDs minus the missing ones. For
                    // example, impacted [A, B] with missing {B} gives existing [A].
                    List<Guid> existingImpactedPatientIds
                        = impactedPatientIds.Except(nonExistingPatientIds).ToList();

                    List<DtoPatientInformation> existingPatientInformations = new List<DtoPatientInformation>();

                    // The load is skipped when nothing exists yet. If the load fails, the list
                    // stays empty, so each existing patient finds no stored match below and is
                    // passed over without a message and without clearing the flag.
                    if (existingImpactedPatientIds.Any())
                    {
                        var loadDtoInfosResult
                            = await this._loadDtoPatientInformationService.LoadByIdsAsync(existingImpactedPatientIds,
                                  cancellationToken);

                        if (loadDtoInfosResult.IsOperationSuccessful)
                        {
                            existingPatientInformations = loadDtoInfosResult.Entities.ToList();
                        }
                    }

                    // Each device entry takes one of three paths: skipped for lacking an ID,
                    // migrated into its stored record, or added as a new patient.
                    foreach (DtoPatientInformation dtoDevicePatientInformation in dtoDevicePatientInformations)
                    {
                        // This mirrors the filter used to build impactedPatientIds, so the entries
                        // skipped here are exactly those left out of the missing-ID lookup.
                        if (dtoDevicePatientInformation?.Patient == null
                            || dtoDevicePatientInformation.Patient.Id == Guid.Empty)
                        {
                            // There is not enough patient data to proceed
                            continue;
                        }

                        // We check if the patient is already present in locally stored patient entity ids.
                        if (!nonExistingPatientIds.Contains(dtoDevicePatientInformation.Patient.Id))
                        {
                            // There is an existing record
                            // Find the record and evaluate
                            // 1 - patient ids should be all unique identities
                            // 2 - patient ids should be all unique identities among synchronization ids
                            // 3 - patients ids should not conflict - one patient id is attached to only one personal data
                            var existingPatientInformation = existingPatientInformations.FirstOrDefault(
                                p => p?.Patient?.Id == dtoDevicePatientInformation.Patient?.Id);

                            // A null match happens only when the stored records could not be
                            // loaded. In that case the entry falls through to the continue with no
                            // message.
                            if (existingPatientInformation != null)
                            {
                                // The stored record is passed first and the device record second.
                                // Only a Result of true leads to a save, and it is the stored
                                // record instance that is saved. A null result or false is
                                // reported as a skipped existing patient.
                                var patientMigrationResult
                                    = this._trackingPatientMigrationService.Migrate(
                                        existingPatientInformation,
                                        dtoDevicePatientInformation);

                                if (patientMigrationResult?.Result == true)
                                {
                                    // This save is outside the per-record try block below, so a
                                    // DataStoreException here is not counted as a single-record
                                    // failure. It reaches the stage-level catch and aborts the
                                    // whole import.
                                    await this._saveDtoPatientInformationService.SaveAsync(
                                        existingPatientInformation,
                                        cancellationToken);
                                }
                                else
                                {
                                    // The summary is built from the stored record, not the device
                                    // record, so the message describes the patient as it is held
                                    // locally.
                                    messageContainer.Add(
                                        Model.DataExchangeDatabaseMessageCategory.SkippedExistingPatientRecord,
                                        $"{DataExchangeDataStoreStringResources.Import_Patient_SkippedExisting} {this._patientInformationSummaryService.GetFullSummary(existingPatientInformation)}");
                                }
                            }

                            // In this case we don't need to update any child patient entity ID since they stays untouched
                            continue;
                        }

                        // Only the add and its success message are guarded here. A
                        // DataStoreException marks this record as failed and lets the loop go on
                        // with the next entry.
                        try
                        {
                            // We directly save the device information at this step here
                            // normally one would evaluate if a patient already exists by given patient Ids etc.
                            // in this case the user/app determines what to do
                            await this._patientAddService.AddAsync(dtoDevicePatientInformation, cancellationToken);

                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.ImportedNewPatientRecord,
                                $"{DataExchangeDataStoreStringResources.Import_Patient_NewPatientRecord} {this._patientInformationSummaryService.GetFullSummary(dtoDevicePatientInformation)}");
                        }
                        catch (DataStoreException sEx)
                        {
                            // The log names the patient ID so the failing record can be traced,
                            // while the message container gets the readable summary.
                            this._logger.Error(
                                sEx,
                                $"Failure while storing patient ID \"{dtoDevicePatientInformation.Patient?.Id}\".");

                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.PatientRecordImportFailure,
                                $"{DataExchangeDataStoreStringResources.Import_Patient_SinglePatientImportFailure} {this._patientInformationSummaryService.GetFullSummary(dtoDevicePatientInformation)}");

                            // Clearing this flag does not stop the loop, but at the end it makes
                            // the overall result false, and the whole transaction, including the
                            // patients that were added, is rolled back.
                            patientImportSuccessful = false;
                        }
                    }
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // Reached for any non-cancellation exception outside the per-record handling,
                    // such as a failing save, migration or summary call.
                    this._logger.Error(ex, "Failure while importing patient data into data store.");

                    // The critical-failure message is added before rethrowing so the caller can
                    // see which stage broke.
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.PatientRecordImportCriticalFailure,
                        "The import of patients caused a critical failure.");

                    // Wrapping the exception sends control to the outer catch, which rolls back
                    // and returns an unsuccessful result. The remaining stages do not run.
                    throw new ApplicationException("Patients import was not successful.", ex);
                }



                // Import exam tests
                bool testImportSuccessful = true;

                // Tests are read from the same result set. Their patient links are resolved only
                // against the set's patient entries, not against the store.
                List<AudiologyTestInformation> audiologyTests
                    = dataExchangeResultSet.GetEntities<AudiologyTestInformation>().ToList();

                // The lookup gets each non-empty TestDetailId once. For example, tests with IDs
                // [T1, T1, empty] give [T1].
                var impactedTestIds = audiologyTests
                                      .Where(at => at != null && at.TestDetailId != Guid.Empty)
                                      .Select(at => at.TestDetailId)
                                      .Distinct()
                                      .ToList();

                // Keyed by patient ID and sequence group type, with the sequence group IDs of that
                // patient's new tests as the value. It feeds the combined-result evaluation and
                // the list of sequence types after all stages have run.
                var dictionary = new Dictionary<(Guid patientId, int seqGrType), HashSet<Guid>>();

                // The returned Values are the test IDs absent from the store, which are the ones
                // to add.
                var loadMissingAtisResult
                    = await this._loadMissingAudiologyTestIdsService.GetMissingAudiologyTestIdsAsync(impactedTestIds,
                          cancellationToken);

                // Unlike the patient stage, a failed lookup throws at once. The outer catch then
                // rolls back, and no test is examined.
                if (!loadMissingAtisResult.IsOperationSuccessful)
                {
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.Error,
                        DataExchangeDataStoreStringResources.Import_Test_FailedToEvaluateMissingIds);


                    throw new ApplicationException("Loading missing audiology test ids was not successful.");
                }

                // Collected from every non-null test, including tests with an empty ID and tests
                // that already exist, so the screening evaluation covers their types as well.
                var allTestTypes
                    = audiologyTests.Where(at => at != null)
                                    .Select(at => at.ETestType)
                                    .Distinct()
                                    .ToList();


                // Same pattern as the patient stage: per-record DataStoreExceptions are handled
                // inside the loop, and anything else becomes a critical stage failure.
                try
                {
                    foreach (AudiologyTestInformation audiologyTest in audiologyTests)
                    {
                        // A test without a test id is skipped, as it was left out of the lookup.
                        if (audiologyTest == null || audiologyTest.TestDetailId == Guid.Empty)
                        {
                            // There is not enough audiology test data to proceed
                            continue;
                        }

                        // The patient is looked up only among the result set's patients and may be
                        // null. It is used only to build the summary text for the messages.
                        var dtoPatientInformation = dtoDevicePatientInformations
                                                    .Where(p => p != null)
                                                    .FirstOrDefault(p => p.Patient?.Id == audiologyTest.PatientId);

                        // Values holds the test ids missing from the store, and those are the ones
                        // to add.
                        if (!loadMissingAtisResult.Values.Contains(audiologyTest.TestDetailId))
                        {
                            // The test id is taken over from the data exchange device set
                            // and seen as existing when it is not contained in the missing test ids list
                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.SkippedExistingTestRecord,
                                $"{DataExchangeDataStoreStringResources.Import_Test_SkippedExisting} {this._testInformationSummaryService.Get(audiologyTest, dtoPatientInformation)}");

                            // Existing tests are neither added nor grouped, so they play no part
                            // in the combined-result evaluation.
                            continue;
                        }


                        // Only tests carrying both a sequence group type and a group id are
                        // recorded for the combined-result evaluation. This grouping runs before
                        // the add attempt, so a test whose add then fails is still recorded.
                        if (audiologyTest.SequenceGroupType != null
                            && audiologyTest.SequenceGroupId != null)
                        {
                            // The set for a patient and type pair is created when the pair is
                            // first seen.
                            if (!dictionary.ContainsKey((audiologyTest.PatientId,
                                    audiologyTest.SequenceGroupType.Value)))
                            {
                                dictionary.Add((audiologyTest.PatientId, audiologyTest.SequenceGroupType.Value),
                                    new HashSet<Guid>());
                            }

                            // Because the value is a HashSet, repeated group IDs collapse. Two new
                            // tests for patient P with type 3 and group G both leave the set as
                            // {G}.
                            var seqGr = dictionary[(audiologyTest.PatientId,
                                audiologyTest.SequenceGroupType.Value)];
                            seqGr.Add(audiologyTest.SequenceGroupId.Value);
                        }

                        try
                        {
                            // Success is judged only by the absence of an exception.
                            await this._audiologyTestAddService.AddAsync(audiologyTest, cancellationToken);

                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.ImportedNewTestRecord,
                                $"{DataExchangeDataStoreStringResources.Import_Test_NewRecord} {this._testInformationSummaryService.Get(audiologyTest, dtoPatientInformation)}");
                        }
                        catch (DataStoreException sEx)
                        {
                            // The log carries the test ID, and the message carries the readable
                            // summary.
                            this._logger.Error(
                                sEx,
                                $"Failure while storing audiology test ID \"{audiologyTest.TestDetailId}\".");

                            // The summary gets the same possibly null patient as the other test
                            // messages.
                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.TestRecordImportFailure,
                                $"{DataExchangeDataStoreStringResources.Import_Test_SingleTestImportFailure} {this._testInformationSummaryService.Get(audiologyTest, dtoPatientInformation)}");

                            // Clearing the flag lets the loop continue but dooms the overall
                            // result, so the tests added in this call are rolled back as well.
                            testImportSuccessful = false;
                        }
                    }
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // Any non-cancellation exception outside the per-record handling, such as a
                    // failing summary call, ends the test stage.
                    this._logger.Error(ex, "Failure while importing test data into data store.");

                    // The message is recorded before rethrowing so the failed stage stays visible
                    // to the caller.
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.TestRecordImportCriticalFailure,
                        "The import of patient tests caused a critical failure.");

                    // Control passes to the outer catch, which returns an unsuccessful result
                    // after the rollback.
                    throw new ApplicationException("Audiology tests import was not successful.", ex);
                }



                // Import free text comments
                bool freeTextCommentImportSuccessful = true;

                // Free text comments are read from the same set. Their links are resolved against
                // the set's tests and patients, not against the store.
                List<FreeTextComment> freeTextComments
                    = dataExchangeResultSet.GetEntities<FreeTextComment>().ToList();

                // Only non-null comments with a non-empty ID are looked up, each ID once.
                var impactedFreeTextCommentIds = freeTextComments
                                                 .Where(at => at != null && at.Id != Guid.Empty)
                                                 .Select(at => at.Id)
                                                 .Distinct()
                                                 .ToList();

                // The returned Values are the comment IDs absent from the store.
                var loadMissingFreeTextCommentIdsResult
                    = await this._loadMissingFreeTextCommentIdsService.GetMissingFreeTextIdsAsync(
                          impactedFreeTextCommentIds,
                          cancellationToken);

                // A failed lookup aborts the import here, after patients and tests have been
                // added, and the outer catch rolls everything back.
                if (!loadMissingFreeTextCommentIdsResult.IsOperationSuccessful)
                {
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.Error,
                        DataExchangeDataStoreStringResources.Import_FreeTextComment_FailedToEvaluateMissingIds);

                    throw new ApplicationException("Loading missing free text comment ids was not successful.");
                }

                // Collects patients whose patient-level comments are new. These patients get their
                // overall comment status re-evaluated after all stages.
                HashSet<Guid> patientsWithFreeTextCommentChanges = new HashSet<Guid>();

                try
                {
                    // Each comment is linked to a patient and possibly a test, then skipped or
                    // added.
                    foreach (FreeTextComment freeTextComment in freeTextComments)
                    {
                        // Matches the lookup filter, so only comments that took part in the
                        // missing-ID lookup go further.
                        if (freeTextComment == null || freeTextComment.Id == Guid.Empty)
                        {
                            // There is not enough free text comment data to proceed
                            continue;
                        }

                        // ReferenceId is first tried as a test ID among all tests in the set,
                        // including existing and skipped ones. Only when no test matches is it
                        // taken as a patient ID.
                        var correspondingDtoTest = audiologyTests.FirstOrDefault(
                            at => at?.TestDetailId == freeTextComment.ReferenceId);

                        // Find corresponding patient entity Id
                        DtoPatientInformation dtoPatientInformation;

                        // For example, ReferenceId T1 with test T1 belonging to patient P gives
                        // patient P and test T1. ReferenceId P gives patient P and no test. A
                        // value matching neither leaves both null.
                        if (correspondingDtoTest == null)
                        {
                            // Free text comment is associated directly with the patient
                            dtoPatientInformation = dtoDevicePatientInformations.FirstOrDefault(
                                p => p?.Patient?.Id == freeTextComment.ReferenceId);
                        }
                        else
                        {
                            // Free text comment is associated directly with an audiology test result
                            dtoPatientInformation = dtoDevicePatientInformations.FirstOrDefault(
                                p => p?.Patient?.Id == correspondingDtoTest.PatientId);
                        }

                        // Both links are written onto the entity before the existence check, so
                        // skipped comments have these fields overwritten as well.
                        freeTextComment.PatientId = dtoPatientInformation?.Patient?.Id;
                        freeTextComment.AudiologyTestInformationId = correspondingDtoTest?.TestDetailId;

                        // The comment is reported as skipped when its ID is not among the missing
                        // ones.
                        if (!loadMissingFreeTextCommentIdsResult.Values.Contains(freeTextComment.Id))
                        {
                            // The free text comment id is taken over from the data exchange device set
                            // and seen as existing when it is not contained in the missing free text comment ids list
                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.SkippingExistingFreeTextCommentRecord,
                                $"{DataExchangeDataStoreStringResources.Import_FreeTextComment_SkippedExisting} {this._freeTextCommentSummaryService.Get(freeTextComment, dtoPatientInformation, correspondingDtoTest)}");

                            continue;
                        }

                        // Only patient-level comments, with a patient and no test, are counted.
                        // The patient is recorded before the add, so a comment whose add then
                        // fails still triggers the re-evaluation.
                        if (freeTextComment.PatientId != null
                            && freeTextComment.AudiologyTestInformationId == null)
                        {
                            patientsWithFreeTextCommentChanges.Add(freeTextComment.PatientId.Value);
                        }

                        try
                        {
                            // Success is judged only by the absence of an exception.
                            await this._addFreeTextCommentService.AddAsync(freeTextComment, cancellationToken);

                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.ImportedNewFreeTextCommentRecord,
                                $"{DataExchangeDataStoreStringResources.Import_FreeTextComment_NewRecord} {this._freeTextCommentSummaryService.Get(freeTextComment, dtoPatientInformation, correspondingDtoTest)}");
                        }
                        catch (DataStoreException sEx)
                        {
                            // The log carries the comment ID, and the message carries the summary
                            // with patient and test.
                            this._logger.Error(
                                sEx,
                                $"Failure while storing free text comment with ID \"{freeTextComment.Id}\".");

                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.FreeTextCommentRecordImportFailure,
                                $"{DataExchangeDataStoreStringResources.Import_FreeTextComment_SingleTestImportFailure} {this._freeTextCommentSummaryService.Get(freeTextComment, dtoPatientInformation, correspondingDtoTest)}");

                            // The loop goes on, but the overall result will be false and the
                            // transaction will be rolled back.
                            freeTextCommentImportSuccessful = false;
                        }
                    }
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // Any other non-cancellation exception in this stage is a critical failure.
                    this._logger.Error(ex, "Failure while importing free text comments into data store.");

                    // The message is recorded before the exception is wrapped and rethrown.
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.FreeTextCommentRecordImportCriticalFailure,
                        "The import of free text comments caused a critical failure.");

                    // The outer catch turns this into an unsuccessful result and a rollback.
                    throw new ApplicationException("Free text comments import was not successful.", ex);
                }



                // Import predefined comment associations
                bool predefinedCommentAssociationImportSuccessful = true;

                // The predefined comment catalogue is loaded once for the whole stage. The result
                // may be null, which is why the lookup below is null-conditional.
                var dtoPredefinedComments
                    = (await this._loadPredefinedCommentListService.LoadAsync(false, cancellationToken))?.ToList();

                // Associations are read from the set and linked in the same way as free text
                // comments.
                List<PredefinedCommentAssociation> predefinedCommentAssociations
                    = dataExchangeResultSet.GetEntities<PredefinedCommentAssociation>()?.ToList();

                // Each non-empty AssociationId is looked up once.
                var impactedPredefinedCommentAssociationIds = predefinedCommentAssociations
                                                              .Where(pda => pda != null && pda.AssociationId != Guid.Empty)
                                                              .Select(pda => pda.AssociationId)
                                                              .Distinct()
                                                              .ToList();

                // The returned Values are the association IDs absent from the store.
                var loadMissingPredefinedCommentAssociationsResult
                    = await this._loadMissingPredefinedCommentAssociationIdsService
                          .GetMissingAssociationIdsAsync(impactedPredefinedCommentAssociationIds, cancellationToken);

                // A failed lookup aborts the import and leads to a rollback of everything added so
                // far.
                if (!loadMissingPredefinedCommentAssociationsResult.IsOperationSuccessful)
                {
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.Error,
                        DataExchangeDataStoreStringResources
                            .Import_PredefinedCommentAssociation_FailedToEvaluateMissingIds);


                    throw new ApplicationException("Loading missing predefined comment ids was not successful.");
                }

                // Collects patients whose patient-level associations are new. It is merged with
                // the free text set for the comment re-evaluation.
                HashSet<Guid> patientsWithChangedCommentAssociations = new HashSet<Guid>();

                try
                {
                    // Each association is linked, checked against the catalogue, checked for
                    // existence, and then added.
                    foreach (PredefinedCommentAssociation predefinedCommentAssociation
                             in predefinedCommentAssociations)
                    {
                        // Only associations that took part in the missing-ID lookup go further.
                        if (predefinedCommentAssociation == null || predefinedCommentAssociation.AssociationId == Guid.Empty)
                        {
                            // There is not enough predefined comment association data to proceed
                            continue;
                        }

                        // Same resolution as for free text comments: a matching test ID wins,
                        // otherwise ReferenceId is read as a patient ID.
                        var correspondingAudiologyTest = audiologyTests.FirstOrDefault(
                            at => at?.TestDetailId == predefinedCommentAssociation.ReferenceId);

                        // Find corresponding patient entity Id
                        DtoPatientInformation dtoPatientInformation;

                        if (correspondingAudiologyTest == null)
                        {
                            // Predefined comment is associated directly with the patient
                            dtoPatientInformation = dtoDevicePatientInformations.FirstOrDefault(
                                p => p?.Patient?.Id == predefinedCommentAssociation.ReferenceId);
                        }
                        else
                        {
                            // Predefined comment is associated directly with an audiology test result
                            dtoPatientInformation = dtoDevicePatientInformations.FirstOrDefault(
                                p => p?.Patient?.Id == correspondingAudiologyTest.PatientId);
                        }

                        // The links are set before any skip, so every association with an ID gets
                        // them overwritten, whether it is added or not.
                        predefinedCommentAssociation.PatientId = dtoPatientInformation?.Patient?.Id;
                        predefinedCommentAssociation.AudiologyTestInformationId = correspondingAudiologyTest?.TestDetailId;

                        // Matched by predefined comment ID. The result stays null when the
                        // catalogue is null or has no such entry.
                        var dtoPredefinedComment = dtoPredefinedComments?
                            .FirstOrDefault(pdc => pdc?.PredefinedComment?.Id == predefinedCommentAssociation.PredefinedCommentId);

                        // The catalogue check comes before the existence check. An association
                        // whose predefined comment is unknown is reported here even when it is
                        // already stored, and its summary gets null for the comment.
                        if (dtoPredefinedComment == null)
                        {
                            // Safety measure

                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.SkippingExistingPredefinedCommentAssociationMissingPredefinedComment,
                                $"{DataExchangeDataStoreStringResources.Import_PredefinedCommentAssociation_SkippedMissingPredefinedComment} {this._predefinedCommentAssociationSummaryService.Get(predefinedCommentAssociation, null, dtoPatientInformation, correspondingAudiologyTest, userLanguage)}");
                            
                            continue;
                        }

                        // The association is reported as skipped when its ID is not among the
                        // missing ones.
                        if (!loadMissingPredefinedCommentAssociationsResult.Values
                                                                           .Contains(predefinedCommentAssociation.AssociationId))
                        {
                            // The predefined comment association id is taken over from the data exchange device set
                            // and seen as existing when it is not contained in the missing predefined comment association ids list
                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.SkippingExistingPredefinedCommentAssociationRecord,
                                $"{DataExchangeDataStoreStringResources.Import_PredefinedCommentAssociation_SkippedExisting} {this._predefinedCommentAssociationSummaryService.Get(predefinedCommentAssociation, dtoPredefinedComment, dtoPatientInformation, correspondingAudiologyTest, userLanguage)}");

                            continue;
                        }

                        // Only patient-level associations are counted, and they are counted before
                        // the add, so a failed add still triggers the re-evaluation.
                        if (predefinedCommentAssociation.PatientId != null
                            && predefinedCommentAssociation.AudiologyTestInformationId == null)
                        {
                            patientsWithChangedCommentAssociations.Add(predefinedCommentAssociation.PatientId.Value);
                        }

                        try
                        {
                            // Success is judged only by the absence of an exception.
                            await this._addPredefinedCommentAssociationService.AddAsync(
                                predefinedCommentAssociation,
                                cancellationToken);

                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.ImportedNewPredefinedCommentAssociationsRecord,
                                $"{DataExchangeDataStoreStringResources.Import_PredefinedCommentAssociation_NewRecord} {this._predefinedCommentAssociationSummaryService.Get(predefinedCommentAssociation, dtoPredefinedComment, dtoPatientInformation, correspondingAudiologyTest, userLanguage)}");
                        }
                        catch (DataStoreException sEx)
                        {
                            // The log carries the association ID.
                            this._logger.Error(
                                sEx,
                                $"Failure while storing predefined comment association with ID \"{predefinedCommentAssociation.AssociationId}\".");

                            // The failure summary gets null in place of the predefined comment,
                            // unlike the success message.
                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.PredefinedCommentAssociationRecordImportFailure,
                                $"{DataExchangeDataStoreStringResources.Import_PredefinedCommentAssociation_SingleTestImportFailure} {this._predefinedCommentAssociationSummaryService.Get(predefinedCommentAssociation, null, dtoPatientInformation, correspondingAudiologyTest, userLanguage)}");

                            // The loop continues, but the overall result will fail and the
                            // transaction will be rolled back.
                            predefinedCommentAssociationImportSuccessful = false;
                        }
                    }
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // Any other non-cancellation exception ends this stage as a critical failure.
                    this._logger.Error(
                        ex,
                        "Failure while importing predefined comment association into data store.");

                    // The message is recorded before the exception is wrapped and rethrown.
                    messageContainer.Add(
                        Model.DataExchangeDatabaseMessageCategory.PredefinedCommentAssociationRecordImportCriticalFailure,
                        "The import of comments caused a critical failure.");

                    // The outer catch returns an unsuccessful result and rolls back.
                    throw new ApplicationException("Predefined comment associations import was not successful.", ex);
                }



                // Import patient risk indicator associations
                bool patientRiskIndicatorImportSuccessful = true;

                // Keeps one entry per patient and risk indicator pair, the one with the newest
                // Created value. For example, two entries for patient P and risk R, created at t1
                // and at the later t2, leave only the t2 entry. The list is empty when GetEntities
                // yields null.
                List<PatientRiskIndicator> patientRiskIndicators
                    = dataExchangeResultSet.GetEntities<PatientRiskIndicator>()
                                           ?.GroupBy(x => new { x.PatientId, x.RiskIndicatorId })
                                           ?.Select(
                                               x => x
                                                    ?.OrderByDescending(y => y?.Created)
                                                    .FirstOrDefault()).ToList() ?? new List<PatientRiskIndicator>();

                // Holds the indicators the store reports as missing. It stays empty when this
                // section is skipped, and it decides which patients get the risk re-evaluation.
                List<PatientRiskIndicator> loadPatientRiskIndicators
                    = new List<PatientRiskIndicator>();

                // Stays null when the set has no risk indicators, since the catalogue is loaded
                // only inside the block below.
                List<DtoRiskIndicatorTranslations> riskIndicators = null;

                // Without indicators the whole section is skipped and its flag stays true.
                if (patientRiskIndicators?.Any() == true)
                {
                    // It may cost a lot of time to check if a specific patient risk indicator item is contained on the data store
                    // Better to load all relevant and contained records
                    riskIndicators = (await this._loadRiskIndicatorListService.LoadAsync(false, cancellationToken))
                        ?.ToList();

                    // The whole entity list is passed rather than IDs. The returned Entities are
                    // treated as the indicators not yet stored, as the skip check below shows.
                    var loadMissingPatientRiskIndicatorsResult
                        = await this._loadMissingPatientRiskIndicatorService.GetMissingPatientRiskIndicatorsAsync(
                              patientRiskIndicators,
                              cancellationToken);

                    // If the missing-indicator lookup fails, the whole risk section is skipped,
                    // an error is reported and patientRiskIndicatorImportSuccessful is cleared, so
                    // this failure fails the overall result.
                    if (loadMissingPatientRiskIndicatorsResult.IsOperationSuccessful)
                    {
                        // A null Entities value becomes an empty list, so every indicator is then
                        // reported as existing.
                        loadPatientRiskIndicators
                            = loadMissingPatientRiskIndicatorsResult.Entities?.ToList() ?? new List<PatientRiskIndicator>();



                        // Per-record DataStoreExceptions are handled inside the loop, and any
                        // other non-cancellation exception is a critical failure.
                        try
                        {
                            // Each deduplicated indicator goes through three skip checks in order,
                            // for missing patient, unknown risk and already stored, before it is
                            // added.
                            foreach (PatientRiskIndicator patientRiskIndicator in patientRiskIndicators)
                            {
                                // An entry needs both a patient ID and a risk indicator ID to be
                                // matched or stored.
                                if (patientRiskIndicator == null || patientRiskIndicator.PatientId == Guid.Empty
                                                                 || patientRiskIndicator.RiskIndicatorId
                                                                 == Guid.Empty)
                                {
                                    // There is not enough patient risk indicator test data to proceed
                                    continue;
                                }

                                // Find corresponding patient entity Id
                                DtoPatientInformation dtoPatientInformation
                                    = dtoDevicePatientInformations.FirstOrDefault(
                                        p => p?.Patient?.Id == patientRiskIndicator.PatientId);

                                // Looked up in the catalogue loaded above. The result may be null,
                                // and it is passed to the summary either way.
                                DtoRiskIndicatorTranslations dtoRiskIndicator
                                    = riskIndicators?.FirstOrDefault(
                                        r => r?.RiskIndicator?.Id == patientRiskIndicator.RiskIndicatorId);

                                // The patient must be among the set's patients. A patient that
                                // exists only in the store does not count here.
                                if (dtoPatientInformation is null)
                                {
                                    messageContainer.Add(
                                        Model.DataExchangeDatabaseMessageCategory.SkippingPatientRiskIndicatorRecordMissingPatient,
                                        $"{DataExchangeDataStoreStringResources.Import_PatientRiskIndicator_SkippedMissingPatient} {this._patientRiskIndicatorSummaryService.Get(patientRiskIndicator, dtoPatientInformation, dtoRiskIndicator, userLanguage)}");

                                    continue;
                                }

                                // An indicator whose risk is not in the catalogue is skipped even
                                // if the patient is known.
                                if (dtoRiskIndicator is null)
                                {
                                    messageContainer.Add(
                                        Model.DataExchangeDatabaseMessageCategory.SkippingPatientRiskIndicatorRecordMissingRisk,
                                        $"{DataExchangeDataStoreStringResources.Import_PatientRiskIndicator_SkippedMissingRisk} {this._patientRiskIndicatorSummaryService.Get(patientRiskIndicator, dtoPatientInformation, dtoRiskIndicator, userLanguage)}");

                                    continue;
                                }

                                // Existence is judged by the patient and risk pair, not by an
                                // entity ID. A pair absent from the missing list is treated as
                                // already stored.
                                if (!loadPatientRiskIndicators.Any(
                                        p => p?.RiskIndicatorId == patientRiskIndicator.RiskIndicatorId
                                             && p.PatientId == patientRiskIndicator.PatientId))
                                {
                                    messageContainer.Add(
                                        Model.DataExchangeDatabaseMessageCategory.SkippingExistingPatientRiskIndicatorRecord,
                                        $"{DataExchangeDataStoreStringResources.Import_PatientRiskIndicator_SkippedExisting} {this._patientRiskIndicatorSummaryService.Get(patientRiskIndicator, dtoPatientInformation, dtoRiskIndicator, userLanguage)}");

                                    continue;
                                }

                                try
                                {
                                    // Success is judged only by the absence of an exception. The
                                    // returned value is not read.
                                    var savePatientRiskIndicatorResult
                                        = await this._addPatientRiskIndicatorService.AddPatientRiskIndicatorAsync(
                                              patientRiskIndicator,
                                              cancellationToken);
     
                                    // The success message uses the same summary as the skip
                                    // messages.
                                    messageContainer.Add(
                                        Model.DataExchangeDatabaseMessageCategory.ImportedNewPatientRecord,
                                        $"{DataExchangeDataStoreStringResources.Import_PatientRiskIndicator_NewRecord} {this._patientRiskIndicatorSummaryService.Get(patientRiskIndicator, dtoPatientInformation, dtoRiskIndicator, userLanguage)}");
                                }
                                catch (DataStoreException sEx)
                                {
                                    // The log names both IDs of the failing pair.
                                    this._logger.Error(
                                        sEx,
                                        $"Failure while storing patient risk indicator with patient ID \"{patientRiskIndicator.PatientId}\" and risk indicator ID \"{patientRiskIndicator.RiskIndicatorId}\".");

                                    // The failure message carries the summary with patient and
                                    // risk.
                                    messageContainer.Add(
                                        Model.DataExchangeDatabaseMessageCategory.PatientRiskIndicatorRecordImportFailure,
                                        $"{DataExchangeDataStoreStringResources.Import_PatientRiskIndicator_SingleTestImportFailure} {this._patientRiskIndicatorSummaryService.Get(patientRiskIndicator, dtoPatientInformation, dtoRiskIndicator, userLanguage)}");

                                    // The loop continues, but this clears the overall result and
                                    // leads to a rollback.
                                    patientRiskIndicatorImportSuccessful = false;
                                }
                            }
                        }
                        catch (Exception ex) when (!(ex is OperationCanceledException))
                        {
                            // Any other non-cancellation exception ends this stage as a critical
                            // failure.
                            this._logger.Error(
                                ex,
                                "Failure while importing patient risk indicator association into data store.");

                            // The message is recorded before the exception is wrapped and
                            // rethrown.
                            messageContainer.Add(
                                Model.DataExchangeDatabaseMessageCategory.PatientRiskIndicatorRecordImportCriticalFailure,
                                "The import of patient risk indicators caused a critical failure.");

                            // The outer catch returns an unsuccessful result and rolls back.
                            throw new ApplicationException(
                                "Patient risk indicator associations import was not successful.", ex);
                        }
                    }
                    else
                    {
                        messageContainer.Add(
                            Model.DataExchangeDatabaseMessageCategory.Error,
                            DataExchangeDataStoreStringResources.Import_PatientRiskIndicator_FailedToEvaluateMissingIds);

                        patientRiskIndicatorImportSuccessful = false;
                    }
                }



                // Combines the five stage flags. The same flags are checked again in the overall
                // result, so this value adds only the work list outcome computed next.
                bool importSuccessful = patientImportSuccessful
                                        && testImportSuccessful
                                        && freeTextCommentImportSuccessful
                                        && predefinedCommentAssociationImportSuccessful
                                        && patientRiskIndicatorImportSuccessful;

                // Instruct the system to re-evaluate the current device import work list
                IClient device = client as IClient;
                // The client is cast to IClient, and the cast yields null when the client is not
                // one; that null is passed on as is. The evaluation runs even when a stage flag is
                // already false, inside the same transaction.
                var evaluateResult = await this._evaluateDeviceImportWorkListService.EvaluateAsync(dataExchangeResultSet, device, cancellationToken);
                // A failed work list evaluation clears importSuccessful, which later fails the
                // overall result.
                if (!evaluateResult.IsOperationSuccessful)
                {
                    importSuccessful = false;
                }





                // Evaluate audiology test screening information
                foreach (var kvp in dictionary.GroupBy(x => x.Key.Item2))
                {
                    // Dictionary entries are grouped by sequence group type. A service is resolved
                    // for each type with the key made of that type and the factory default
                    // settings; when none resolves, that type gets no combined evaluation.
                    // Exceptions here are not caught locally, so they abort and roll back the
                    // import.
                    var type 
                        = this._typeResolverService
                              .ResolveOrFactoryDefault<IEvaluateCombinedTestTypeTestResultService>(
                                  (kvp.Key, Signatures.FactoryDefaultSettings));

                    if (type == null)
                    {
                        continue;
                    }

                    // One call is made per type, with one pair per patient. For example, entries
                    // (P1, 2) → {g1, g2}, (P2, 2) → {g3} and (P1, 5) → {g4} give a call for type 2
                    // with two pairs and a call for type 5 with one pair.
                    await type.SetAsync(
                        kvp.Select(
                            s => 
                                (patientId: s.Key.Item1, sgIds: s.Value?.Distinct() ?? Array.Empty<Guid>())), 
                        cancellationToken);
                }

                // Each collected test type is cast to TestType, including the types of tests that
                // already existed.
                var testTypes = allTestTypes.Select(x => (TestType) x).Distinct().ToArray();

                // The sequence types are the distinct dictionary type keys cast to
                // TestSequenceType, so only new tests that carry group data contribute.
                var types = dictionary.GroupBy(x => x.Key.Item2)
                                    .Select(x => (TestSequenceType) x.Key).Distinct()
                                    .ToArray();

                // A failed screening evaluation is logged and fails the overall result, but it
                // adds no entry to the message container.
                bool screeningEvaluationSuccessful = true;

                try
                {
                    // The screening evaluation runs only when the set held at least one test. It
                    // gets every impacted patient ID, including patients that already existed and
                    // were left unchanged.
                    if (testTypes.Any())
                    {
                        await this._patientScreeningInformationEvalService.EvaluateAsync(impactedPatientIds, testTypes, types, cancellationToken);
                    }
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // Cancellation is excluded from this catch, so it still reaches the outer
                    // cancellation handler.
                    this._logger.Error(
                        ex,
                        "Failure while evaluating patient screening information.");

                    screeningEvaluationSuccessful = false;
                }



                // Evaluate impacted patients comments
                bool commentEvaluationSuccessful = true;

                try
                {
                    // Built from the two patient sets filled during the comment and association
                    // stages.
                    List<Guid> patientsToCheckForComment = new List<Guid>();

                    // Patients with new patient-level free text comments are added first.
                    if (patientsWithFreeTextCommentChanges.Any())
                    {
                        patientsToCheckForComment.AddRange(patientsWithFreeTextCommentChanges);
                    }

                    // A patient can appear in both sets, which is why the list is deduplicated
                    // below.
                    if (patientsWithChangedCommentAssociations.Any())
                    {
                        patientsToCheckForComment.AddRange(patientsWithChangedCommentAssociations);
                    }

                    if (patientsToCheckForComment?.Any() == true)
                    {
                        // For example, free text {P1, P2} and associations {P2, P3} give [P1, P2,
                        // P3].
                        patientsToCheckForComment = patientsToCheckForComment.Distinct().ToList();

                        await this._overallPatientCommentEvaluationService.EvaluateAsync(
                            patientsToCheckForComment,
                            cancellationToken);
                    }
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // The failure is logged only, and the flag below makes the overall result
                    // fail.
                    this._logger.Error(
                        ex,
                        "Failure while evaluating overall patient comment status.");

                    commentEvaluationSuccessful = false;
                }



                // Evaluate impacted patients risk indicator status
                bool riskEvaluationSuccessful = true;

                try
                {
                    // Patients are taken from the indicators reported missing, including those
                    // that were then skipped or failed to add.
                    if (loadPatientRiskIndicators?.Any() == true)
                    {
                        // Each patient appears once, even when several of its indicators are
                        // missing.
                        List<Guid> patientsToCheckForRisk
                            = loadPatientRiskIndicators.Where(mpr => mpr != null)
                                                       .Select(mpr => mpr.PatientId)
                                                       .Distinct()
                                                       .ToList();

                        if (patientsToCheckForRisk?.Any() == true)
                        {
                            await this._overallPatientRiskEvaluationService.EvaluateAsync(
                                patientsToCheckForRisk,
                                cancellationToken);
                        }
                    }
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // The failure is logged only, and the flag below makes the overall result
                    // fail.
                    this._logger.Error(
                        ex,
                        "Failure while evaluating overall patient risk status.");

                    riskEvaluationSuccessful = false;
                }

                // Every stage flag, every evaluation flag and the work list outcome must hold for
                // the import to count as successful.
                var overallResult
                    = patientImportSuccessful
                      && testImportSuccessful
                      && freeTextCommentImportSuccessful
                      && predefinedCommentAssociationImportSuccessful
                      && patientRiskIndicatorImportSuccessful
                      && screeningEvaluationSuccessful
                      && commentEvaluationSuccessful
                      && riskEvaluationSuccessful
                      && importSuccessful;

                // The throw is caught by the general catch below, which adds its message, clears
                // storingDataSuccessful and returns false, so any single failure rolls back the
                // entire import.
                if (!overallResult)
                {
                    throw new ApplicationException(
                        "Overall data exchange result set import was not successful.");
                }

                // Return success
                return new DataExchangeResultEntities<Guid>(overallResult, messageContainer.ContainerId);
            }
            catch (OperationCanceledException)
            {
                // Clearing the flag makes the finally block roll back the work done before
                // cancellation.
                storingDataSuccessful = false;

                // Cancellation is logged at info level and then rethrown, so the caller gets no
                // result and the message container gets no entry.
                this._logger.Info("Operation to download device data has been cancelled on request.");

                throw;
            }
            catch (Exception ex)
            {
                // Catches the wrapped stage failures, the immediate lookup failures and the
                // overall-result exception alike, and turns them all into a rollback.
                storingDataSuccessful = false;

                // The whole exception is logged, while the container receives only its message
                // text.
                this._logger.Error(ex, "Error storing data exchange result set.");

                // For a wrapped stage failure this is the wrapper's text, because the stage's own
                // critical message was already added before the rethrow.
                messageContainer.Add(
                    Model.DataExchangeDatabaseMessageCategory.Error,
                    ex?.Message);

                // Return failed
                return new DataExchangeResultEntities<Guid>(
                    false,
                    messageContainer.ContainerId);
            }
            finally
            {
                // The commit happens only when neither outer catch ran, and that includes the
                // early return for a set without patients.
                if (storingDataSuccessful)
                {
                    dataStoreAccess.Commit();
                }
                else
                {
                    dataStoreAccess?.Rollback();
                }

                // The stopwatch is stopped and logged on every path, after the commit or rollback,
                // so the logged time includes it.
                stopWatch.Stop();
                this._logger.Info($"Integrating device data took {stopWatch.ElapsedMilliseconds:N0} ms");
            }
        }
    }
}
