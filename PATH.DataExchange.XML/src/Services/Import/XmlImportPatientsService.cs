/*
 * Imports patient records parsed from an XML exchange file into the patient, risk indicator,
 * comment and audiology test stores, using one data store transaction per patient.
 * ImportPatientsAndTests drives the run. It loads the known instrument ids once, then for each
 * record it creates or updates the patient and contacts, and adds risk indicators, predefined and
 * free text comments, and tests with their own comments. Flags returned by each import step decide
 * which overall evaluations are rerun for that patient before commit: risk, comment, per test type
 * and combined sequence. An invalid record, a failed patient write or any exception rolls that
 * patient back and reports it as skipped through the messaging service.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.XML;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientComment;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.Messaging.Contracts.Services;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.Contracts.Services.Import;
using QuareVel.Calendar.Contracts.Services;
using static PATH.DataExchange.XML.Model.Constants;
using Signatures = QuareVel.Signatures;
using TrackingConsentType = QuareVel.PatientManagement.Model.TrackingConsentType;
using XmlTrackingConsentType = QuareVel.DataExchange.XML.TrackingConsentType;
using YesNoUnknownType = QuareVel.DataExchange.XML.YesNoUnknownType;
using PatientType = QuareVel.DataExchange.XML.PatientType;
using ContactType = QuareVel.DataExchange.XML.ContactType;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Fields hold only injected services and the logger, so nothing carries over from one import
    /// call to the next. All per-patient state lives in locals of ImportPatientsAndTests and is
    /// handed to the private helpers as arguments.
    /// </summary>
    internal class XmlImportPatientsService : IXmlImportPatientsService
    {
        /// <summary>
        /// Created in the constructor under the LoggerName constant; every error and warning of the
        /// import goes through it.
        /// </summary>
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

        /// <summary>
        /// Resolves one IEvaluateCombinedTestTypeTestResultService per test sequence type, keyed by
        /// the sequence type together with the factory-default signature. A null result means that
        /// sequence type has no evaluator and is skipped.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// Load and save are used for patients that already exist; an existing patient is saved
        /// only when at least one tracked field or contact changed.
        /// </summary>
        private readonly ILoadDtoPatientInformationService _loadDtoPatientInformationService;
        private readonly ISaveDtoPatientInformationService _saveDtoPatientInformationService;
        /// <summary>
        /// Used only for patients that did not exist before; they are added together with a
        /// screening information created by the factory below.
        /// </summary>
        private readonly IAddPatientWithScreeningInformationService _addPatientWithScreeningInformationService;
        private readonly IProvidePatientScreeningInformationFactoryService _createPatientScreeningInformationService;

        /// <summary>
        /// Risk indicator services used by ImportRisks; a changed value is written as a delete
        /// followed by an add.
        /// </summary>
        private readonly ILoadPatientRiskIndicatorListService _loadPatientRiskIndicatorListService;
        private readonly ISavePatientRiskIndicatorService _savePatientRiskIndicatorService;
        private readonly IDeletePatientRiskIndicatorService _deletePatientRiskIndicatorService;

        /// <summary>
        /// Existing associations are loaded at most once per reference id per call, and only when
        /// the first valid association is met.
        /// </summary>
        private readonly ILoadPredefinedCommentAssociationListService _loadPredefinedCommentAssociationListService;
        private readonly IAddPredefinedCommentAssociationService _addPredefinedCommentAssociationService;

        /// <summary>
        /// Existing free text comments are loaded at most once per reference id per call, and only
        /// when the first valid comment is met.
        /// </summary>
        private readonly ILoadFreeTextCommentListService _loadFreeTextCommentListService;
        private readonly IAddFreeTextCommentService _addFreeTextCommentService;

        /// <summary>
        /// A test is added only when its id appears among the values returned by this service;
        /// otherwise only its comments are imported.
        /// </summary>
        private readonly ILoadMissingAudiologyTestIdsService _loadMissingAudiologyTestIdsService;
        private readonly IAddAudiologyTestInformationService _addAudiologyTestInformationService;

        /// <summary>
        /// Read once per import by GetInstrumentIds to build the set of instrument ids a test may
        /// refer to.
        /// </summary>
        private readonly ILoadInstrumentListService _loadInstrumentListService;

        /// <summary>
        /// Evaluators rerun after the raw data of a patient is stored, so the patient's overall
        /// screening, comment and risk summaries reflect the new entries.
        /// </summary>
        private readonly IEvaluatePatientScreeningInformationService _evaluatePatientScreeningInformationService;
        private readonly IEvaluateOverallPatientCommentService _evaluateOverallPatientCommentService;
        private readonly IEvaluateOverallPatientRiskIndicatorService _evaluateOverallPatientRiskIndicatorService;

        /// <summary>
        /// Supplies the data store whose transaction wraps the writes of each patient.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Applied to each patient record before any of its fields are mapped.
        /// </summary>
        private readonly IXmlSanitizeService _sanitizeService;

        /// <summary>
        /// Supplies the Created and Modified times of contact addresses built during import.
        /// </summary>
        private readonly IProvideDateTimeInformation _provideDateTimeInformation;
        
        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException naming
        /// that argument. The log factory is not stored; it is only used at the end to create the
        /// logger.
        /// </summary>
        public XmlImportPatientsService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            ILoadDtoPatientInformationService loadDtoPatientInformationService,
            ISaveDtoPatientInformationService saveDtoPatientInformationService,
            IAddPatientWithScreeningInformationService addPatientWithScreeningInformationService,
            IProvidePatientScreeningInformationFactoryService createPatientScreeningInformationService,
            ILoadPatientRiskIndicatorListService loadPatientRiskIndicatorListService,
            ISavePatientRiskIndicatorService savePatientRiskIndicatorService,
            IDeletePatientRiskIndicatorService deletePatientRiskIndicatorService,
            ILoadPredefinedCommentAssociationListService loadPredefinedCommentAssociationListService,
            IAddPredefinedCommentAssociationService addPredefinedCommentAssociationService,
            ILoadFreeTextCommentListService loadFreeTextCommentListService,
            IAddFreeTextCommentService addFreeTextCommentService,
            ILoadMissingAudiologyTestIdsService loadMissingAudiologyTestIdsService,
            IAddAudiologyTestInformationService addAudiologyTestInformationService,
            ILoadInstrumentListService loadInstrumentListService,
            IEvaluatePatientScreeningInformationService evaluatePatientScreeningInformationService,
            IEvaluateOverallPatientCommentService evaluateOverallPatientCommentService,
            IEvaluateOverallPatientRiskIndicatorService evaluateOverallPatientRiskIndicatorService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IXmlSanitizeService sanitizeService,
            IProvideDateTimeInformation provideDateTimeInformation
            )
        {
            // Checked up front because it is dereferenced last, after all other fields are
            // assigned.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));

            _loadDtoPatientInformationService = loadDtoPatientInformationService ?? throw new ArgumentNullException(nameof(loadDtoPatientInformationService));
            _saveDtoPatientInformationService = saveDtoPatientInformationService ?? throw new ArgumentNullException(nameof(saveDtoPatientInformationService));
            _addPatientWithScreeningInformationService = addPatientWithScreeningInformationService ?? throw new ArgumentNullException(nameof(addPatientWithScreeningInformationService));
            _createPatientScreeningInformationService = createPatientScreeningInformationService ?? throw new ArgumentNullException(nameof(createPatientScreeningInformationService));

            _loadPatientRiskIndicatorListService = loadPatientRiskIndicatorListService ?? throw new ArgumentNullException(nameof(loadPatientRiskIndicatorListService));
            _savePatientRiskIndicatorService = savePatientRiskIndicatorService ?? throw new ArgumentNullException(nameof(savePatientRiskIndicatorService));
            _deletePatientRiskIndicatorService = deletePatientRiskIndicatorService ?? throw new ArgumentNullException(nameof(deletePatientRiskIndicatorService));

            _loadPredefinedCommentAssociationListService = loadPredefinedCommentAssociationListService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentAssociationListService));
            _addPredefinedCommentAssociationService = addPredefinedCommentAssociationService ?? throw new ArgumentNullException(nameof(addPredefinedCommentAssociationService));

            _loadFreeTextCommentListService = loadFreeTextCommentListService ?? throw new ArgumentNullException(nameof(loadFreeTextCommentListService));
            _addFreeTextCommentService = addFreeTextCommentService ?? throw new ArgumentNullException(nameof(addFreeTextCommentService));

            _loadMissingAudiologyTestIdsService = loadMissingAudiologyTestIdsService ?? throw new ArgumentNullException(nameof(loadMissingAudiologyTestIdsService));
            _addAudiologyTestInformationService = addAudiologyTestInformationService ?? throw new ArgumentNullException(nameof(addAudiologyTestInformationService));

            _loadInstrumentListService = loadInstrumentListService ?? throw new ArgumentNullException(nameof(loadInstrumentListService));

            _evaluatePatientScreeningInformationService = evaluatePatientScreeningInformationService ?? throw new ArgumentNullException(nameof(evaluatePatientScreeningInformationService));
            _evaluateOverallPatientCommentService = evaluateOverallPatientCommentService ?? throw new ArgumentNullException(nameof(evaluateOverallPatientCommentService));
            _evaluateOverallPatientRiskIndicatorService = evaluateOverallPatientRiskIndicatorService ?? throw new ArgumentNullException(nameof(evaluateOverallPatientRiskIndicatorService));
            
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            
            _sanitizeService = sanitizeService ?? throw new ArgumentNullException(nameof(sanitizeService));

            _provideDateTimeInformation = provideDateTimeInformation ?? throw new ArgumentNullException(nameof(provideDateTimeInformation));

            // LoggerName comes from the statically imported Constants class.
            _logger = logFactoryService.Create(LoggerName);
        }

        /// <summary>
        /// Each record is handled independently. A failure in one patient rolls back only that
        /// patient's transaction, and the loop goes on with the next record. The isValid callbacks
        /// tell whether a reference id from the file is known; ids that fail them are dropped
        /// rather than stored. messagingService receives the text of any exception and one skipped
        /// notice for each patient that did not succeed.
        /// </summary>
        public void ImportPatientsAndTests(
            PatientType[] recordPatients,
            Func<Guid, bool> isValidRiskId,
            Func<Guid, bool> isValidPredefinedCommentId,
            Func<Guid, bool> isValidRaceTypeId,
            Func<Guid, bool> isValidNurseryTypeId,
            Func<Guid, bool> isValidBirthSiteId,
            Func<Guid, bool> isValidBirthFacilityId,
            Func<Guid, bool> isValidBirthLocationTypeId,
            Func<Guid, bool> isValidAudiologistId,
            Func<Guid, bool> isValidPhysicianId,
            IMessagingService<XmlDataExchangeMessageCategory> messagingService
            )
        {
            // Called outside the per-patient try, so a failed instrument load throws
            // DataExchangeException out of this method before any patient is touched.
            var currentInstrumentIds = GetInstrumentIds();

            // May be null; then every transaction call below is skipped through ?. and no
            // transaction groups the writes of a patient.
            var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
            
            foreach (var importPatient in recordPatients)
            {
                // Stays false on every exit except the normal end of the try body. The finally
                // block therefore rolls back and reports a skip for a bad id, a failed patient
                // write and a thrown exception alike.
                var isSuccess = false;
                var importPatientId = importPatient.Id;
                try
                {
                    // A record whose id is not a Guid is dropped before its transaction starts.
                    // continue still runs the finally block, so the record is reported as skipped.
                    var isIdAndSignatureValid = Guid.TryParse(importPatientId, out var patientId);
                    if (!isIdAndSignatureValid)
                    {
                        continue;
                    }

                    // Started per patient, so the patient row, risks, comments, tests and
                    // evaluations of this record are committed or rolled back together.
                    dataStore?.StartTransaction();

                    // Runs before CreateOrUpdatePatientDto, so every field mapped below is read
                    // after sanitizing.
                    _sanitizeService.SanitizeSpecialChars(importPatient);

                    // patientImported is the isNew flag from CreateOrUpdatePatientDto. It is true
                    // only when the patient did not exist before, not when an existing patient was
                    // changed. A false success value ends this record through continue and leads
                    // to the rollback in finally.
                    var (isCreateOrModifySuccess, patientImported) = CreateOrUpdatePatientDto(patientId, importPatient, isValidRaceTypeId, isValidNurseryTypeId, isValidBirthSiteId, isValidBirthFacilityId, isValidBirthLocationTypeId, isValidAudiologistId, isValidPhysicianId);
                    if (!isCreateOrModifySuccess)
                    {
                        continue;
                    }

                    // Each list is imported only when present and non-empty. Each flag records
                    // whether at least one item was actually stored, not whether the file
                    // contained any.
                    var patientRiskFactorsImported = false;
                    if (importPatient.PatientRiskFactors?.Any() == true)
                    {
                        patientRiskFactorsImported = ImportRisks(patientId, importPatient.PatientRiskFactors, isValidRiskId);
                    }

                    var predefinedCommentsImported = false;
                    if (importPatient.PredefinedComments?.Any() == true)
                    {
                        predefinedCommentsImported = ImportPredefinedComments(patientId, importPatient.PredefinedComments, isValidPredefinedCommentId);
                    }

                    var freeTextCommentsImported = false;
                    if (importPatient.FreeTextComments?.Any() == true)
                    {
                        freeTextCommentsImported = ImportFreeComments(patientId, importPatient.FreeTextComments);
                    }

                    // Called even when Tests is null, in which case it returns (false, false). The
                    // second value is true when any test received a new predefined or free text
                    // comment.
                    var (testsFromPatientImported, testResultsChanged) = ImportTestTypes(patientId, importPatient.Tests, isValidPredefinedCommentId, currentInstrumentIds);

                    // The non-short-circuit | on bools evaluates every operand and gives the same
                    // result as ||. Risk summaries are recomputed for a new patient or after at
                    // least one risk indicator was stored.
                    if (patientImported | patientRiskFactorsImported)
                    {
                        // A false result is only logged; what was imported is still committed.
                        var riskUpdateSuccess = UpdatePatientRiskInformation(patientId);

                        if (!riskUpdateSuccess)
                        {
                            _logger.Error($"Could not update risk information for patient {patientId}.");
                        }
                    }

                    // The comment summary is recomputed when patient comments, test comments or a
                    // new patient were stored.
                    if (patientImported | predefinedCommentsImported | freeTextCommentsImported | testResultsChanged)
                    {
                        var commentUpdateSuccess = UpdatePatientCommentInformation(patientId);

                        if (!commentUpdateSuccess)
                        {
                            _logger.Error($"Could not update screening information for patient {patientId}.");
                        }
                    }

                    // Screening information is recomputed whenever anything at all was stored for
                    // this patient, including tests without comments.
                    if (patientImported | patientRiskFactorsImported | predefinedCommentsImported | freeTextCommentsImported | testsFromPatientImported | testResultsChanged)
                    {
                        // These four single test types are always evaluated; sequence types found
                        // in the imported tests are passed alongside them.
                        var testTypesToEvaluate = new[]
                        {
                            TestType.AbrScreening, TestType.AssrScreening, TestType.TeoaeScreening, TestType.DpoaeScreening
                        };

                        // Null test lists are replaced with empty arrays on the record object
                        // itself, so the Union chain below never meets null even when the file had
                        // no tests.
                        importPatient.Tests ??= new TestsType();
                        importPatient.Tests.AbrTests ??= Array.Empty<AbrTestType>();
                        importPatient.Tests.AssrTests ??= Array.Empty<AssrTestType>();
                        importPatient.Tests.DpTests ??= Array.Empty<DpTestType>();
                        importPatient.Tests.TeTests ??= Array.Empty<TeTestType>();

                        // Giving BaseTestType as the element type lets the four differently typed
                        // arrays form one list. Union also drops elements that are equal under
                        // their default equality.
                        var combinedTestList = importPatient.Tests.AbrTests
                            .Union<BaseTestType>(importPatient.Tests.AssrTests)
                            .Union(importPatient.Tests.DpTests)
                            .Union(importPatient.Tests.TeTests).ToList();

                        // Each SequenceGroupType text is parsed as an int and cast to
                        // TestSequenceType; missing or non-numeric text becomes null and is
                        // filtered out. Example: values "2", "2", "x" and null leave a single
                        // entry, the value 2 cast to TestSequenceType.
                        var sequenceTypes = combinedTestList
                            .Select(test => (TestSequenceType?)ConvertToInt(test.SequenceGroupType))
                            .Where(seqType => seqType.HasValue)
                            .Cast<TestSequenceType>()
                            .Distinct()
                            .ToList();

                        // With no sequence types the loop is skipped, and only the per test type
                        // evaluation below runs.
                        if (sequenceTypes.Any())
                        {
                            foreach (var sequenceType in sequenceTypes)
                            {
                                try
                                {
                                    // Any failure here or in Set is logged, and the next sequence
                                    // type is tried. OperationCanceledException is let through to
                                    // the outer catch, which rolls the patient back.
                                    var service = _typeResolverService.ResolveOrFactoryDefault<IEvaluateCombinedTestTypeTestResultService>((sequenceType, Signatures.FactoryDefaultSettings));
                                    if (service != null)
                                    {
                                        // Group ids are gathered from all imported tests of this
                                        // patient, not only those of the current sequence type.
                                        // Empty and unparsable ids are left out by ConvertToGuid.
                                        var sequenceGroupIds = combinedTestList
                                            .Select(test => ConvertToGuid(test.SequenceGroupId))
                                            .Where(groupId => groupId.HasValue)
                                            .Cast<Guid>()
                                            .Distinct();

                                        // A single entry pairs this patient with its distinct
                                        // group ids.
                                        service.Set(new (Guid, IEnumerable<Guid>)[] {(patientId, sequenceGroupIds)});
                                    }
                                }
                                catch (Exception exception) when (exception is not OperationCanceledException)
                                {
                                    _logger.Error(exception, $"Failure while evaluating patient screening information combined test types (PatientID '{patientId}'\tSequenceTestType '{sequenceType}')");
                                }
                            }
                        }

                        try
                        {
                            // The sequence types are passed again here next to the four single
                            // types. As above, failures other than cancellation are only logged.
                            _evaluatePatientScreeningInformationService.Evaluate(
                                new[] {patientId}, testTypesToEvaluate, sequenceTypes);
                        }
                        catch (Exception exception) when (exception is not OperationCanceledException)
                        {
                            _logger.Error(exception, $"Failure while evaluating patient screening information per test type (PatientID '{patientId}')");
                        }
                    }

                    // Reached only after a successful create or update, because a false value left
                    // the body through continue.
                    if (isCreateOrModifySuccess)
                    {
                        // Commits patient, risks, comments, tests and evaluation results of this
                        // record in one step.
                        dataStore?.Commit();
                    }

                    // Set only after Commit, so an exception thrown by Commit still leaves
                    // isSuccess false and the finally block rolls back.
                    isSuccess = isCreateOrModifySuccess;
                }
                catch (Exception exception)
                {
                    // Catches every exception, including cancellation. The message is passed to
                    // the messaging service as an error, and the finally block then adds the
                    // skipped notice.
                    _logger.Error(exception, "Failure while importing patient " + importPatientId + ".");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, exception.Message);
                }
                finally
                {
                    if (!isSuccess)
                    {
                        // Undoes every write made for this record since StartTransaction.
                        dataStore?.Rollback();
                        _logger.Warning("Skipped import of patient " + importPatientId);
                        // Falls back to "{0}" when the resource string is null, so the notice then
                        // is just the raw patient id.
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportPatientSkipped, string.Format(XmlResources.Xml_SkippedPatient ?? "{0}", importPatientId));
                    }
                }
            }
        }

        /// <summary>
        /// Loads the stored patient by id and either builds a new Patient from the record or keeps
        /// the stored one. Initializer fields and reference ids are written only for a new patient.
        /// For an existing patient only NICU status, consent state, tracking and screening consent,
        /// audiology referral, gestational age and contacts can change. Returns (success, isNew);
        /// an existing patient with no changes gives (true, false) without any save.
        /// </summary>
        private (bool isSuccess, bool isNew) CreateOrUpdatePatientDto(Guid patientId, PatientType importPatient, Func<Guid, bool> isValidRaceTypeId, Func<Guid, bool> isValidNurseryTypeId, Func<Guid, bool> isValidBirthSiteId, Func<Guid, bool> isValidBirthFacilityId, Func<Guid, bool> isValidBirthLocationTypeId, Func<Guid, bool> isValidAudiologistId, Func<Guid, bool> isValidPhysicianId)
        {
            // A failed load returns (false, false), which the caller treats as a skipped patient.
            var loadResult = _loadDtoPatientInformationService.LoadByIds(new[] { patientId });
            if (!loadResult.IsOperationSuccessful)
            {
                _logger.Error($"Problem '{loadResult.MessageId}' occured while loading patient {patientId}. Skipping.");
                return (false, false);
            }

            // Both cases, no entity at all and an entity without a Patient, lead to creating a new
            // patient.
            var dtoPatient = loadResult.Entities.FirstOrDefault();
            var isNew = false;
            var anyPatientChanged = false;

            // A missing DTO is replaced by an empty one that is filled below and added as a new
            // patient.
            var hasPatient = dtoPatient ?? new DtoPatientInformation();
            Patient patient;
            if (hasPatient.Patient == null)
            {
                isNew = true;
                patient = new Patient
                {
                    Id = patientId,
                    PatientRecordNumber = importPatient.PatientRecordNumber,
                    HospitalId = importPatient.HospitalId,
                    DischargeTimeStamp = importPatient.Discharged,
                    DeceasedTimeStamp = importPatient.Deceased,
                    Medication = importPatient.Medication,
                    Audiologist = importPatient.Audiologist,
                    Physician = importPatient.Physician,
                    BirthOrder = importPatient.BirthOrder,
                    ReferralTo = importPatient.ReferralTo,
                    ReferralFrom = importPatient.ReferralFrom,
                    ReferralPhone = importPatient.ReferralPhone,
                    ReferralTimeStamp = importPatient.ReferralDate,
                    PublicHealthServiceRejected = importPatient.PublicHealthServiceRejectedSpecified ? importPatient.PublicHealthServiceRejected : null,
                    ImportantRemark = importPatient.ImportantRemark,
                    Created = importPatient.Created,
                    Modified = importPatient.Modified
                };

                // Each reference id is set only when it parses and the matching callback accepts
                // it. Otherwise the property stays unset and the patient is still created.
                if (Guid.TryParse(importPatient.RaceReferenceId, out var raceTypeId) && isValidRaceTypeId(raceTypeId))
                {
                    patient.RaceTypeId = raceTypeId;
                }

                if (Guid.TryParse(importPatient.NurseryReferenceId, out var nurseryTypeId) && isValidNurseryTypeId(nurseryTypeId))
                {
                    patient.NurseryTypeId = nurseryTypeId;
                }

                if (Guid.TryParse(importPatient.BirthSiteId, out var birthSiteId) && isValidBirthSiteId(birthSiteId))
                {
                    patient.BirthSiteId = birthSiteId;
                }

                if (Guid.TryParse(importPatient.BirthFacilityId, out var facilityId) && isValidBirthFacilityId(facilityId))
                {
                    patient.BirthFacilityId = facilityId;
                }
                
                if (Guid.TryParse(importPatient.BirthLocationTypeId, out var birthLocationTypeId) && isValidBirthLocationTypeId(birthLocationTypeId))
                {
                    patient.BirthLocationTypeId = birthLocationTypeId;
                }
                
                if (Guid.TryParse(importPatient.AudiologistId, out var audiologistId) && isValidAudiologistId(audiologistId))
                {
                    patient.AudiologistId = audiologistId;
                }
                
                if (Guid.TryParse(importPatient.PhysicianId, out var physicianId) && isValidPhysicianId(physicianId))
                {
                    patient.PhysicianId = physicianId;
                }

                hasPatient.Patient = patient;
            }
            else
            {
                patient = hasPatient.Patient;
            }
            // Each converter returns null when the value is not specified or not mapped, and null
            // leaves the stored value alone. A value equal to the stored one does not count as a
            // change, so it causes no save.
            var nicuStatus = ConvertNicuStatus(importPatient.NicuStatusSpecified, importPatient.NicuStatus);
            if (nicuStatus.HasValue && patient.NicuStatus != nicuStatus)
            {
                patient.NicuStatus = nicuStatus;
                anyPatientChanged = true;
            }

            var consentState = ConvertConsentState(importPatient.ConsentStateSpecified, importPatient.ConsentState);
            if (consentState.HasValue && patient.ConsentState != consentState)
            {
                patient.ConsentState = consentState;
                anyPatientChanged = true;
            }

            var trackingConsent = ConvertTrackingConsent(importPatient.TrackingConsentSpecified, importPatient.TrackingConsent);
            if (trackingConsent.HasValue && patient.TrackingConsent != trackingConsent)
            {
                patient.TrackingConsent = trackingConsent;
                anyPatientChanged = true;
            }
            
            var screeningConsent = ConvertScreeningConsent(importPatient.ScreeningConsentSpecified, importPatient.ScreeningConsent);
            if (screeningConsent.HasValue && patient.ScreeningConsent != screeningConsent)
            {
                patient.ScreeningConsent = screeningConsent;
                anyPatientChanged = true;
            }

            // A specified Unknown referral maps to null and is still written, so it clears a
            // stored yes or no.
            if (importPatient.AudiologyReferralSpecified)
            {
                var audiologyReferral = ConvertAudiologyReferral(importPatient.AudiologyReferral);
                if (patient.AudiologyReferral != audiologyReferral)
                {
                    patient.AudiologyReferral = audiologyReferral;
                    anyPatientChanged = true;
                }
            }
            
            // Non-numeric or missing text leaves the stored age as is. Example: "38" with a stored
            // 37 sets 38 and marks a change, while "38 weeks" fails to parse and changes nothing.
            if (int.TryParse(importPatient.GestationalAge, out var gestationalAge) && patient.GestationalAge != gestationalAge)
            {
                patient.GestationalAge = gestationalAge;
                anyPatientChanged = true;
            }
            
            // Contacts are merged into the same DTO, so a created contact or address counts as a
            // patient change and is saved with it.
            var contactImported = ImportContacts(hasPatient, importPatient.Contacts, isValidRaceTypeId);
            anyPatientChanged = anyPatientChanged || contactImported;

            if (isNew)
            {
                // The Patient Screening Information contains Risk and Comment Indicators - eventual imported indicators are updated after updating all tests
                var patientScreeningInformation = _createPatientScreeningInformationService.Create(hasPatient.Patient.Id);
                // A null result is treated as failure, which makes the caller roll back and skip
                // this patient.
                var createResult = _addPatientWithScreeningInformationService.Add(hasPatient, patientScreeningInformation);

                return (createResult?.IsOperationSuccessful ?? false, isNew);
            }
            
            // Existing patients are written only when at least one field or contact above changed.
            if (anyPatientChanged)
            {
                var saveDtoResult = _saveDtoPatientInformationService.Save(hasPatient);

                return (saveDtoResult.IsOperationSuccessful, isNew);
            }
            
            return (true, isNew);
        }

        /// <summary>
        /// Yes and No become true and false; Unknown and any other value become null.
        /// </summary>
        private static bool? ConvertAudiologyReferral(YesNoUnknownType importReferral)
        {
            return importReferral switch
            {
                YesNoUnknownType.Yes => true,
                YesNoUnknownType.No => false,
                _ => null
            };
        }

        /// <summary>
        /// Runs ImportTests once for each non-empty test list, in the order DPOAE, TEOAE, ABR and
        /// ASSR. Returns two ORs over the four lists: whether any test was stored, and whether any
        /// test comment was stored.
        /// </summary>
        private (bool patientTestsImported, bool testResultsChanged) ImportTestTypes(Guid patientId, TestsType importPatientTests, Func<Guid, bool> isValidPredefinedCommentId, HashSet<Guid> currentInstrumentIds)
        {
            if (importPatientTests == null)
            {
                return (false,  false);
            }

            var dpTiTestsImported = (false, false);
            var teTestsImported = (false, false);
            var abrTiTestsImported = (false, false);
            var assrTestsImported = (false, false);

            if (importPatientTests.DpTests?.Any() == true)
            {
                var testType = TestType.DpoaeScreening;
                IEnumerable<BaseTestType> oldDpTestCase = importPatientTests.DpTests;
                dpTiTestsImported = ImportTests(in patientId, in testType, in oldDpTestCase, in isValidPredefinedCommentId, currentInstrumentIds);
            }

            if (importPatientTests.TeTests?.Any() == true)
            {
                var testType = TestType.TeoaeScreening;
                IEnumerable<BaseTestType> oldTeTestCase = importPatientTests.TeTests;
                teTestsImported = ImportTests(in patientId, in testType, in oldTeTestCase, in isValidPredefinedCommentId, currentInstrumentIds);
            }

            if (importPatientTests.AbrTests?.Any() == true)
            {
                var testType = TestType.AbrScreening;
                IEnumerable<BaseTestType> abrOldTestCase = importPatientTests.AbrTests;
                abrTiTestsImported = ImportTests(in patientId, in testType, in abrOldTestCase, in isValidPredefinedCommentId, currentInstrumentIds);
            }

            if (importPatientTests.AssrTests?.Any() == true)
            {
                var testType = TestType.AssrScreening;
                IEnumerable<BaseTestType> assrOldTestCase = importPatientTests.AssrTests;
                assrTestsImported = ImportTests(in patientId, in testType, in assrOldTestCase, in isValidPredefinedCommentId, currentInstrumentIds);
            }

            return (dpTiTestsImported.Item1 || teTestsImported.Item1 || abrTiTestsImported.Item1 || assrTestsImported.Item1,
                dpTiTestsImported.Item2 || teTestsImported.Item2 || abrTiTestsImported.Item2 || assrTestsImported.Item2);
        }

        /// <summary>
        /// For each test with a usable id, stores the test only if its id is among the values
        /// returned by the missing-ids check. Its comments are then imported whether or not the
        /// test itself was stored. isSuccess becomes true once any test is added, and
        /// commentImported once any comment is added.
        /// </summary>
        private (bool isSuccess, bool commentImported) ImportTests(in Guid patientId, in TestType testType, in IEnumerable<BaseTestType> importTests, in Func<Guid, bool> isValidPredefinedCommentId, HashSet<Guid> currentInstrumentIds)
        {
            var isSuccess = false;
            var commentImported = false;
            foreach (var importTest in importTests)
            {
                // Empty or unparsable ids skip the test together with its comments.
                if (!Guid.TryParse(importTest.Id, out var testId) || testId == Guid.Empty)
                {
                    _logger.Error("Skipping test with invalid test id " + importTest.Id + ".");
                    continue;
                }
                
                // Checked one id at a time. A null or failed result skips the test and its
                // comments.
                var testTypeChecker = _loadMissingAudiologyTestIdsService.GetMissingAudiologyTestIds(new[] { testId });
                if (testTypeChecker is null || !testTypeChecker.IsOperationSuccessful)
                {
                    _logger.Error($"Could not check if test '{testId}' already exists. Skipping.");
                    continue;
                }

                // A null Values is treated as not containing the id. The test is then not added,
                // but its comments are still imported below.
                if (testTypeChecker.Values?.Contains(testId) ?? false)
                {
                    // The instrument id is kept only when it names an instrument loaded at the
                    // start of the import; otherwise the test is stored with a null instrument.
                    var correctedXmlInstrumentId = HandleInstrument(importTest.Instrument, currentInstrumentIds);
                
                    // Optional ids go through ConvertToGuid and numbers through ConvertToInt, so
                    // bad or empty text becomes null instead of failing the test. Only
                    // TestTypeSignature falls back to Guid.Empty.
                    var patientTest = new AudiologyTestInformation
                    {
                        TestDetailId = testId,
                        ETestType = testType,
                        TestTypeSignature = ConvertToGuid(importTest.TestTypeSignature) ?? Guid.Empty,
                        TestDate = importTest.TestDate,
                        PatientId = patientId,
                        BinauralTestDetailId = ConvertToGuid(importTest.BinauralTestReferenceId),
                        SequenceGroupId = ConvertToGuid(importTest.SequenceGroupId),
                        SequenceGroupType = ConvertToInt(importTest.SequenceGroupType),
                        SiteId = ConvertToGuid(importTest.SiteReferenceId),
                        FacilityId = ConvertToGuid(importTest.FacilityReferenceId),
                        FacilityLocationId = ConvertToGuid(importTest.LocationReferenceId),
                        UserAccountId = ConvertToGuid(importTest.UserReferenceId),
                        InstrumentId = correctedXmlInstrumentId,
                        Duration = ConvertToInt(importTest.Duration),
                        TestRawData = importTest.TestDetail,
                        TestRawDataType = ConvertToInt(importTest.TestDetailType),
                        TestRawDataSerializerId = ConvertToGuid(importTest.TestDetailTypeId),
                        TestRawDataSerializerConfigurationId = ConvertToGuid(importTest.TestDetailTypeIdConfiguration),
                        Created = importTest.Created,
                        Modified = importTest.Modified
                    };

                    // Result values that are not listed fall back to Empty.
                    var testResult = importTest.TestResult switch
                    {
                        TestResultType.Empty => AudiologyTestResult.Empty,
                        TestResultType.Pass => AudiologyTestResult.Pass,
                        TestResultType.Refer => AudiologyTestResult.Refer,
                        TestResultType.Incomplete => AudiologyTestResult.Incomplete,
                        TestResultType.Diagnostic => AudiologyTestResult.Diagnostic,
                        TestResultType.DiagnosticValidResponse => AudiologyTestResult.DiagnosticValidResponse,
                        TestResultType.DiagnosticInvalidResponse => AudiologyTestResult.DiagnosticInvalidResponse,
                        TestResultType.DiagnosticIncompleteResponse => AudiologyTestResult.DiagnosticIncompleteResponse,
                        _ => AudiologyTestResult.Empty,
                    };

                    // The single result is written to the ear or ears named by TestObject, and
                    // None stores no ear result. An unsupported value skips the test, and continue
                    // also skips its comments.
                    switch (importTest.TestObject)
                    {
                        case TestObjectType.None:
                            patientTest.ETestObject = TestObject.None;
                            break;
                        case TestObjectType.LeftEar:
                            patientTest.ETestObject = TestObject.LeftEar;
                            patientTest.ELeftEarTestResult = testResult;
                            break;
                        case TestObjectType.RightEar:
                            patientTest.ETestObject = TestObject.RightEar;
                            patientTest.ERightEarTestResult = testResult;
                            break;
                        case TestObjectType.BothEars:
                            patientTest.ETestObject = TestObject.BothEars;
                            patientTest.ELeftEarTestResult = testResult;
                            patientTest.ERightEarTestResult = testResult;
                            break;
                        default:
                            _logger.Error($"Unsupported test object type {importTest.TestObject}. Skipping test {testId}.");
                            continue;
                    }

                    // A failed add skips this test's comments as well, since continue leaves the
                    // iteration.
                    var addTestResult = _addAudiologyTestInformationService.Add(patientTest);
                    if (addTestResult is null || !addTestResult.IsOperationSuccessful)
                    {
                        _logger.Error($"Could not store new test '{testId}'. Skipping.");
                        continue;
                    }

                    isSuccess = true;
                }

                // Test comments use the test id as their reference id, so they are stored against
                // the test, not the patient.
                var predefinedCommentImported = false;
                if (importTest.PredefinedComments?.Any() == true)
                {
                    predefinedCommentImported = ImportPredefinedComments(testId, importTest.PredefinedComments, isValidPredefinedCommentId);
                }

                var freeTextCommentImported = false;
                if (importTest.FreeTextComments?.Any() == true)
                {
                    freeTextCommentImported = ImportFreeComments(testId, importTest.FreeTextComments);
                }

                // Accumulated across all tests, so a single stored comment on any test makes the
                // result true.
                commentImported |= predefinedCommentImported;
                commentImported |= freeTextCommentImported;
            }

            return (isSuccess, commentImported);
        }

        /// <summary>
        /// Returns the file's instrument id when it parses to a non-empty Guid that is in
        /// currentInstrumentIds, otherwise null. Example: a well-formed id that is not in the
        /// loaded set yields null.
        /// </summary>
        private Guid? HandleInstrument(TestInstrumentType importInstrument, HashSet<Guid> currentInstrumentIds)
        {
            if (importInstrument == null)
            {
                return null;
            }
            
            var xmlInstrumentId = ConvertToGuid(importInstrument.Id);
            if (xmlInstrumentId == null)
            {
                return xmlInstrumentId;
            }

            if (currentInstrumentIds.Contains(xmlInstrumentId.Value))
            {
                return xmlInstrumentId;
            }
            
            return null;
        }

        /// <summary>
        /// Null or non-numeric text gives null instead of throwing.
        /// </summary>
        private static int? ConvertToInt(string s)
        {
            if (int.TryParse(s, out var i))
            {
                return i;
            }
            return null;
        }
        
        /// <summary>
        /// Guid.Empty is treated like unparsable text; both give null.
        /// </summary>
        private static Guid? ConvertToGuid(string s)
        {
            if (Guid.TryParse(s, out var i) && i != Guid.Empty)
            {
                return i;
            }
            return null;
        }

        /// <summary>
        /// Adds free text comments for one reference id, which is a patient or a test, and skips
        /// ids already stored. Existing ids are loaded lazily on the first comment that passes
        /// validation, so no load happens when every comment is invalid. Returns true when at least
        /// one comment was added.
        /// </summary>
        private bool ImportFreeComments(Guid referenceId, FreetextCommentType[] importComments)
        {
            var updatedList = false;
            HashSet<Guid> existingComments = null;

            foreach (var importComment in importComments)
            {
                // Comment ids come from the file and are stored as given, so an empty or
                // unparsable id cannot be accepted.
                if (!Guid.TryParse(importComment.Id, out var commentId) || commentId == Guid.Empty)
                {
                    _logger.Error($"Bad comment id {importComment.Id} for {referenceId}. Skipping");
                    continue;
                }

                var text = importComment.Text;
                if (string.IsNullOrWhiteSpace(text))
                {
                    _logger.Error($"Empty comment text {text} for {referenceId}. Skipping");
                    continue;
                }

                if (existingComments == null)
                {
                    // Loaded once per call and reused for every later comment of this reference.
                    var loadedComments = _loadFreeTextCommentListService.LoadByReferenceIds(new[] { referenceId });
                    if (loadedComments.IsOperationSuccessful)
                    {
                        existingComments = new HashSet<Guid>(loadedComments.Entities.Select(fc => fc.Id));
                    }
                    else
                    {
                        // On a failed load an empty set is used, so every valid comment is added.
                        _logger.Error($"Could not load free comments for {referenceId}. Adding regardless.");
                        existingComments = new HashSet<Guid>();
                    }
                }

                // Also catches ids repeated within the same import, because each added id joins
                // the set.
                if (existingComments.Contains(commentId))
                {
                    continue;
                }

                // CreationDate is null when the file does not mark it as specified.
                var commentDate = importComment.CreationDateSpecified ? importComment.CreationDate : (DateTime?)null;
                var dtoComment = new FreeTextComment
                {
                    Id = commentId,
                    Text = text,
                    ReferenceId = referenceId,
                    CreationDate = commentDate,
                    Created = importComment.Created,
                    Modified = importComment.Modified
                };

                // The user is set only for a parseable, non-empty id; otherwise the comment is
                // stored without a user.
                if (Guid.TryParse(importComment.UserAccountId, out var userId) && userId != Guid.Empty)
                {
                    dtoComment.UserAccountId = userId;
                }

                var result = _addFreeTextCommentService.Add(dtoComment);
                if (result.IsOperationSuccessful)
                {
                    // Recorded only after a successful add, so a failed id can still be retried by
                    // a later entry with the same id.
                    existingComments.Add(commentId);
                    updatedList = true;
                }
                else
                {
                    _logger.Error($"Could not save new free text comment '{text}' for ref {referenceId}.");
                }
            }

            return updatedList;
        }

        /// <summary>
        /// Adds predefined comment associations for a reference id, which is a patient or a test.
        /// Existing associations are loaded lazily once per call. A duplicate is an association
        /// with the same predefined comment id and a creation date within five seconds. Each new
        /// association gets a fresh AssociationId, so no association id is read from the file.
        /// </summary>
        private bool ImportPredefinedComments(Guid referenceId, PredefinedCommentAssociationType[] importPredefinedCommentsAssociations, Func<Guid, bool> isValidPredefinedCommentId)
        {
            var updatedList = false;

            List<PredefinedCommentAssociation> existingAssociations = null;

            foreach (var importPredefinedCommentAssociation in importPredefinedCommentsAssociations)
            {
                // Null when the file does not mark the creation date as specified. This also
                // disables the duplicate check below.
                var importDate = importPredefinedCommentAssociation.CreationDateSpecified ? importPredefinedCommentAssociation.CreationDate : (DateTime?)null;
                if (!Guid.TryParse(importPredefinedCommentAssociation.PredefinedCommentId, out var predefinedCommentId))
                {
                    _logger.Error("Bad predefined comment ID " + importPredefinedCommentAssociation.PredefinedCommentId + ". Skipping");
                    continue;
                }

                // Parsed ids the callback rejects are logged and skipped, so no association to an
                // unknown comment is stored.
                if (!isValidPredefinedCommentId(predefinedCommentId))
                {
                    _logger.Error("Unknown predefined comment ID " + importPredefinedCommentAssociation.PredefinedCommentId + ". Skipping");
                    continue;
                }

                if (existingAssociations == null)
                {
                    var loadedComments = _loadPredefinedCommentAssociationListService.LoadByReferenceIds(new[] { referenceId });
                    if (loadedComments.IsOperationSuccessful)
                    {
                        existingAssociations = loadedComments.Entities.ToList();
                    }
                    else
                    {
                        // On a failed load an empty list is used, so every valid association is
                        // added.
                        _logger.Error($"Could not load predef comments for {referenceId}. Adding regardless.");
                        existingAssociations = new List<PredefinedCommentAssociation>();
                    }
                }

                // Check if comment is present.
                // Cannot use HashSet comparison since creation date uses only seconds, therefore comparisons between same dates are sometimes off by picoseconds.
                if (importDate != null)
                {
                    // The bounds are strict. An existing association created 3 seconds after the
                    // import date matches and is skipped; one exactly 5 seconds away does not
                    // match, so a new one is added.
                    var upperBound = importDate.Value.AddSeconds(5.0);
                    var lowerBound = importDate.Value.AddSeconds(-5.0);

                    // Checks if import date is within 5 seconds of existing date and (lazily) if the predefined comment id matches
                    if (existingAssociations.Any(pca =>
                        pca != null && pca.CreationDate > lowerBound && pca.CreationDate < upperBound && pca.PredefinedCommentId == predefinedCommentId))
                    {
                        continue;
                    }
                }

                // Also reached for every association without a creation date, since those are
                // never compared with existing ones. Their CreationDate falls back to the record's
                // Created value.
                var predefinedCommentAssociation = new PredefinedCommentAssociation
                {
                    AssociationId = Guid.NewGuid(),
                    ReferenceId = referenceId,
                    CreationDate = importDate ?? importPredefinedCommentAssociation.Created,
                    Created = importPredefinedCommentAssociation.Created,
                    Modified = importPredefinedCommentAssociation.Modified,
                    PredefinedCommentId = predefinedCommentId
                };

                // The user is set only for a parseable, non-empty id.
                if (Guid.TryParse(importPredefinedCommentAssociation.UserId, out var userId) && userId != Guid.Empty)
                {
                    predefinedCommentAssociation.UserAccountId = userId;
                }

                var result = _addPredefinedCommentAssociationService.Add(predefinedCommentAssociation);
                if (result.IsOperationSuccessful)
                {
                    updatedList = true;
                    // Added to the list, so a later entry in the same import with the same comment
                    // id and a close date is caught as a duplicate.
                    existingAssociations.Add(predefinedCommentAssociation);
                }
                else
                {
                    _logger.Error($"Could not save new predef association to {predefinedCommentId} for ref {referenceId}.");
                }
            }

            return updatedList;
        }

        /// <summary>
        /// Merges imported risk factors into the patient's stored risk indicators. Valid entries
        /// are keyed by risk id, so with a repeated id the last entry in the file wins. For each
        /// id: an equal stored value means nothing is done; a different stored value is deleted and
        /// then re-added with the new value unless that value is Unknown; no stored value means an
        /// add unless the value is Unknown. Returns true when any delete or add succeeded.
        /// </summary>
        private bool ImportRisks(Guid patientId, PatientRiskFactorType[] importRiskFactors, Func<Guid, bool> isValidRiskId)
        {
            var riskFactorMap = new Dictionary<Guid, PatientRiskFactorType>();

            foreach (var factor in importRiskFactors)
            {
                var importRiskId = factor.RiskFactorId;
                if (!Guid.TryParse(importRiskId, out var riskId))
                {
                    _logger.Error($"Skipping bad risk id '{importRiskId}' for patient '{patientId}'.");
                    continue;
                }

                if (!isValidRiskId(riskId))
                {
                    _logger.Error($"Skipping unknown risk id '{importRiskId}' for patient '{patientId}'.");
                    continue;
                }

                riskFactorMap[riskId] = factor;
            }

            // With no valid entry left, no load is made and false is returned.
            if (!riskFactorMap.Any())
            {
                return false;
            }

            var riskLoadResult = _loadPatientRiskIndicatorListService.LoadByPatientIds(new[] { patientId });
            if (!riskLoadResult.IsOperationSuccessful)
            {
                _logger.Error($"Could not load risks for patient {patientId}. Skipping");
                return false;
            }

            // ToDictionary throws on a repeated RiskIndicatorId among the loaded indicators. That
            // exception reaches the caller's catch and rolls the patient back.
            var currenRisksLookup = riskLoadResult.Entities.ToDictionary(risk => risk.RiskIndicatorId);
            
            var updated = false;
            
            foreach (var (riskId, importRisk) in riskFactorMap)
            {
                if (importRisk is null)
                {
                    continue;
                }

                // A value that does not convert leaves this risk untouched.
                var importRiskValue = ConvertRiskValue(importRisk.Value);
                if (!importRiskValue.HasValue)
                {
                    continue;
                }

                if (currenRisksLookup.TryGetValue(riskId, out var existingRisk) && existingRisk != null)
                {
                    var riskValue = existingRisk.EPatientRiskIndicatorValue;
                    if (riskValue != importRiskValue)
                    {
                        // A change is written as delete then add. If the delete fails, the stored
                        // value stays and nothing is added for this id.
                        var removeResult = _deletePatientRiskIndicatorService.DeletePatientRiskIndicator(riskId, patientId);
                        if (!removeResult.Item1)
                        {
                            _logger.Warning($"Could not remove risk ({riskId}, {riskValue}) for patient {patientId} before updating to {importRiskValue}.");
                            continue;
                        }

                        updated = true;

                        // An Unknown value means, for an existing indicator,
                        // deletion only, with no replacement.
                        if (importRiskValue != RiskIndicatorValueType.Unknown)
                        {
                            // The loaded object is reused with its other fields, while its Created
                            // and Modified times are taken from the file.
                            existingRisk.EPatientRiskIndicatorValue = importRiskValue;
                            existingRisk.Modified = importRisk.Modified;
                            existingRisk.Created = importRisk.Created;
                            var saveResult = _savePatientRiskIndicatorService.AddPatientRiskIndicator(existingRisk);
                            if (!saveResult.Item1)
                            {
                                _logger.Warning($"Could not update risk ({riskId}, {importRiskValue}) for patient {patientId}.");
                            }
                            
                        }
                    }
                }
                else if (importRiskValue != RiskIndicatorValueType.Unknown)
                {
                    existingRisk = new PatientRiskIndicator
                    {
                        Created = importRisk.Created,
                        Modified = importRisk.Modified,
                        RiskIndicatorId = riskId,
                        PatientId = patientId,
                        EPatientRiskIndicatorValue = importRiskValue
                    };

                    var saveResult = _savePatientRiskIndicatorService.AddPatientRiskIndicator(existingRisk);
                    if (!saveResult.Item1)
                    {
                        _logger.Warning($"Could not save risk ({riskId}, {importRiskValue}) for patient {patientId}.");
                    }

                    // Stays unchanged when the add for a new risk fails.
                    updated |= saveResult.Item1;
                }
            }

            return updated;
        }

        /// <summary>
        /// Yes, No and Unknown map to Yes, No and Unknown. Null or any other value gives
        /// null, which the caller ignores.
        /// </summary>
        private static RiskIndicatorValueType? ConvertRiskValue(RiskFactorValueType? importRiskValue)
        {
            if (importRiskValue != null)
            {
                switch (importRiskValue)
                {
                    case RiskFactorValueType.Yes:
                        return RiskIndicatorValueType.Yes;
                    case RiskFactorValueType.No:
                        return RiskIndicatorValueType.No;
                    case RiskFactorValueType.Unknown:
                        return RiskIndicatorValueType.Unknown;
                }
            }

            return null;
        }

        /// <summary>
        /// Merges each recognised contact into the DTO. Returns true when any contact or address
        /// was created or a gender changed. Contact types other than Patient, Caregiver and Mother
        /// are ignored.
        /// </summary>
        private bool ImportContacts(DtoPatientInformation dtoPatient, ContactType[] importContacts, Func<Guid, bool> isValidRaceTypeId)
        {
            var anyContact = false;

            if (importContacts == null)
            {
                return anyContact;
            }

            foreach (var importContact in importContacts)
            {
                var relationType = ConvertContactTypeType(importContact.ContactType1);
                if (!relationType.HasValue)
                {
                    continue;
                }

                var result = ImportContact(relationType.Value, dtoPatient, importContact, isValidRaceTypeId);
                anyContact |= result;
            }

            return anyContact;
        }

        /// <summary>
        /// Caregiver maps to the preferred contact relation and Mother to the birth mother
        /// relation; any other value gives null.
        /// </summary>
        private static ContactRelationType? ConvertContactTypeType(ContactTypeType contactTypeType)
        {
            return contactTypeType switch
            {
                ContactTypeType.Patient => ContactRelationType.Patient,
                ContactTypeType.Caregiver => ContactRelationType.PreferredContact,
                ContactTypeType.Mother => ContactRelationType.BirthMother,
                _ => null
            };
        }

        /// <summary>
        /// Creates the contact of the given relation only when the DTO has none; an existing
        /// contact keeps every field except gender. A missing address is created for mother and
        /// caregiver contacts, never for the patient contact.
        /// </summary>
        private bool ImportContact(ContactRelationType relationType, DtoPatientInformation dtoPatient, ContactType importContact, Func<Guid, bool> isValidRaceTypeId)
        {
            // Maps the three known values and returns null for null or any other value.
            static Ethnicity? MapEthnicityType(EthnicityType? ethnicityType)
            {
                if (ethnicityType != null)
                {
                    if (ethnicityType == EthnicityType.Unknown)
                    {
                        return Ethnicity.Unknown;
                    }
                    if (ethnicityType == EthnicityType.Hispanic)
                    {
                        return Ethnicity.Hispanic;
                    }
                    if (ethnicityType == EthnicityType.NotHispanic)
                    {
                        return Ethnicity.NotHispanic;
                    }
                }
                return null;
            }

            // Maps the five known values and returns null for null or any other value.
            static EducationLevel? MapEducationLevelType(EducationLevelType? educationLevelType)
            {
                if (educationLevelType != null)
                {
                    if (educationLevelType == EducationLevelType.Unknown)
                    {
                        return EducationLevel.Unknown;
                    }
                    if (educationLevelType == EducationLevelType.SomeDegree)
                    {
                        return EducationLevel.SomeDegree;
                    }
                    if (educationLevelType == EducationLevelType.BelowHighSchool)
                    {
                        return EducationLevel.BelowHighSchool;
                    }
                    if (educationLevelType == EducationLevelType.HighSchool)
                    {
                        return EducationLevel.HighSchool;
                    }
                    if (educationLevelType == EducationLevelType.College)
                    {
                        return EducationLevel.College;
                    }
                }
                return null;
            }

            var (exists, contact, contactAddress) = GetContactAndAddress(relationType, dtoPatient);

            // With the relation types ConvertContactTypeType produces, exists is always true;
            // false is returned only for other relation values.
            if (!exists)
            {
                return false;
            }

            var anyValueUpdated = false;

            if (contact == null)
            {
                // An id that is not a Guid is replaced by a new random one, so the contact is
                // still created.
                if (!Guid.TryParse(importContact.Id, out var contactId))
                {
                    contactId = Guid.NewGuid();
                }

                // Ethnicity and education level are null when not marked as specified, even if the
                // file carries a value.
                contact = new Contact
                {
                    Id = contactId,
                    Created = importContact.Created,
                    Surname = importContact.Surname,
                    Forename1 = importContact.Forename1,
                    Forename2 = importContact.Forename2,
                    DateOfBirth = importContact.DateOfBirth,
                    Weight = importContact.Weight,
                    Height = importContact.Height,
                    BirthLocation = importContact.BirthLocation,
                    NationalityCode = importContact.NationalityCode,
                    Nationality = importContact.Nationality,
                    Modified = importContact.Modified,
                    Title = importContact.Title,
                    SocialSecurityNumber = importContact.SocialSecurityNumber,
                    ExternalIdentifier = importContact.IdNumber,
                    CalculatedDateOfBirth = importContact.CalculatedDateOfBirth,
                    LanguageCode = importContact.LanguageCode,
                    MaidenName = importContact.MaidenName,
                    Ethnicity =
                        importContact.EthnicitySpecified == false
                            ? null
                            : MapEthnicityType(importContact.Ethnicity),
                    EducationLevel =
                        importContact.EducationLevelSpecified == false
                            ? (EducationLevel?)null
                            : MapEducationLevelType(importContact.EducationLevel)
                };

                // The race id is set only when it parses and the callback accepts it.
                if (Guid.TryParse(importContact.RaceReferenceId, out var raceTypeId) && isValidRaceTypeId(raceTypeId))
                {
                    contact.RaceTypeId = raceTypeId;
                }

                SetContact(relationType, dtoPatient, contact);
                anyValueUpdated = true;
            }

            // Gender is the only field also updated on an existing contact, and only when it is
            // specified and differs from the stored value.
            var gender = ConvertGender(importContact.GenderSpecified, importContact.Gender);
            if (gender != null && contact.Gender != gender)
            {
                contact.Gender = gender;
                anyValueUpdated = true;
            }
            
            // Address fields from the file are used only when no address exists yet. Created and
            // Modified come from the injected clock rather than the file.
            if (relationType != ContactRelationType.Patient && contactAddress == null)
            {
                var now = _provideDateTimeInformation.Now;

                contactAddress = new ContactAddress
                {
                    Id = Guid.NewGuid(),
                    Created = now,
                    Modified = now,
                    Address1 = importContact.Address1,
                    Zip = importContact.Zip,
                    City = importContact.City,
                    State = importContact.State,
                    Country = importContact.Country,
                    CellPhone = importContact.CellPhone,
                    Phone = importContact.Phone,
                    Fax = importContact.Fax,
                    Email = importContact.Email
                };

                SetAddress(relationType, dtoPatient, contactAddress);
                anyValueUpdated = true;
            }

            return anyValueUpdated;
        }

        /// <summary>
        /// Each relation writes its own slot in the DTO; a relation value outside these three sets
        /// nothing.
        /// </summary>
        private static void SetContact(ContactRelationType relationType, DtoPatientInformation dtoPatient, Contact contact)
        {
            switch (relationType)
            {
                case ContactRelationType.Patient:
                    dtoPatient.PatientContact = contact;
                    break;

                case ContactRelationType.BirthMother:
                    dtoPatient.MotherContact = contact;
                    break;

                case ContactRelationType.PreferredContact:
                    dtoPatient.CaregiverContact = contact;
                    break;
            }
        }

        /// <summary>
        /// The patient relation has no address slot, so it falls through and nothing is set.
        /// </summary>
        private static void SetAddress(ContactRelationType relationType, DtoPatientInformation dtoPatient, ContactAddress address)
        {
            switch (relationType)
            {
                case ContactRelationType.BirthMother:
                    dtoPatient.MotherContactAddress = address;
                    break;

                case ContactRelationType.PreferredContact:
                    dtoPatient.CaregiverContactAddress = address;
                    break;
            }
        }

        /// <summary>
        /// Returns whether the relation is known, then the stored contact and the stored address.
        /// The patient relation never has an address.
        /// </summary>
        private static (bool, Contact, ContactAddress) GetContactAndAddress(ContactRelationType relationType, DtoPatientInformation dtoPatient)
        {
            switch (relationType)
            {
                case ContactRelationType.Patient:
                    return (true, dtoPatient.PatientContact, null);

                case ContactRelationType.BirthMother:
                    return (true, dtoPatient.MotherContact, dtoPatient.MotherContactAddress);

                case ContactRelationType.PreferredContact:
                    return (true, dtoPatient.CaregiverContact, dtoPatient.CaregiverContactAddress);

                default:
                    return (false, null, null);
            }
        }

        /// <summary>
        /// Returns null when not specified, when the value is null, or when it is not one of the
        /// four mapped values.
        /// </summary>
        private static Gender? ConvertGender(in bool specified, GenderType? importGender)
        {
            if (!specified)
            {
                return null;
            }

            if (importGender != null)
            {
                switch (importGender)
                {
                    case GenderType.Female:
                        return Gender.Female;

                    case GenderType.Male:
                        return Gender.Male;

                    case GenderType.Indeterminate:
                        return Gender.Indeterminate;

                    case GenderType.Empty:
                        return Gender.Empty;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when not specified or unmapped, so the caller leaves the stored consent
        /// alone.
        /// </summary>
        private static ScreeningConsentType? ConvertScreeningConsent(in bool specified, YesNoUnknownType importScreeningConsent)
        {
            if (!specified)
            {
                return null;
            }

            return importScreeningConsent switch
            {
                YesNoUnknownType.Yes => ScreeningConsentType.Yes,
                YesNoUnknownType.No => ScreeningConsentType.No,
                YesNoUnknownType.Unknown => ScreeningConsentType.Unknown,
                _ => null
            };
        }

        /// <summary>
        /// Returns null when not specified or unmapped, so the caller leaves the stored tracking
        /// consent alone.
        /// </summary>
        private static TrackingConsentType? ConvertTrackingConsent(in bool specified, in XmlTrackingConsentType importTrackingConsent)
        {
            if (!specified)
            {
                return null;
            }

            return importTrackingConsent switch
            {
                XmlTrackingConsentType.FullTracking => TrackingConsentType.FullTracking,
                XmlTrackingConsentType.SimpleTracking => TrackingConsentType.SimpleTracking,
                XmlTrackingConsentType.NoTracking => TrackingConsentType.NoTracking,
                XmlTrackingConsentType.Unknown => TrackingConsentType.Unknown,
                _ => null
            };
        }

        /// <summary>
        /// Returns null when not specified or unmapped, so the caller leaves the stored consent
        /// state alone.
        /// </summary>
        private static ConsentStatus? ConvertConsentState(in bool specified, in ConsentStateType importConsentState)
        {
            if (!specified)
            {
                return null;
            }

            return importConsentState switch
            {
                ConsentStateType.Full => ConsentStatus.Full,
                ConsentStateType.Screening => ConsentStatus.Screening,
                ConsentStateType.None => ConsentStatus.None,
                _ => null
            };
        }

        /// <summary>
        /// Returns null when not specified or when the value is neither yes nor no.
        /// </summary>
        private static NicuStatus? ConvertNicuStatus(in bool specified, in YesNoType importNicuStatus)
        {
            if (!specified)
            {
                return null;
            }

            return importNicuStatus switch
            {
                YesNoType.Yes => NicuStatus.Yes,
                YesNoType.No => NicuStatus.No,
                _ => null
            };
        }

        /// <summary>
        /// Collects the ids of all loaded instruments into a set for lookups by HandleInstrument. A
        /// failed load throws DataExchangeException carrying the message id.
        /// </summary>
        private HashSet<Guid> GetInstrumentIds()
        {
            var currentInstruments = new HashSet<Guid>();
            var loadInstrumentsResult = _loadInstrumentListService.Load();
            if (!loadInstrumentsResult.IsOperationSuccessful)
            {
                throw new DataExchangeException($"Could not load instruments. Error code: {loadInstrumentsResult.MessageId}");
            }

            foreach (var dtoInstrument in loadInstrumentsResult.Entities)
            {
                var instrument = dtoInstrument.Instrument;
                // Repeated ids collapse into one entry of the set.
                currentInstruments.Add(instrument.Id);

            }

            return currentInstruments;
        }

        /// <summary>
        /// Any exception is logged and reported as false, so a failing risk evaluation never aborts
        /// the import of the patient.
        /// </summary>
        private bool UpdatePatientRiskInformation(Guid patientId)
        {
            try
            {
                var result = _evaluateOverallPatientRiskIndicatorService.Evaluate(new[] { patientId });
                return result.IsOperationSuccessful;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Could not update patient risk information, ID {0}.", patientId);
            }
            return false;
        }

        /// <summary>
        /// Any exception is logged and reported as false, so a failing comment evaluation never
        /// aborts the import of the patient.
        /// </summary>
        private bool UpdatePatientCommentInformation(Guid patientId)
        {
            try
            {
                var result = _evaluateOverallPatientCommentService.Evaluate(new[] { patientId });
                return result.IsOperationSuccessful;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Could not update patient comment information, ID {0}.", patientId);
            }
            return false;
        }
    }
}
