/*
 * Exports patient and hearing test data as one XML file into a configured folder, and reports
 * progress and problems to a message container. ExportAsync first checks the selection and the
 * folder, then fetches entities through the export supporter and orders them. When any patient has
 * risk indicators, it also loads their names in the system language. Each patient is converted and
 * its left and right ear tests are paired into shared test records; the records are then
 * serialized, stripped of namespaces and written to a timestamped file. Only after the file is
 * written are the collected patient and test ids handed back to the export supporter for marking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Audble.Contracts.Model;
using QuareVel.DataExchange.Audble.Contracts.Services;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model;
using QuareVel.DataExchange.Audble.Model.MessageHub;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.DataExchange.Audble.ResourceFiles;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Model;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataExchange.Audble.Services.Exporter;

/// <summary>
/// Stateless between calls apart from its injected services: every inventory and message container
/// is created inside ExportAsync, so each export run starts from empty collections.
/// </summary>
internal class AudbleXmlExportService : IExportAudbleDataService
{
    private readonly ILogger _logger;
    private readonly IConvertAudblePatientRecordService _audblePatientRecordConverterService;
    private readonly ICreateABaerPatientModelType _aBearPatientCreationService;
    private readonly ICreateAdamPatientModelType _adamPatientCreationService;
    private readonly ICreateA5PatientExtension _a5PatientExtensionCreationService;
    private readonly ICreateEs3PatientExtensionModelType _es3PatientCreationService;
    private readonly IConvertToAudblePatientRiskFactorService _audblePatientRiskFactorConverterService;
    private readonly ILoadRiskIndicatorListService _loadRiskIndicatorsService;
    private readonly IConvertAudiologyTestInformationToAudbleService _audbleTestConverterService;
    private readonly PatientManagement.Contracts.Services.DtoPatientInfos.IProvideDtoPatientInformationSummary _patientInformationSummaryService;
    private readonly IProvideAudiologyTestInformationSummaryService _testSummaryService;
    private readonly IMessagingContainerManagerService _containerManagerService;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
    private readonly IExportSupporter _exportSupporter;
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadSystemConfigurationService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;
    /// <summary>
    /// Consulted only when marking fails: the service whose MessageCategoryId matches the patient
    /// management category turns the returned message id into readable text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageIdServices;

    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException before any field
    /// is assigned or the logger is created.
    /// </summary>
    public AudbleXmlExportService(ILogFactoryService logFactoryService
        , IExportSupporter exportSupporter
        , IConvertAudblePatientRecordService audblePatientRecordConverterService
        , ICreateABaerPatientModelType aBearPatientCreationService
        , ICreateAdamPatientModelType adamPatientCreationService
        , ICreateA5PatientExtension a5PatientExtensionCreationService
        , ICreateEs3PatientExtensionModelType es3PatientCreationService
        , IConvertToAudblePatientRiskFactorService audblePatientRiskFactorConverterService
        , ILoadRiskIndicatorListService loadRiskIndicatorsService
        , IConvertAudiologyTestInformationToAudbleService audbleTestConverterService
        , PatientManagement.Contracts.Services.DtoPatientInfos.IProvideDtoPatientInformationSummary patientInformationSummaryService
        , IProvideAudiologyTestInformationSummaryService testSummaryService
        , IMessagingContainerManagerService containerManagerService
        , IProvideFileSystemOperationsService fileSystemOperationsService
        , ILoadConfigurationService<CommonSystemConfiguration> loadSystemConfigurationService
        , IProvideDateTimeInformation dateTimeInformationService
        , IApplicationSystemInformationService applicationSystemInformationService
        , IProvideMessageIdInformationService[] messageIdServices)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _exportSupporter = exportSupporter ?? throw new ArgumentNullException(nameof(exportSupporter));
        _audblePatientRecordConverterService = audblePatientRecordConverterService ?? throw new ArgumentNullException(nameof(audblePatientRecordConverterService));
        _aBearPatientCreationService = aBearPatientCreationService ?? throw new ArgumentNullException(nameof(aBearPatientCreationService));
        _adamPatientCreationService = adamPatientCreationService ?? throw new ArgumentNullException(nameof(adamPatientCreationService));
        _a5PatientExtensionCreationService = a5PatientExtensionCreationService ?? throw new ArgumentNullException(nameof(a5PatientExtensionCreationService));
        _es3PatientCreationService = es3PatientCreationService ?? throw new ArgumentNullException(nameof(es3PatientCreationService));
        _audblePatientRiskFactorConverterService = audblePatientRiskFactorConverterService ?? throw new ArgumentNullException(nameof(audblePatientRiskFactorConverterService));
        _loadRiskIndicatorsService = loadRiskIndicatorsService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorsService));
        _audbleTestConverterService = audbleTestConverterService ?? throw new ArgumentNullException(nameof(audbleTestConverterService));
        _patientInformationSummaryService = patientInformationSummaryService ?? throw new ArgumentNullException(nameof(patientInformationSummaryService));
        _testSummaryService = testSummaryService ?? throw new ArgumentNullException(nameof(testSummaryService));
        _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
        _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
        _loadSystemConfigurationService = loadSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadSystemConfigurationService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
        _messageIdServices = messageIdServices ?? throw new ArgumentNullException(nameof(messageIdServices));

        // The logger is the only dependency not stored directly; it is built from the factory
        // under the shared logger name.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Shared description of this export, passed both to RetrieveExportDataAsync and to
    /// MarkAsExported so both sides agree on selection modes, relevant data and patient and test
    /// parts. Only the three selections listed here pass the first check in ExportAsync.
    /// </summary>
    private static readonly ExportCharacteristics AudbleExportCharacteristics = new(
        Signatures.DataExchangeZalrorioAudble,
        new List<ExportSelection> { ExportSelection.AllPatientsAndTests, ExportSelection.ChangedPatientsAndTests, ExportSelection.SelectedPatientsAndTests },
        ExportRelevantData.NewPatients | ExportRelevantData.ChangedPatients | ExportRelevantData.NewTests | ExportRelevantData.ChangedTests,
        ExportRelevantPatientParts.PatientContact | ExportRelevantPatientParts.PatientAddress | ExportRelevantPatientParts.MotherContact
            | ExportRelevantPatientParts.CaregiverContact | ExportRelevantPatientParts.Pediatrician | ExportRelevantPatientParts.PediatricianContact
            | ExportRelevantPatientParts.RiskIndicatorAssociations,
        ExportRelevantTestParts.Test);

    /// <summary>
    /// Returns an outcome plus summary data. Error exits before loading data carry only the preset
    /// name. The empty-data exit returns SkippedWithoutStarting with zero counts. A write failure
    /// returns Error with the file name and zero counts. A marking failure returns Error with the
    /// real counts. Success returns Ok with those counts.
    /// </summary>
    public async Task<(AudbleDataExchangeSummary, AudbleDataExchangeSummaryData)> ExportAsync(
        string presetName, AudbleExportConfigurationSetting exportConfiguration, Guid messageContainerSourceId,
        CancellationToken cancellationToken)
    {
        if (exportConfiguration is null)
        {
            throw new ArgumentNullException(nameof(exportConfiguration));
        }

        // A fresh container per call, created with the caller's source id; every message produced
        // during this run goes into it.
        var messageContainerService = _containerManagerService.CreateMessageContainer<AudbleDataExchangeMessageCategory>(messageContainerSourceId);
        var exportFilterMode = (ExportSelection) exportConfiguration.ExportSelection;
        // Maps each exported test detail id to its latest modification date. It is shared across
        // all patients, serves as the duplicate guard in the test loop, and is handed to
        // MarkAsExported at the end.
        var exportedTestsInventory = new Dictionary<Guid, DateTime>();
        var skippedPatientInventory = new HashSet<Guid>();
        // Test ids that are unsupported or failed conversion; once an id is here it is never
        // exported or reported again in this run.
        var skippedTestInventory = new HashSet<Guid>();

        // 1st step: check, whether the selected export mode is actually supported.
        // This is actually the overall check, whether the export is possible with - for example -
        // all necessary DataAccess services available.
        if (AudbleExportCharacteristics.SupportedSelections.Contains((ExportSelection) exportConfiguration.ExportSelection) == false)
        {
            messageContainerService?.Add(AudbleDataExchangeMessageCategory.PreConditionError_SelectionInvalid, $"{AudbleResources.Audble_Label_ExportSelection} {exportConfiguration.ExportSelection}");
            return new(AudbleDataExchangeSummary.Error, new(presetName));
        }

        // 2nd step: check whether we have an output folder name, and actually whether that does exist.
        if (string.IsNullOrWhiteSpace(exportConfiguration.ExportDirectory) || _fileSystemOperationsService.IsDirectoryNameValid(exportConfiguration.ExportDirectory) == false)
        {
            messageContainerService?.Add(AudbleDataExchangeMessageCategory.PreConditionError_OutputFolderInvalid, $"{AudbleResources.Audble_Label_ExportSelection} \"{exportConfiguration.ExportDirectory}\"");
            return new(AudbleDataExchangeSummary.Error, new(presetName));
        }

        // Existence is checked separately so the missing-folder case is logged and reported under
        // its own message category.
        if (_fileSystemOperationsService.DoesFolderExist(exportConfiguration.ExportDirectory) == false)
        {
            _logger.Error($"Export configuraion folder \"{exportConfiguration.ExportDirectory}\" for Audble doesn't exist");
            messageContainerService?.Add(AudbleDataExchangeMessageCategory.PreConditionError_OutputFolderNotExist, $"{AudbleResources.Audble_Label_ExportSelection} \"{exportConfiguration.ExportDirectory}\"");
            return new(AudbleDataExchangeSummary.Error, new(presetName));
        }

        // 3rd step: load export data, and export it after the necessary conversion steps.
        var exportData = await _exportSupporter.RetrieveExportDataAsync<DtoExportPatientData>(AudbleExportCharacteristics, exportFilterMode, cancellationToken);
        // A null result and an unsuccessful result are treated the same way: the export ends with
        // Error and nothing is written.
        if (exportData?.IsOperationSuccessful != true)
        {
            messageContainerService?.Add(AudbleDataExchangeMessageCategory.Error_FailureWhileLoadingExportData);
            return new(AudbleDataExchangeSummary.Error, new(presetName));
        }

        // With no entities nothing is written and nothing is marked, and the result is
        // SkippedWithoutStarting rather than Error.
        if (exportData.Entities.Any() == false)
        {
            // The detail text is set only for SelectedPatientsAndTests; for the other selections
            // the info message carries a null detail.
            var exportFilterModeMessage = default(string);

            if (exportFilterMode == ExportSelection.SelectedPatientsAndTests)
            {
                exportFilterModeMessage = AudbleResources.Audble_ExportMessage_NoPatientSelected;
            }

            messageContainerService?.Add(AudbleDataExchangeMessageCategory.Info_NoPatientTestDataToExport, exportFilterModeMessage);
            return new(AudbleDataExchangeSummary.SkippedWithoutStarting, new(presetName)
            {
                ExportDataSelection = exportFilterMode,
                NumberOfExportedTests = 0,
                NumberOfExportedPatients = 0,
                SkippedPatients = 0,
                SkippedTests = 0
            });
        }

        // Ensure proper data order
        var orderedEntities = exportData.Entities.OrderBy(p => p.PatientContact?.DateOfBirth).ThenBy(p => p.Patient?.Created).ToList();

        // Add risk indicator name translations to export so that risk indicator names can be output in the system language
        var patientExportEntriesWithRiskIndicators = orderedEntities.Any(p => p is not null && (p.PatientRiskIndicators?.Any() ?? false));
        var riskIndicatorNameTranslations = new Dictionary<Guid, string>();
        // Any exception from loading the configuration or the indicator list aborts the whole
        // export with Error before any patient is converted.
        if (patientExportEntriesWithRiskIndicators)
        {
            try
            {
                // Get system language
                var systemSettings = _loadSystemConfigurationService.Load();
                var requiredLanguage = systemSettings.SystemLanguage;

                // Load risk indicator translations
                var riskIndicatorsWithTranslations = (await _loadRiskIndicatorsService.LoadAsync(false, cancellationToken)).ToList();
                if (riskIndicatorsWithTranslations.Any())
                {
                    foreach (var ri in riskIndicatorsWithTranslations)
                    {
                        // A translation is kept only if the system language key exists, its text
                        // is not blank, and the indicator id is not yet in the map. Every other
                        // indicator yields a missing-definition message but does not stop the
                        // export.
                        if (ri.NameTranslations.ContainsKey(requiredLanguage) && !string.IsNullOrWhiteSpace(ri.NameTranslations[requiredLanguage]) && !riskIndicatorNameTranslations.ContainsKey(ri.RiskIndicator.Id))
                        {
                            riskIndicatorNameTranslations.Add(ri.RiskIndicator.Id, ri.NameTranslations[requiredLanguage]);
                        }
                        else
                        {
                            messageContainerService.Add(AudbleDataExchangeMessageCategory.PreConditionError_MissingIndicatorDefinition, $"{ri.RiskIndicator.Id}");
                        }
                    }
                }
            }
            catch (Exception loadException)
            {
                _logger.Error(loadException, "Failure while loading risk indicators.");

                messageContainerService.Add(AudbleDataExchangeMessageCategory.PreConditionError_LoadIndicator);
                return new(AudbleDataExchangeSummary.Error, new(presetName));
            }
        }

        var patientInstanceInventory = new Dictionary<Guid, DateTime>();
        var patientRecords = new List<MedicalRecordsPatientTestRecord>();

        // Main conversion loop: one patient record per successfully converted patient, built from
        // the converted patient, its paired test records and its converted risk factors.
        foreach (var patient in orderedEntities)
        {
            if (patient is null)
            {
                continue;
            }

            // A failed patient conversion skips the patient entirely, including all its tests.
            // Those tests are therefore not counted in skippedTestInventory.
            var (conversionResult, patientInstance, hiTrackPatientInstance) = _audblePatientRecordConverterService.TryConvert(patient);
            if (conversionResult is false)
            {
                skippedPatientInventory.Add(patient.Patient.Id);
                messageContainerService.Add(AudbleDataExchangeMessageCategory.Skipped_PatientConversionFailure, _patientInformationSummaryService.GetFullSummary(patient));
                continue;
            }

            // Only the first occurrence of a patient id records its modification date for marking;
            // this map's count becomes the exported patient count.
            if (patientInstanceInventory.ContainsKey(patient.Patient.Id) == false)
            {
                patientInstanceInventory.Add(patient.Patient.Id, patient.MaxLastPatientModificationDate);
            }

            // Group tests by pairs of monaural tests
            var arrayOfPossiblyMergableTestsForBothEars = patient.Tests?.OrderBy(ati => ati?.TestDate).ThenBy(ati => ati?.Created)?.ToArray();

            var testInstanceList = new List<MedicalRecordsPatientTestRecordTest>();
            if (arrayOfPossiblyMergableTestsForBothEars is not null && arrayOfPossiblyMergableTestsForBothEars.Any())
            {
                foreach (var testToExport in arrayOfPossiblyMergableTestsForBothEars)
                {
                    // Skip null entries and already exported unilaterals
                    if (testToExport is null || exportedTestsInventory.ContainsKey(testToExport.TestDetailId) || skippedTestInventory.Contains(testToExport.TestDetailId))
                    {
                        continue;
                    }

                    var otherEarTestToExport = default(AudiologyTestInformation?);
                    // A partner is looked for only when the binaural id is present and is neither
                    // the empty nor the all-F Guid; otherwise the test is exported on its own.
                    if (testToExport.BinauralTestDetailId is not null && testToExport.BinauralTestDetailId != Guid.Empty && testToExport.BinauralTestDetailId != new Guid("FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF"))
                    {
                        // A partner already skipped is not reused, so the current test is
                        // converted as a single ear.
                        if (skippedTestInventory.Contains(testToExport.BinauralTestDetailId.Value) == false)
                        {
                            // The partner must be in the same patient's test list; a binaural id
                            // pointing elsewhere finds nothing and the test stays single.
                            var matchingTestForBothEars = arrayOfPossiblyMergableTestsForBothEars.FirstOrDefault(x => x?.TestDetailId == testToExport.BinauralTestDetailId);
                            // Pairing needs opposite ears. A partner on the same ear, or a missing
                            // one, leaves otherEarTestToExport null.
                            if (testToExport.ETestObject == TestObject.LeftEar && matchingTestForBothEars is not null && matchingTestForBothEars.ETestObject == TestObject.RightEar)
                            {
                                otherEarTestToExport = matchingTestForBothEars;
                            }

                            else if (testToExport.ETestObject == TestObject.RightEar && matchingTestForBothEars is not null && matchingTestForBothEars.ETestObject == TestObject.LeftEar)
                            {
                                otherEarTestToExport = matchingTestForBothEars;
                            }
                        }
                    }

                    var leftEarTestToExport = default(AudiologyTestInformation?);
                    var rightEarTestToExport = default(AudiologyTestInformation?);
                    // The current test fills its own ear slot. Tests of any other test object are
                    // recorded as skipped with an unsupported-record message and are not
                    // converted.
                    if (testToExport.ETestObject == TestObject.LeftEar)
                    {
                        leftEarTestToExport = testToExport;
                    }
                    else if (testToExport.ETestObject == TestObject.RightEar)
                    {
                        rightEarTestToExport = testToExport;
                    }
                    else
                    {
                        skippedTestInventory.Add(testToExport.TestDetailId);
                        messageContainerService.Add(AudbleDataExchangeMessageCategory.Skipped_UnsupportedTestRecord, _testSummaryService.Get(testToExport, patient));
                        continue;
                    }

                    // The partner fills the remaining slot, so the converter receives both ears of
                    // a pair, or one ear with the other null.
                    if (otherEarTestToExport is not null)
                    {
                        if (otherEarTestToExport.ETestObject == TestObject.LeftEar)
                        {
                            leftEarTestToExport = otherEarTestToExport;
                        }
                        else if (otherEarTestToExport.ETestObject == TestObject.RightEar)
                        {
                            rightEarTestToExport = otherEarTestToExport;
                        }
                        else
                        {
                            skippedTestInventory.Add(otherEarTestToExport.TestDetailId);
                            messageContainerService.Add(AudbleDataExchangeMessageCategory.Skipped_UnsupportedTestRecord, _testSummaryService.Get(otherEarTestToExport, patient));
                        }
                    }

                    // Convertion of left- and/or right-ear test data
                    var testInstance = _audbleTestConverterService.Convert(leftEarTestToExport, rightEarTestToExport);
                    if (testInstance is not null)
                    {
                        testInstanceList.Add(testInstance);
                    }
                    else
                    {
                        if (leftEarTestToExport is not null && skippedTestInventory.Contains(leftEarTestToExport.TestDetailId) == false)
                        {
                            messageContainerService.Add(AudbleDataExchangeMessageCategory.Skipped_TestRecordConversionFailure, _testSummaryService.Get(leftEarTestToExport, patient));
                            skippedTestInventory.Add(leftEarTestToExport.TestDetailId);
                        }
                        if (rightEarTestToExport is not null && skippedTestInventory.Contains(rightEarTestToExport.TestDetailId) == false)
                        {
                            messageContainerService.Add(AudbleDataExchangeMessageCategory.Skipped_TestRecordConversionFailure, _testSummaryService.Get(rightEarTestToExport, patient));
                            skippedTestInventory.Add(rightEarTestToExport.TestDetailId);
                        }
                        continue;
                    }

                    // Both ids of a converted pair are recorded with their modification dates from
                    // the patient's dictionary. Recording the partner here is what makes the loop
                    // skip it later.
                    if (leftEarTestToExport is not null && exportedTestsInventory.ContainsKey(leftEarTestToExport.TestDetailId) == false)
                    {
                        exportedTestsInventory.Add(leftEarTestToExport.TestDetailId, patient.MaxLastTestsModificationDateDictionary[leftEarTestToExport.TestDetailId]);
                    }
                    if (rightEarTestToExport is not null && exportedTestsInventory.ContainsKey(rightEarTestToExport.TestDetailId) == false)
                    {
                        exportedTestsInventory.Add(rightEarTestToExport.TestDetailId, patient.MaxLastTestsModificationDateDictionary[rightEarTestToExport.TestDetailId]);
                    }
                }                
            }
            else
            {
                // A patient without tests is still exported, with an empty test array; the message
                // carries a summary built from an empty test list.
                messageContainerService.Add(AudbleDataExchangeMessageCategory.WithoutInfo_NoPatientTestDataToExport, _testSummaryService.Get(new List<AudiologyTestInformation>(), patient));
            }

            var patientRiskFactorsList = new List<MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair>();

            if (patient.PatientRiskIndicators?.Any() is true)
            {
                foreach (var patientRiskFactor in patient.PatientRiskIndicators)
                {
                    if (patientRiskFactor is null)
                    {
                        continue;
                    }

                    // Conversion uses the translation map built above; indicators missing from it
                    // are left to the converter.
                    var riskFactorConversionResult = _audblePatientRiskFactorConverterService.TryConvert(patientRiskFactor, riskIndicatorNameTranslations);
                    if (riskFactorConversionResult.isConverted is true)
                    {
                        patientRiskFactorsList.Add(riskFactorConversionResult.convertedValue);
                    }
                    else
                    {
                        _logger.Error($"Risk factor with ID \"{patientRiskFactor.RiskIndicatorId}\" of patient ID \"{patientRiskFactor.PatientId}\" could not be converted to Audble XML");
                        // Every failed risk factor is logged, but only those whose value is not
                        // Unknown are reported to the message container; a failed factor is left
                        // out of the record and the patient is still exported.
                        if (patientRiskFactor.EPatientRiskIndicatorValue != RiskIndicatorValueType.Unknown)
                        {
                            messageContainerService.Add(AudbleDataExchangeMessageCategory.Skipped_PatientRiskFactorConversionFailure, $"{patientRiskFactor?.RiskIndicatorId}");
                        }
                    }
                }
            }

            // The extension models are created fresh for every patient. The last extension comes
            // from the patient conversion result, and confluence references are always empty.
            var patientRecord = new MedicalRecordsPatientTestRecord
            {
                PatientData = new()
                {
                    PatientModel = patientInstance,
                    RiskFactors = patientRiskFactorsList.ToArray(),
                    PatientExtensions = new()
                    {
                        ABaer_PatientModel = _aBearPatientCreationService.Create(),
                        Adam_PatientModel = _adamPatientCreationService.Create(),
                        A5PatientExtension = _a5PatientExtensionCreationService.Create(),
                        ES3_PatientExtensionModel = _es3PatientCreationService.Create(),
                        HiTrack_PatientModel = hiTrackPatientInstance
                    },
                    PatientConfluenceReferences = Array.Empty<string>()
                },
                TestData = testInstanceList.ToArray()
            };
            patientRecords.Add(patientRecord);

            // Report the exported and the skipped tests of the patient
            var exportedTests = patient.Tests?.Where(x => x is not null && exportedTestsInventory.ContainsKey(x.TestDetailId))?.ToList();
            if (exportedTests is not null && exportedTests.Any())
            {
                messageContainerService.Add(AudbleDataExchangeMessageCategory.Ok_WithoutInfoNoPatientTestDataToExport, _testSummaryService.Get(exportedTests, patient));
            }
            var skippedTests = patient?.Tests?.Where(x => x is not null && skippedTestInventory.Contains(x.TestDetailId))?.ToList();
            if (skippedTests is not null && skippedTests.Any())
            {
                messageContainerService.Add(AudbleDataExchangeMessageCategory.Skipped_TestRecordConversionFailure, _testSummaryService.Get(skippedTests, patient));
            }
        }

        // 4th step: create file name (for record) as well as full name for export
        var readableDateTimePart = string.Format("{0:yyyy}_{0:MM}_{0:dd}__{0:HH}_{0:mm}_{0:ss}", _dateTimeInformationService.Now);
        var audbleExportFileName = Path.Combine(exportConfiguration.ExportDirectory, $"audble_{readableDateTimePart}.xml");

        try
        {
            // The confluence section is serialized with empty collections; only PatientTestRecords
            // carries data.
            var audbleMedicalRecords = new MedicalRecords
            {
                PatientTestRecords = patientRecords.ToArray(),
                PatientConfluences = new(),
                TestConfluences = new()
                {
                    PreampModelCollection = Array.Empty<_PreampModelType>(),
                    ProbeModelCollection = Array.Empty<_ProbeModelType>(),
                    SystemModelCollection = Array.Empty<_SystemModelType>()
                }
            };

            var ns = "http://schemas.zalrorio.com/audbleXml";

            // The namespace is mapped to the empty prefix, so the serializer writes it as the
            // default namespace instead of a generated prefix.
            var nsHeader = new XmlSerializerNamespaces();
            nsHeader.Add(string.Empty, ns);

            XmlWriterSettings xmlSettings = new()
            {
                Indent = true,
                CloseOutput = true,
                Encoding = Encoding.UTF8
            };

            // Serialization goes into a string first so the result can be parsed into an XDocument
            // and rewritten before anything reaches the file.
            var serializerHeader = new XmlSerializer(typeof(MedicalRecords), ns);
            var sb = new StringBuilder();
            using (var writerHeader = XmlWriter.Create(sb, xmlSettings))
            {
                serializerHeader.Serialize(writerHeader, audbleMedicalRecords, nsHeader);
            }

            var serializedAudbleXml = sb.ToString();
            var xDoc = XDocument.Parse(serializedAudbleXml);

            var applicationInformation = _applicationSystemInformationService.Get();

            var selectionText = string.Empty;
            // Plain text for the header comment only. Values not listed leave it empty.
            switch (exportFilterMode)
            {
                case ExportSelection.AllPatientsAndTests:
                    selectionText = "All Patients";
                    break;
                case ExportSelection.SelectedPatientsAndTests:
                    selectionText = "Selected Patients";
                    break;
                case ExportSelection.ChangedPatientsAndTests:
                    selectionText = "Changed Patients and Tests";
                    break;
                case ExportSelection.NewTests:
                    selectionText = "New Tests";
                    break;
                case ExportSelection.Unknown:
                default:
                    break;
            }

            // AddFirst places the comment ahead of the root element. The test count counts ids, so
            // a merged left and right pair adds two.
            xDoc.AddFirst(new XComment($"{applicationInformation?.ApplicationBranding} {applicationInformation?.ApplicationSystem} Version {applicationInformation?.Version} - {_dateTimeInformationService.Now:G} - Export to Zalrorio audble Version 2.0 by using filter \"{selectionText}\" - {patientInstanceInventory?.Count} patient(s) and {exportedTestsInventory?.Count} test(s) "));

            // Remove header namespace attributes as we want the root node as the only servicely usable namespace
            xDoc.Descendants().Attributes().Where(a => a != null && a.IsNamespaceDeclaration).Remove();

            // Remove default namespaces for Audble as we want no prefixes in Audble XML
            foreach (var xElement in xDoc.Descendants())
            {
                // Renaming each element to its local name moves it out of the namespace. Without
                // this, the writer would emit the namespace declarations again for elements that
                // still belong to the namespace.
                xElement.Name = xElement.Name.LocalName;
            }

            // The file is written only here, after the full document is built, so earlier failures
            // inside this try leave no export file behind.
            var audbleRecordWriter = XmlWriter.Create(audbleExportFileName, xmlSettings);
            xDoc.WriteTo(audbleRecordWriter);
            audbleRecordWriter.Close();
        }
        catch (Exception exportException)
        {
            _logger.Error(exportException, "Falure while writing data to Audble file.");

            messageContainerService.Add(AudbleDataExchangeMessageCategory.Error_FailureWhileWritingExportData, exportException.ToString());
            return new(AudbleDataExchangeSummary.Error, new(presetName)
            {
                ExportDataSelection = (ExportSelection) exportConfiguration.ExportSelection,
                ExportFile = audbleExportFileName,
                NumberOfExportedPatients = 0,
                NumberOfExportedTests = 0,
                SkippedPatients = 0,
                SkippedTests = 0
            });
        }

        // Marking happens only after the file is written, using the patient modification dates and
        // the test dates collected during conversion.
        var markAsExportResult = _exportSupporter.MarkAsExported(AudbleExportCharacteristics, patientInstanceInventory, exportedTestsInventory);
        if (markAsExportResult.MarkingSuccessful is false)
        {
            // Detail text is looked up only when a message id was returned and a matching category
            // service exists; otherwise the message carries a null detail.
            var failureDetail = markAsExportResult.PatientDataAccessMessageId.HasValue
                ? _messageIdServices.FirstOrDefault(s => s?.MessageCategoryId == PatientManagementMessageIds.CategoryId)?.GetMessageTextOrDefault(markAsExportResult.PatientDataAccessMessageId.Value)
                : default;

            messageContainerService.Add(AudbleDataExchangeMessageCategory.Error_FailureWhileMarkingExportedRecords, failureDetail);
            // The file already exists at this point, so the Error result still carries the file
            // name and the real counts.
            return new(AudbleDataExchangeSummary.Error, new(presetName)
            {
                ExportDataSelection = (ExportSelection) exportConfiguration.ExportSelection,
                ExportFile = audbleExportFileName,
                NumberOfExportedPatients = patientInstanceInventory.Count,
                NumberOfExportedTests = exportedTestsInventory.Count,
                SkippedPatients = skippedPatientInventory.Count,
                SkippedTests = skippedTestInventory.Count
            });
        }

        // Counts come from the inventories. Skipped patients are only those whose conversion
        // failed; null entries in the entity list are not counted.
        return new (AudbleDataExchangeSummary.Ok, new(presetName)
        {
            ExportDataSelection = (ExportSelection) exportConfiguration.ExportSelection,
            ExportFile = audbleExportFileName,
            NumberOfExportedPatients = patientInstanceInventory.Count,
            NumberOfExportedTests = exportedTestsInventory.Count,
            SkippedPatients = skippedPatientInventory.Count,
            SkippedTests = skippedTestInventory.Count
        });
    }
}
