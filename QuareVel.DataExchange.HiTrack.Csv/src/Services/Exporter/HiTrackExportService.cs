/*
 * Turns patients selected for export, and their screening tests, into comma-separated records and
 * writes them to one new file in a configured folder. ExportAsync checks the folder and file, gets
 * patient data through the export supporter, picks a culture and hands off to ExportToFile.
 * ExportToFile loads every id-to-code map and translation table, opens the CSV writer and drains
 * the lazy GenerateRecordStream. That stream builds one patient record through TransformPatient,
 * then emits either a single marked patient record or one cloned record per test. ExportAsync
 * stores the settings and record-number service in fields that TransformPatient reads later, so it
 * must run first.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Contracts.Services.Stream;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Database;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Export;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.DataExchange.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Exporter;

/// <summary>
/// Export service that writes HiTrackTest rows through the CSV writer and reports progress and
/// failures through the caller's messaging service rather than by throwing.
/// </summary>
internal class HiTrackExportService : IHiTrackExportService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IHiTrackExportDataAccessService _hiTrackExportDataAccessService;
    private readonly IProvideCsvStreamWriterService<HiTrackTest> _provideCsvStreamWriterService;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
    private readonly IExportSupporter _exportSupporter;
    private readonly ILoadPatientAudiologyTestService _loadPatientAudiologyTestService;
    /// <summary>
    /// Loads the export settings; ExportAsync reloads them on every call.
    /// </summary>
    private readonly ILoadConfigurationService<HiTrackDataExchangeSettings> _hiTrackDataExchangeSettingsLoadService;
    private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _loadMedicalRecordNumberConfigurationService;
    private readonly IProvideStringBuilderExtensionsService _stringBuilderService;
    /// <summary>
    /// Wraps the system configuration so it is loaded only on the first read of
    /// CommonSystemConfiguration, not in the constructor.
    /// </summary>
    private readonly Lazy<CommonSystemConfiguration> _lazyCommonSystemConfiguration;

    /// <summary>
    /// Set by each ExportAsync call and read by TransformPatient; it may be null, so every read
    /// goes through a null-conditional check.
    /// </summary>
    private HiTrackDataExchangeSettings _hiTrackDataExchangeSettings;
    /// <summary>
    /// Resolved only when formatted record numbers are enabled, otherwise it keeps whatever an
    /// earlier call stored; TransformPatient checks the same flag before using it.
    /// </summary>
    private IMedicalRecordNumberInformationService _medicalRecordNumberInformationService;

    /// <summary>
    /// The first read triggers the load; later reads reuse the cached value.
    /// </summary>
    private CommonSystemConfiguration CommonSystemConfiguration => _lazyCommonSystemConfiguration.Value;

    /// <summary>
    /// Stores the injected services and rejects null for each one except the system-configuration
    /// loader, which only feeds the lazy wrapper.
    /// </summary>
    public HiTrackExportService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IHiTrackExportDataAccessService hiTrackExportDataAccessService,
        IExportSupporter exportSupporter,
        ILoadPatientAudiologyTestService loadPatientAudiologyTestService,
        ILoadConfigurationService<CommonSystemConfiguration> loadSystemConfigurationService,
        IProvideCsvStreamWriterService<HiTrackTest> provideCsvStreamWriterService,
        ILoadConfigurationService<HiTrackDataExchangeSettings> hiTrackDataExchangeSettingsLoadService,
        ILoadConfigurationService<MedicalRecordNumberConfiguration> loadMedicalRecordNumberConfigurationService,
        IProvideFileSystemOperationsService fileSystemOperationsService,
        IProvideStringBuilderExtensionsService stringBuilderService)
    {
        // The log factory is used once, to create the named logger, so it is checked but not kept.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _hiTrackExportDataAccessService = hiTrackExportDataAccessService ?? throw new ArgumentNullException(nameof(hiTrackExportDataAccessService));
        _exportSupporter = exportSupporter ?? throw new ArgumentNullException(nameof(exportSupporter));
        _loadPatientAudiologyTestService = loadPatientAudiologyTestService ?? throw new ArgumentNullException(nameof(loadPatientAudiologyTestService));
        _provideCsvStreamWriterService = provideCsvStreamWriterService ?? throw new ArgumentNullException(nameof(provideCsvStreamWriterService));
        _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
        _hiTrackDataExchangeSettingsLoadService = hiTrackDataExchangeSettingsLoadService ?? throw new ArgumentNullException(nameof(hiTrackDataExchangeSettingsLoadService));
        _loadMedicalRecordNumberConfigurationService = loadMedicalRecordNumberConfigurationService ?? throw new ArgumentNullException(nameof(loadMedicalRecordNumberConfigurationService));
        _stringBuilderService = stringBuilderService ?? throw new ArgumentNullException(nameof(stringBuilderService));

        // Passing Load as a delegate defers the configuration read until the first export needs
        // the system language.
        _lazyCommonSystemConfiguration = new Lazy<CommonSystemConfiguration>(loadSystemConfigurationService.Load);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns true only when the file was written; every failure path adds a categorized message
    /// and returns false instead of throwing. Order matters: directory check, file-exists check,
    /// data retrieval, settings-dependent setup, then the write.
    /// </summary>
    public async Task<bool> ExportAsync(HiTrackConfigurationSetting setting, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService, CancellationToken cancellationToken)
    {
        // Timing starts before the checks and data retrieval, so the logged duration covers the
        // whole export, not just the file write.
        var stopWatch = Stopwatch.StartNew();

        // ----- Check export directory -----
        var exportDirectory = setting.ExportDirectory;
        // A null directory is rejected before any file-system call, so DoesFolderExist never
        // receives null.
        if (exportDirectory == null || !_fileSystemOperationsService.DoesFolderExist(exportDirectory))
        {
            _logger.Error("HiTrack: Configured export directory '{0}' does not exist.", exportDirectory);
            // If the resource string is missing, the "{0}" fallback makes the message just the
            // directory path.
            var errorMessage = string.Format(Resources.HiTrack_ExportDirectoryDoesNotExist ?? "{0}", exportDirectory);
            messagingService.Add(HiTrackDataExchangeMessageCategory.ExportDirectoryDoesNotExist, errorMessage);
            return false;
        }

        // Loaded after the directory check and before the file name is chosen, because the file
        // name and the record-number option both come from these settings.
        _hiTrackDataExchangeSettings = _hiTrackDataExchangeSettingsLoadService.Load();

        // A null settings object or an empty ExportFileName both fall back to the fixed default
        // name.
        var exportFileName = !string.IsNullOrEmpty(_hiTrackDataExchangeSettings?.ExportFileName) ? _hiTrackDataExchangeSettings.ExportFileName : "AL2HT.txt";
        var targetPath = Path.Combine(exportDirectory, exportFileName);
        // An existing target file stops the export, so a previous export is never overwritten or
        // appended to.
        if (_fileSystemOperationsService.DoesFileExist(targetPath))
        {
            var errorMessage = string.Format(Resources.HiTrack_ExportFileAlreayExist ?? "{0}", targetPath);
            messagingService.Add(HiTrackDataExchangeMessageCategory.FileAlreadyExist, errorMessage);
            return false;
        }

        // ----- Retrieve patient data -----
        var exportData = await _exportSupporter.RetrieveExportDataAsync<DtoExportPatientData>(HiTrackExportCharacteristics, (ExportSelection)setting.ExportSelection, cancellationToken);
        // A null result and an unsuccessful one are handled alike; the message id is only
        // available in the second case, so a null result logs an empty error code.
        if (exportData == null || !exportData.IsOperationSuccessful)
        {
            // The error code is passed into the message text.
            var errorCode = exportData?.MessageId;
            _logger.Error($"HiTrack: Could not collect patients for export. Error code: {errorCode}.");
            var errorMessage = string.Format(Resources.HiTrack_PatientCollectionFailure ?? "{0}", errorCode);
            messagingService.Add(HiTrackDataExchangeMessageCategory.DataCollectionFailure, errorMessage);
            return false;
        }

        // ----- Export data -----
        try
        {
            // Get patient record number for external facility
            if (_hiTrackDataExchangeSettings?.ExportFormattedMedicalRecordNumber ?? false)
            {
                // The configured record type picks which implementation the type resolver returns;
                // TransformPatient then uses its formatter for each patient.
                var medicalRecordType = _loadMedicalRecordNumberConfigurationService.Load().MedicalRecordType;
                _medicalRecordNumberInformationService = _typeResolverService.Resolve<IMedicalRecordNumberInformationService>(medicalRecordType);
            }

            // Load configured default language
            var cultureCode = CommonSystemConfiguration?.SystemLanguage;
            // A missing or unrecognized system language is replaced with "en", so the translation
            // lookups in ExportToFile always get a culture name that CultureInfo accepts.
            if (!CheckCultureValidity(cultureCode))
            {
                _logger.Info("Using default 'en' instead of '" + cultureCode + "' for culture code during HiTrack export.");
                cultureCode = "en";
            }

            // Do export
            var (success, exportedRecords, exportedPatients, exportedTests) = ExportToFile(targetPath, cultureCode, exportData.Entities, messagingService);
            // ExportToFile returns false only when a lookup table failed to load; in that case no
            // file is opened and the counts are -1.
            if (success)
            {
                _logger.Info($"HiTrack: Exported {exportedRecords} records ({exportedPatients} patient(s), {exportedTests} test(s)) in {stopWatch.Elapsed.TotalMilliseconds:N0} ms to file '{targetPath}'.");
                // Example: 5 records from 3 patients and 4 tests give "5 / 3 / 4" when the
                // resource is missing. Records can outnumber tests, because each marked patient
                // without tests adds one record.
                var message = string.Format(Resources.HiTrack_ExportSummary ?? "{0} / {1} / {2}", exportedRecords, exportedPatients, exportedTests);
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportSummary, message);
            }
            else
            {
                _logger.Error("HiTrack: Export failed.");
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportFailure, Resources.HiTrack_ExportFailure);
                return false;
            }
        }
        catch (Exception e)
        {
            // Any exception from setup, the write or the marking step ends up here, including a
            // duplicate Id in the tracking dictionaries.
            _logger.Error(e, "Failure while exporting to HiTrack ...");
            messagingService.Add(HiTrackDataExchangeMessageCategory.Error, e.Message);
            return false;
        }

        // Reached even when marking as exported failed, because ExportToFile reports that as a
        // warning and still returns true.
        return true;
    }

    /// <summary>
    /// Accepts a culture name only if it is non-empty and CultureInfo can be built from it; any
    /// exception from the constructor counts as invalid.
    /// </summary>
    private static bool CheckCultureValidity(string cultureCode)
    {
        if (string.IsNullOrEmpty(cultureCode))
            return false;

        try
        {
            // The instance itself is not used; only whether construction throws matters.
            var guard = new CultureInfo(cultureCode);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns (success, record count, distinct patient count, distinct test count). The tracking
    /// dictionaries are filled while the record stream is enumerated inside the writer block, so
    /// MarkAsExported must run after that block to see them complete.
    /// </summary>
    private (bool, int, int, int) ExportToFile(string fileName, string cultureCode, IEnumerable<DtoExportPatientData> patientsWithTests, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        if (messagingService == null)
            throw new ArgumentNullException(nameof(messagingService));

        var totalSuccessful = true;

        // Each lookup is called even after an earlier one fails, because &= evaluates its right
        // side anyway; every failing lookup therefore gets a chance to add its own message before
        // the method gives up.
        var (nurseryTypeSuccessful, nurseryTypeIdToCodeMap) = _hiTrackExportDataAccessService.RetrieveNurseryTypeMap(messagingService);
        // A lookup counts as failed if it reports failure or returns a null map, so the later code
        // can index every map without null checks.
        totalSuccessful &= nurseryTypeSuccessful && nurseryTypeIdToCodeMap != null;

        var (raceTypeSuccessful, raceTypeIdToCodeMap) = _hiTrackExportDataAccessService.RetrieveRaceTypeMap(messagingService);
        totalSuccessful &= raceTypeSuccessful && raceTypeIdToCodeMap != null;

        var (audiologistSuccessful, audiologistIdToCodeMap) = _hiTrackExportDataAccessService.RetrieveAudiologistMap(messagingService);
        totalSuccessful &= audiologistSuccessful && audiologistIdToCodeMap != null;

        var (pediatricianSuccessful, pediatricianIdToCodeMap) = _hiTrackExportDataAccessService.RetrievePediatricianMap(messagingService);
        totalSuccessful &= pediatricianSuccessful && pediatricianIdToCodeMap != null;

        var (facilitySuccessful, facilityIdToCodeMap) = _hiTrackExportDataAccessService.RetrieveFacilityMap(messagingService);
        totalSuccessful &= facilitySuccessful && facilityIdToCodeMap != null;

        var (locationSuccessfil, locationIdToCodeMap) = _hiTrackExportDataAccessService.RetrieveLocationTypeMap(messagingService);
        totalSuccessful &= locationSuccessfil && locationIdToCodeMap != null;

        var (userSuccessful, userIdToCodeMap) = _hiTrackExportDataAccessService.RetrieveUserMap(messagingService);
        totalSuccessful &= userSuccessful && userIdToCodeMap != null;

        var (riskSuccessful, riskIdToCodeMap) = _hiTrackExportDataAccessService.RetrieveRiskMap(messagingService);
        totalSuccessful &= riskSuccessful && riskIdToCodeMap != null;

        // Translations
        var (riskTranslationsSuccessful, riskTranslations) = _hiTrackExportDataAccessService.RetrieveRiskTranslations(cultureCode, messagingService);
        totalSuccessful &= riskTranslationsSuccessful && riskTranslations != null;

        var (commentTranslationsSuccessful, predefinedCommentTranslations) = _hiTrackExportDataAccessService.RetrievePredefinedCommentTranslations(cultureCode, messagingService);
        totalSuccessful &= commentTranslationsSuccessful && predefinedCommentTranslations != null;

        // All ten tables must load; one failure aborts before the output file is created.
        if (!totalSuccessful)
            return (false, -1, -1, -1);

        // Trackers for exported data
        var exportedPatients = new Dictionary<Guid, DateTime>();
        var exportedTests = new Dictionary<Guid, DateTime>();

        // Counts rows actually written, which includes single marked patient rows as well as one
        // row per test.
        var exportedRecordCount = 0;

        // Disposing the writer at the end of this block closes the file before the exported items
        // are marked.
        using (var streamWriter = _provideCsvStreamWriterService.ProvideWriter())
        {
            streamWriter.Options.LineFeed = "\r\n"; // Windows
            streamWriter.Options.EndOfFileMarker = "\u001A"; // chr(26)
            streamWriter.Options.QuotationMark = "\"";
            // With an empty replacement, quote characters inside a value are presumably dropped
            // rather than escaped.
            streamWriter.Options.QuotationMarkReplacement = string.Empty;
            streamWriter.Options.CreateFileHeader = false;
            streamWriter.Options.Append = false;
            streamWriter.Options.UnquoteQuotationMark = true;
            streamWriter.Options.QuoteEmptyStrings = false;
            streamWriter.Options.Separator = ",";
            // ASCII output means any character outside that range cannot be written as-is; the
            // encoder's replacement applies to such names and notes.
            streamWriter.Options.Encoding = System.Text.Encoding.ASCII;

            // The file name must be set before Open, which uses it to create the file.
            streamWriter.CurrentFileName = fileName;
            streamWriter.Open();

            // Nothing runs yet: GenerateRecordStream is an iterator, so transformation,
            // per-patient skipping and the filling of exportedPatients and exportedTests all
            // happen while the loop below pulls records.
            var exportStream = GenerateRecordStream(patientsWithTests, exportedPatients, exportedTests, nurseryTypeIdToCodeMap, raceTypeIdToCodeMap, audiologistIdToCodeMap, pediatricianIdToCodeMap, facilityIdToCodeMap, locationIdToCodeMap, userIdToCodeMap, riskIdToCodeMap, riskTranslations, predefinedCommentTranslations, messagingService);

            // Each pulled record is written at once, so a patient's rows reach the file before the
            // next patient is transformed.
            foreach (var record in exportStream)
            {
                streamWriter.Write(record);
                ++exportedRecordCount;
            }
        }

        // The same characteristics object used to retrieve the data is used here, so retrieval and
        // marking refer to the same export signature. Only patients and tests that were fully
        // transformed appear in the dictionaries.
        var (successful, messageId) = _exportSupporter.MarkAsExported(HiTrackExportCharacteristics, exportedPatients, exportedTests);
        if (!successful)
        {
            _logger.Warning($"HiTrack: Failed to mark exported data as exported. Error code: {messageId}.");
            var errorMessage = string.Format(Resources.HiTrack_ExportMarkFailure ?? "{0}", messageId);
            messagingService.Add(HiTrackDataExchangeMessageCategory.ExportMarkFailure, errorMessage);
        }

        // Counts come from the dictionary sizes, so each patient and test Id counts once.
        return (true, exportedRecordCount, exportedPatients.Count, exportedTests.Count);
    }

    /// <summary>
    /// Describes this export to the export supporter: its signature, the three selections it
    /// accepts, which new or changed data counts, and which patient and test parts to include.
    /// ExportAsync casts the configured selection to ExportSelection before passing it alongside.
    /// </summary>
    private static readonly ExportCharacteristics HiTrackExportCharacteristics = new(
        Signatures.DataExchangeHiTrackCsv,
        new List<ExportSelection>() { ExportSelection.AllPatientsAndTests, ExportSelection.ChangedPatientsAndTests, ExportSelection.SelectedPatientsAndTests },
        ExportRelevantData.NewPatients | ExportRelevantData.ChangedPatients | ExportRelevantData.NewTests | ExportRelevantData.ChangedTests,
        ExportRelevantPatientParts.PatientContact | ExportRelevantPatientParts.MotherContact | ExportRelevantPatientParts.MotherAddress |
        ExportRelevantPatientParts.CaregiverContact | ExportRelevantPatientParts.CaregiverAddress | ExportRelevantPatientParts.RiskIndicatorAssociations |
        ExportRelevantPatientParts.PredefinedCommentAssociations | ExportRelevantPatientParts.FreeTextComments,
        ExportRelevantTestParts.Test | ExportRelevantTestParts.PredefinedCommentAssociations | ExportRelevantTestParts.FreeTextComments);

    /// <summary>
    /// Lazily yields one record per special patient or one per test, skipping patients that fail.
    /// As a side effect it adds each emitted patient Id and test detail Id to the trackers, with
    /// their latest modification dates. Because of that, the trackers are only complete after full
    /// enumeration.
    /// </summary>
    private IEnumerable<HiTrackTest> GenerateRecordStream(IEnumerable<DtoExportPatientData> patientsWithTests, IDictionary<Guid, DateTime> exportedPatients, IDictionary<Guid, DateTime> exportedTests,
                                                            IReadOnlyDictionary<Guid, string> nurseryTypeIdToCodeMap, IReadOnlyDictionary<Guid, string> raceTypeIdToCodeMap, IReadOnlyDictionary<Guid, string> audiologistIdToCodeMap, IReadOnlyDictionary<Guid, string> pediatricianIdToCodeMap, IReadOnlyDictionary<Guid, string> facilityIdToCodeMap,
                                                            IReadOnlyDictionary<Guid, string> locationIdToCodeMap, IReadOnlyDictionary<Guid, string> userIdToCodeMap, IReadOnlyDictionary<Guid, string> riskIdToCodeMap, IReadOnlyDictionary<Guid, string> riskTranslations, IReadOnlyDictionary<Guid, string> predefinedCommentTranslations, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        // A null sequence produces an informational message and an empty stream, so the file is
        // still created but holds only what the writer adds on close.
        if (patientsWithTests == null)
        {
            _logger.Info("HiTrack: Nothing to export.");
            messagingService.Add(HiTrackDataExchangeMessageCategory.Information, Resources.HiTrack_NothingToExport);
            yield break;
        }

        foreach (var dtoPatientInformation in patientsWithTests)
        {
            // Null entries are dropped silently; a missing Patient is logged and reported as
            // skipped.
            if (dtoPatientInformation == null)
                continue;

            var patient = dtoPatientInformation.Patient;
            if (patient == null)
            {
                _logger.Error("Could not load patient. Skipping.");
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportPatientSkipped, null);
                continue;
            }

            var patientId = patient.Id;

            // Materialized once, so the Any check and the per-test loop use the same list.
            var tests = dtoPatientInformation.Tests?.ToList() ?? new List<AudiologyTestInformation>();

            // Built before the branch, so both the special-patient path and the per-test path
            // start from the same patient-level record.
            var hiTrackPatientData = TransformPatient(dtoPatientInformation, patient, nurseryTypeIdToCodeMap, raceTypeIdToCodeMap, pediatricianIdToCodeMap, facilityIdToCodeMap, riskIdToCodeMap, riskTranslations, predefinedCommentTranslations);

            // Deceased, refused or test-less patients produce exactly one row. A deceased or
            // refused patient with tests still takes this path, so their tests are not exported or
            // tracked.
            if (IsPatientDeceased(patient) || IsScreeningRefused(patient) || !tests.Any())
            {
                try
                {
                    // May query stored tests; an exception there skips only this patient, which is
                    // then neither written nor tracked.
                    HandleSpecialPatient(patient, hiTrackPatientData);
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Could not load test data of a patient ('{patient.PatientRecordNumber}'/'{patientId}'). Skipping.");
                    messagingService.Add(HiTrackDataExchangeMessageCategory.ExportPatientSkipped, null);
                    continue;
                }

                // Dictionary.Add throws on a duplicate patient Id, which escapes the iterator and
                // ends the export through ExportAsync's catch.
                exportedPatients.Add(patientId, dtoPatientInformation.MaxLastPatientModificationDate);
                yield return hiTrackPatientData;
            }
            else
            {
                // Either all tests of the patient convert or none are used; a failure yields null
                // lists and false.
                var (transformedAudiologyTests, patientTestsLatestModificationDates, successful) = TransformPatientWithTests(dtoPatientInformation, hiTrackPatientData, tests, dtoPatientInformation.MaxLastTestsModificationDateDictionary, audiologistIdToCodeMap, facilityIdToCodeMap, locationIdToCodeMap, userIdToCodeMap, predefinedCommentTranslations, messagingService);

                // Skipped patients are not tracked, so they stay unmarked and can be picked up by
                // a later export of changed data.
                if (!successful)
                {
                    _logger.Warning($"Skipping patient ('{patient.PatientRecordNumber}'/'{patientId}') ...");
                    var message = string.Format(Resources.HiTrackExporter_SkippingPatient ?? "{0}/{1}", patient.PatientRecordNumber, patientId);
                    messagingService.Add(HiTrackDataExchangeMessageCategory.ExportPatientSkipped, message);
                    continue;
                }

                // Tests are tracked before their rows are yielded; a duplicate test detail Id
                // across patients makes Add throw here.
                foreach (var (testId, dateTime) in patientTestsLatestModificationDates ?? new Dictionary<Guid, DateTime>())
                    exportedTests.Add(testId, dateTime);
                exportedPatients.Add(patientId, dtoPatientInformation.MaxLastPatientModificationDate);

                // Null checks keep the loop going if a list or entry is missing, though the
                // success path always returns a non-null list.
                foreach (var transformedAudiologyTest in transformedAudiologyTests ?? new List<HiTrackTest>())
                {
                    if (transformedAudiologyTest != null)
                        yield return transformedAudiologyTest;
                }
            }
        }
    }

    /// <summary>
    /// Writes one marker into both ears' OAE result fields. Deceased wins over refused, which wins
    /// over missed; a patient who is none of these keeps an unmarked row.
    /// </summary>
    private void HandleSpecialPatient(Patient patient, HiTrackTest record)
    {
        if (IsPatientDeceased(patient))
        {
            // The deceased timestamp becomes both OAE test times.
            MarkTest(record, "D", patient.DeceasedTimeStamp);
        }
        else if (IsScreeningRefused(patient))
        {
            // Uses the record's DateOfBirth, which stays unset if the patient had no contact data.
            MarkTest(record, "R", record.DateOfBirth);
        }
        else
        {
            // Checks the stored tests through the test service by patient Id, not the DTO list, so
            // a patient whose stored tests were left out of this export's data gets no "M" marker.
            var hasTests = _loadPatientAudiologyTestService.LoadByPatientId(patient.Id).Any();
            if (IsPatientMissed(patient, hasTests))
                MarkTest(record, "M", patient.DischargeTimeStamp);
        }
    }

    /// <summary>
    /// Missed means discharged with no stored tests; without a discharge timestamp the patient gets
    /// no marker.
    /// </summary>
    private static bool IsPatientMissed(Patient patient, bool hasTests)
    {
        return (patient.DischargeTimeStamp != null) && !hasTests;
    }

    private static bool IsScreeningRefused(Patient patient)
    {
        return patient.ScreeningConsent == ScreeningConsentType.No;
    }

    private static bool IsPatientDeceased(Patient patient)
    {
        return patient.DeceasedTimeStamp != null;
    }

    /// <summary>
    /// Clones the patient record once per test and fills in that test's fields and comments. It
    /// returns the rows, a map from test detail Id to its latest modification date, and a success
    /// flag. Any failing test, or any exception, fails the whole patient.
    /// </summary>
    private (List<HiTrackTest>, Dictionary<Guid, DateTime>, bool) TransformPatientWithTests(DtoExportPatientData dtoPatientExportData, HiTrackTest hiTrackPatientData, List<AudiologyTestInformation> testsToExport, Dictionary<Guid, DateTime> testToExportLatestModificationDates, IReadOnlyDictionary<Guid, string> audiologistIdToCodeMap, IReadOnlyDictionary<Guid, string> facilityIdToCodeMap, IReadOnlyDictionary<Guid, string> locationIdToCodeMap, IReadOnlyDictionary<Guid, string> userIdToCodeMap, IReadOnlyDictionary<Guid, string> predefinedCommentTranslations, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        try
        {
            var transformedRecords = new List<HiTrackTest>();
            var exportedTestsDictionary = new Dictionary<Guid, DateTime>();
            // Looked up once per patient, because the audiologist comes from the patient, not from
            // each test.
            var audiologistCode = GetCodeFromMap(dtoPatientExportData.Patient?.AudiologistId, audiologistIdToCodeMap);

            foreach (var exportTest in testsToExport)
            {
                // Each test needs its own row, so patient fields are copied into a fresh record
                // instead of reusing the shared one.
                var record = ClonePatientData(hiTrackPatientData);

                // Comments, tracking and modification dates belong to a test through its
                // TestDetailId, not its Id.
                var testFreeTextComments = dtoPatientExportData.TestFreeTextComments?.Where(ft => (ft != null) && (ft.ReferenceId == exportTest.TestDetailId)).ToList() ?? new List<FreeTextComment>();
                // Only associations whose ReferenceId equals this test's detail Id are kept; null
                // entries are skipped.
                var testPredefinedCommentAssociations = dtoPatientExportData.TestPredefinedCommentAssociations?.Where(pca => (pca != null) && (pca.ReferenceId == exportTest.TestDetailId)).ToList() ?? new List<PredefinedCommentAssociation>();

                // Returning on the first failure discards rows already built for earlier tests of
                // this patient.
                var successful = InjectTest(record, exportTest, testFreeTextComments, testPredefinedCommentAssociations, audiologistCode, facilityIdToCodeMap, locationIdToCodeMap, userIdToCodeMap, predefinedCommentTranslations, messagingService);
                if (!successful)
                    return (null, null, false);

                transformedRecords.Add(record);

                // Tracker for successfully exported tests
                testToExportLatestModificationDates.TryGetValue(exportTest.TestDetailId, out DateTime testLastModificationDate);
                // A missing key and a stored DateTime.MinValue both fall back to Modified, then to
                // Created. Example: no entry and Modified null gives Created.
                if (testLastModificationDate == DateTime.MinValue)
                    testLastModificationDate = exportTest.Modified ?? exportTest.Created;
                // A duplicate TestDetailId within one patient makes Add throw, which the catch
                // below turns into a patient failure.
                exportedTestsDictionary.Add(exportTest.TestDetailId, testLastModificationDate);
            }

            // Success with non-null collections; the caller relies on this to track and emit the
            // rows.
            return (transformedRecords, exportedTestsDictionary, true);
        }
        catch (Exception e)
        {
            // Catches anything from the comment filters, the date lookup or the cloning, and
            // reports the patient record number.
            _logger.Error($"HiTrack: Could not export patient '{dtoPatientExportData.Patient?.PatientRecordNumber}' (internal ID { dtoPatientExportData.Patient?.Id}).", e);
            var message = string.Format(Resources.HiTrackExporter_PatientFailure ?? "{0}", dtoPatientExportData.Patient?.PatientRecordNumber);
            messagingService.Add(HiTrackDataExchangeMessageCategory.ExportPatientFailure, message);
            return (null, null, false);
        }
    }

    /// <summary>
    /// Fills the test-level columns of a cloned row and appends the test's comments. An unsupported
    /// test type or any exception returns false after adding a message. Result fields whose value
    /// cannot be converted are left unset, while the test time is still written.
    /// </summary>
    private bool InjectTest(HiTrackTest record, AudiologyTestInformation audiologyTest, List<FreeTextComment> testFreeTextComments, List<PredefinedCommentAssociation> testPredefinedCommentAssociations, string audiologistCode, IReadOnlyDictionary<Guid, string> facilityIdToCodeMap, IReadOnlyDictionary<Guid, string> locationIdToCodeMap, IReadOnlyDictionary<Guid, string> userIdToCodeMap, IReadOnlyDictionary<Guid, string> predefinedCommentTranslations, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        try
        {
            // Facility and location ids map to codes; unknown or null ids become empty strings.
            record.FacilityCode = GetCodeFromMap(audiologyTest.FacilityId, facilityIdToCodeMap);
            record.InOutPatient = GetCodeFromMap(audiologyTest.FacilityLocationId, locationIdToCodeMap);

            // The stored numeric type is cast to TestType; only the three screening types map to a
            // code.
            var testType = (TestType)audiologyTest.TestType;
            var (testTypeValid, hiTrackTestType) = ConvertToHiTrackTestType(testType);
            // The "{0}/{0:D}" fallback prints the enum name and its number.
            if (!testTypeValid)
            {
                _logger.Error($"HiTrack: Invalid test type {testType} (code {testType:D}) encountered, internal ID {audiologyTest.Id}.");
                var errorMessage = string.Format(Resources.HiTrackExport_InvalidTestType ?? "{0}/{0:D}", testType);
                messagingService.Add(HiTrackDataExchangeMessageCategory.DataCollectionFailure, errorMessage);
                return false;
            }

            record.TestType = hiTrackTestType;
            var testTime = audiologyTest.TestDate;
            var testObject = (TestObject)audiologyTest.TestObject;
            var userId = GetCodeFromMap(audiologyTest.UserAccountId, userIdToCodeMap);

            // Both OAE types fill the OAE columns; the test object decides which ear gets them,
            // and BothEars fills both.
            if (testType == TestType.DpoaeScreening || testType == TestType.TeoaeScreening)
            {
                if (testObject == TestObject.RightEar || testObject == TestObject.BothEars)
                {
                    // Example: Refer becomes "2". A null or unmapped result leaves the result
                    // column unset, but the times and user code are still written.
                    var (successful, oaeResult) = ConvertToHiTrackResultCode(audiologyTest.ERightEarTestResult);
                    if (successful)
                        record.RightEarOaeResult = oaeResult;
                    record.RightEarOaeTestTime = testTime;
                    record.RightEarTestTime = testTime;
                    record.RightEarOaeTestUserCode = userId;
                    // The patient's audiologist code is written only into OAE columns; ABR columns
                    // have no audiologist field here.
                    record.RightEarOaeTestAudologistCode = audiologistCode;
                }

                if (testObject == TestObject.LeftEar || testObject == TestObject.BothEars)
                {
                    var (successful, oaeResult) = ConvertToHiTrackResultCode(audiologyTest.ELeftEarTestResult);
                    if (successful)
                        record.LeftEarOaeResult = oaeResult;
                    record.LeftEarOaeTestTime = testTime;
                    record.LeftEarTestTime = testTime;
                    record.LeftEarOaeTestUserCode = userId;
                    record.LeftEarOaeTestAudologistCode = audiologistCode;
                }
            }

            // ABR tests use the ABR result columns and share the per-ear test time column with
            // OAE.
            if (testType == TestType.AbrScreening)
            {
                if (testObject == TestObject.RightEar || testObject == TestObject.BothEars)
                {
                    // The same result mapping as OAE applies to ABR.
                    var (successful, oaeResult) = ConvertToHiTrackResultCode(audiologyTest.ERightEarTestResult);
                    if (successful)
                        record.RightEarAbrResult = oaeResult;
                    record.RightEarAbrTestResultTime = testTime;
                    record.RightEarTestTime = testTime;
                    record.RightEarAbrTestUserCode = userId;
                }

                if (testObject == TestObject.LeftEar || testObject == TestObject.BothEars)
                {
                    var (successful, oaeResult) = ConvertToHiTrackResultCode(audiologyTest.ELeftEarTestResult);
                    if (successful)
                        record.LeftEarAbrResult = oaeResult;
                    record.LeftEarAbrTestResultTime = testTime;
                    record.LeftEarTestTime = testTime;
                    record.LeftEarAbrTestUserCode = userId;
                }
            }

            // Test comments go first; the notes copied from the patient record are appended after
            // them.
            HandleComments(record, testFreeTextComments, testPredefinedCommentAssociations, predefinedCommentTranslations);
        }
        catch (Exception e)
        {
            _logger.Error(e, "HiTrack: Failure while transforming test data to a record.");
            var errorMessage = string.Format(Resources.HiTrackExport_InjectTestFailure ?? "{0}", e.Message);
            messagingService.Add(HiTrackDataExchangeMessageCategory.DataCollectionFailure, errorMessage);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Overwrites both ears' OAE result and time columns; ABR columns are untouched.
    /// </summary>
    private static void MarkTest(HiTrackTest record, string marker, DateTime? dateTime)
    {
        record.LeftEarOaeResult = marker;
        record.RightEarOaeResult = marker;
        record.RightEarOaeTestTime = dateTime;
        record.LeftEarOaeTestTime = dateTime;
    }

    /// <summary>
    /// Maps Pass, Refer and Incomplete to their output codes; null or any other value returns false
    /// with an empty string.
    /// </summary>
    private static (bool, string) ConvertToHiTrackResultCode(AudiologyTestResult? result)
    {
        if (result.HasValue)
        {
            switch (result)
            {
                case AudiologyTestResult.Pass:
                    return (true, "1");
                case AudiologyTestResult.Refer:
                    return (true, "2");
                case AudiologyTestResult.Incomplete:
                    return (true, "C");
            }
        }

        return (false, string.Empty);
    }

    /// <summary>
    /// Only the three screening types are accepted; any other type makes InjectTest reject the
    /// patient.
    /// </summary>
    private static (bool, string) ConvertToHiTrackTestType(TestType testType)
    {
        switch (testType)
        {
            case TestType.AbrScreening:
                return (true, "A");
            case TestType.DpoaeScreening:
                return (true, "D");
            case TestType.TeoaeScreening:
                return (true, "T");
        }

        return (false, string.Empty);
    }

    /// <summary>
    /// Builds the patient-level row shared by every row of this patient: identifiers, mapped codes,
    /// contacts, addresses, risks and patient comments. Missing DTO parts leave their columns
    /// unset. It reads the settings and record-number service stored by ExportAsync.
    /// </summary>
    private HiTrackTest TransformPatient(DtoExportPatientData dtoPatient, Patient patient, IReadOnlyDictionary<Guid, string> nurseryTypeIdToCodeMap, IReadOnlyDictionary<Guid, string> raceTypeIdToCodeMap, IReadOnlyDictionary<Guid, string> pediatricianIdToCodeMap, IReadOnlyDictionary<Guid, string> facilityIdToCodeMap, IReadOnlyDictionary<Guid, string> riskIdToCodeMap, IReadOnlyDictionary<Guid, string> riskTranslations, IReadOnlyDictionary<Guid, string> predefinedCommentTranslations)
    {
        var formattedPatientRecordNumber = patient.PatientRecordNumber;
        // Both the setting and a resolved formatter are required; otherwise the raw record number
        // is exported.
        if (_hiTrackDataExchangeSettings?.ExportFormattedMedicalRecordNumber ?? false)
        {
            if (_medicalRecordNumberInformationService?.MedicalRecordNumberFormatterService != null)
            {
                formattedPatientRecordNumber = _medicalRecordNumberInformationService?.MedicalRecordNumberFormatterService.Format(formattedPatientRecordNumber);
            }
        }

        // GetCodeFromMap turns unknown ids into empty strings, so these columns are never null.
        var hiTrackPatientData = new HiTrackTest
        {
            MedicalNumber = formattedPatientRecordNumber,
            RegionUniqueIdNumber = patient.HospitalId,
            PediatricianId = GetCodeFromMap(patient.PhysicianId, pediatricianIdToCodeMap),
            HospitalCode = GetCodeFromMap(patient.BirthFacilityId, facilityIdToCodeMap)
        };
        TrySetNurseryType(hiTrackPatientData, patient.NurseryTypeId, nurseryTypeIdToCodeMap);
        TrySetPatientRaceType(hiTrackPatientData, patient.RaceTypeId, raceTypeIdToCodeMap);
        TrySetBirthOrder(hiTrackPatientData, patient.BirthOrder);
        TrySetGestationalAge(hiTrackPatientData, patient.GestationalAge);

        // Patient contact
        var dtoPatientContact = dtoPatient.PatientContact;
        if (dtoPatientContact != null)
        {
            hiTrackPatientData.Lastname = dtoPatientContact.Surname;
            hiTrackPatientData.Firstname = dtoPatientContact.Forename1;
            hiTrackPatientData.DateOfBirth = dtoPatientContact.DateOfBirth;
            // Date and time of birth both come from the same DateOfBirth value; the writer
            // presumably formats them into separate columns.
            hiTrackPatientData.TimeOfBirth = dtoPatientContact.DateOfBirth;
            TrySetGender(hiTrackPatientData, dtoPatientContact.Gender);
            TrySetBirthWeight(hiTrackPatientData, dtoPatientContact.Weight);
        }

        // Mother contact
        var dtoMotherContact = dtoPatient.MotherContact;
        if (dtoMotherContact != null)
        {
            hiTrackPatientData.MotherLastName = dtoMotherContact.Surname;
            hiTrackPatientData.MotherMaidenName = dtoMotherContact.MaidenName;
            hiTrackPatientData.MotherFirstName = dtoMotherContact.Forename1;
            hiTrackPatientData.MotherIdNumber = dtoMotherContact.ExternalIdentifier;
            // Language, ethnicity and education go through helper conversions instead of the
            // lookup maps.
            hiTrackPatientData.MotherLanguageCode = HiTrackHelper.GetHiTrackLanguageIdFromIsoCode(dtoMotherContact.LanguageCode);
            hiTrackPatientData.MotherDateOfBirth = dtoMotherContact.DateOfBirth;
            hiTrackPatientData.MotherEthnicity = HiTrackHelper.GetCodeForEthnicity(dtoMotherContact.Ethnicity);
            hiTrackPatientData.MotherEducation = HiTrackHelper.GetCodeForEducationLevel(dtoMotherContact.EducationLevel);
            TrySetMotherRaceType(hiTrackPatientData, dtoMotherContact.RaceTypeId, raceTypeIdToCodeMap);
        }
        // Address columns are filled separately from the contact, so an address without a contact,
        // or the reverse, is still exported.
        if (dtoPatient.MotherContactAddress != null)
        {
            hiTrackPatientData.MotherAddress1 = dtoPatient.MotherContactAddress.Address1;
            hiTrackPatientData.MotherAddress2 = dtoPatient.MotherContactAddress.Address2;
            hiTrackPatientData.MotherCityTown = dtoPatient.MotherContactAddress.City;
            hiTrackPatientData.MotherZip = dtoPatient.MotherContactAddress.Zip;
            hiTrackPatientData.MotherPhone = dtoPatient.MotherContactAddress.Phone;
            hiTrackPatientData.MotherState = dtoPatient.MotherContactAddress.State;
        }

        // Caregiver contact
        var dtoCaregiverContact = dtoPatient.CaregiverContact;
        if (dtoCaregiverContact != null)
        {
            hiTrackPatientData.AlternateContactLastname = dtoCaregiverContact.Surname;
            hiTrackPatientData.AlternateContactFirstname = dtoCaregiverContact.Forename1;
            hiTrackPatientData.AlternateContactLanguage = HiTrackHelper.GetHiTrackLanguageIdFromIsoCode(dtoCaregiverContact.LanguageCode);
        }
        if (dtoPatient.CaregiverContactAddress != null)
        {
            hiTrackPatientData.AlternateContactAddress1 = dtoPatient.CaregiverContactAddress.Address1;
            hiTrackPatientData.AlternateContactAddress2 = dtoPatient.CaregiverContactAddress.Address2;
            hiTrackPatientData.AlternateContactCity = dtoPatient.CaregiverContactAddress.City;
            hiTrackPatientData.AlternateContactZip = dtoPatient.CaregiverContactAddress.Zip;
            hiTrackPatientData.AlternateContactPhone = dtoPatient.CaregiverContactAddress.Phone;
            hiTrackPatientData.AlternateContactState = dtoPatient.CaregiverContactAddress.State;
        }

        // Null risk collections become empty lists so HandleRisks can iterate without checks.
        HandleRisks(hiTrackPatientData, dtoPatient.PatientRiskIndicators?.ToList() ?? new List<PatientRiskIndicator>(), riskIdToCodeMap, riskTranslations);

        var freeTextComments = dtoPatient.PatientFreeTextComments?.ToList() ?? new List<FreeTextComment>();
        var predefinedCommentAssociations = dtoPatient.PatientPredefinedCommentAssociations?.ToList() ?? new List<PredefinedCommentAssociation>();
        // Runs while Notes is still unset, so the patient row holds only patient comments; test
        // rows later put test comments before these.
        HandleComments(hiTrackPatientData, freeTextComments, predefinedCommentAssociations, predefinedCommentTranslations);

        return hiTrackPatientData;
    }

    /// <summary>
    /// Builds Notes from free-text comments, then predefined comments that have a translation, then
    /// any existing Notes, joined with ",". Predefined comments without a translation are dropped.
    /// Notes is always replaced, even with an empty result.
    /// </summary>
    private void HandleComments(HiTrackTest record, List<FreeTextComment> freeTextComments, List<PredefinedCommentAssociation> predefinedCommentAssociations, IReadOnlyDictionary<Guid, string> predefinedCommentTranslations)
    {
        var notes = new StringBuilder();
        foreach (var freeTextComment in freeTextComments)
        {
            _stringBuilderService.AppendWithSeparator(notes, ",", freeTextComment.Text);
        }

        foreach (var association in predefinedCommentAssociations)
        {
            // Translations are keyed by predefined comment Id in the culture chosen in
            // ExportAsync.
            var hasTranslation = predefinedCommentTranslations.TryGetValue(association.PredefinedCommentId, out string predefinedCommentTranslation);

            if (hasTranslation)
                _stringBuilderService.AppendWithSeparator(notes, ",", predefinedCommentTranslation);
        }

        // Keeping existing notes last is what puts test comments ahead of patient comments on test
        // rows.
        if (!string.IsNullOrWhiteSpace(record.Notes))
        {
            _stringBuilderService.AppendWithSeparator(notes, ",", record.Notes);
        }

        record.Notes = notes.ToString();
    }

    /// <summary>
    /// Sorts each Yes/No risk into a dedicated column, a coded entry in RiskFactorOther, or a
    /// translated entry. Risks with any other value are ignored.
    /// </summary>
    private void HandleRisks(HiTrackTest hiTrackTest, List<PatientRiskIndicator> patientRiskIndicators, IReadOnlyDictionary<Guid, string> riskIdToCodeMap, IReadOnlyDictionary<Guid, string> riskTranslations)
    {
        var otherRisks = new Dictionary<Guid, string>();
        var translatedRisks = new StringBuilder();

        foreach (var risk in patientRiskIndicators)
        {
            // Only No and Yes convert, to "N" and "Y"; a null or other value skips the risk.
            var (riskValue, success) = TryConvertRiskValue(risk.EPatientRiskIndicatorValue);
            if (!success)
                continue;

            var riskId = risk.RiskIndicatorId;
            // An empty mapped code is treated like a missing one.
            var riskIdAvailable = riskIdToCodeMap.TryGetValue(riskId, out string riskCode) && !string.IsNullOrEmpty(riskCode);

            // A registered setter writes the value into its dedicated risk column, so it does not
            // appear in RiskFactorOther.
            if (riskIdAvailable && HiTrackHelper.CodeRiskSetters.TryGetValue(riskCode, out Action<HiTrackTest, string> riskSetter) && riskSetter != null)
            {
                riskSetter(hiTrackTest, riskValue);
            }
            else if (riskIdAvailable && HiTrackHelper.HiTrackOtherRisksCodes.Contains(riskCode))
            {
                _stringBuilderService.AppendFormatWithSeparator(translatedRisks, ",", "{0}={1}", riskCode, riskValue);
            }
            else
            {
                // Keyed by risk Id, so a repeated indicator keeps its last value.
                otherRisks[riskId] = riskValue;
            }
        }

        // Uncoded risks are appended after the coded ones, using the translated text as the key; a
        // risk with no translation is left out.
        foreach (var (riskId, riskValue) in otherRisks)
        {
            var riskTranslationAvailable = riskTranslations.TryGetValue(riskId, out string riskTranslationCode);

            if (riskTranslationAvailable)
                _stringBuilderService.AppendFormatWithSeparator(translatedRisks, ",", "{0}={1}", riskTranslationCode, riskValue);
        }

        // Example: coded "X" with Yes, plus an uncoded risk translated "Y" with No, gives entries
        // "X=Y" then "Y=N" separated by ",".
        hiTrackTest.RiskFactorOther = translatedRisks.ToString();
    }

    /// <summary>
    /// Returns (value, success), in the reverse order of the other converters.
    /// </summary>
    private static (string, bool) TryConvertRiskValue(RiskIndicatorValueType? riskValue)
    {
        if (riskValue != null)
            switch (riskValue)
            {
                case RiskIndicatorValueType.No:
                    return ("N", true);
                case RiskIndicatorValueType.Yes:
                    return ("Y", true);
            }

        return (String.Empty, false);
    }

    /// <summary>
    /// Only Male and Female set a value; null or any other gender leaves Gender unset.
    /// </summary>
    private static void TrySetGender(HiTrackTest hiTrackTest, Gender? gender)
    {
        if (gender == null)
            return;

        switch (gender)
        {
            case Gender.Male:
                hiTrackTest.Gender = "M";
                break;
            case Gender.Female:
                hiTrackTest.Gender = "F";
                break;
        }
    }

    /// <summary>
    /// Returns the mapped code, or an empty string for a null id, a missing key or a blank code; it
    /// never returns null.
    /// </summary>
    private static string GetCodeFromMap(Guid? id, IReadOnlyDictionary<Guid, string> idToCodeMap)
    {
        string code = null;
        if (id != null)
            idToCodeMap.TryGetValue((Guid)id, out code);

        if (!string.IsNullOrWhiteSpace(code))
            return code;

        return string.Empty;
    }

    /// <summary>
    /// Sets the weight only when the string parses as a positive integer. Example: "3250" sets
    /// 3250, while "0", "-5", "3.2" or null leave it unset.
    /// </summary>
    private static void TrySetBirthWeight(HiTrackTest hiTrackTest, string patientWeight)
    {
        _ = int.TryParse(patientWeight, out int parsedPatientWeight);

        if (parsedPatientWeight > 0)
            hiTrackTest.BirthWeight = parsedPatientWeight;
    }

    /// <summary>
    /// A null age leaves the existing value untouched.
    /// </summary>
    private static void TrySetGestationalAge(HiTrackTest hiTrackTest, int? gestationalAge)
    {
        if (gestationalAge == null)
            return;

        hiTrackTest.GestationalAge = gestationalAge;
    }

    /// <summary>
    /// The birth order string goes into MultipleBirthCode as-is when not empty.
    /// </summary>
    private static void TrySetBirthOrder(HiTrackTest hiTrackTest, string birthOrder)
    {
        if (string.IsNullOrEmpty(birthOrder))
            return;

        hiTrackTest.MultipleBirthCode = birthOrder;
    }

    /// <summary>
    /// Shared by patient and mother race; a null id or missing key returns false with a null code.
    /// </summary>
    private static bool TryGetRaceTypeCode(Guid? raceTypeId, IReadOnlyDictionary<Guid, string> raceTypeIdToCodeMap, out string code)
    {
        if (raceTypeId != null)
            return raceTypeIdToCodeMap.TryGetValue((Guid)raceTypeId, out code);
        code = null;
        return false;
    }

    /// <summary>
    /// The race column is left unset when no code is found.
    /// </summary>
    private static void TrySetPatientRaceType(HiTrackTest hiTrackTest, Guid? raceTypeId, IReadOnlyDictionary<Guid, string> raceTypeIdToCodeMap)
    {
        if (TryGetRaceTypeCode(raceTypeId, raceTypeIdToCodeMap, out string code))
        {
            hiTrackTest.Race = code;
        }
    }

    private static void TrySetMotherRaceType(HiTrackTest hiTrackTest, Guid? raceTypeId, IReadOnlyDictionary<Guid, string> raceTypeIdToCodeMap)
    {
        if (TryGetRaceTypeCode(raceTypeId, raceTypeIdToCodeMap, out string code))
        {
            hiTrackTest.MotherRace = code;
        }
    }

    /// <summary>
    /// A nursery type without a mapped code leaves the column unset.
    /// </summary>
    private static void TrySetNurseryType(HiTrackTest hiTrackTest, Guid? nurseryTypeId, IReadOnlyDictionary<Guid, string> nurseryTypeIdToCodeMap)
    {
        if (nurseryTypeId != null && nurseryTypeIdToCodeMap.TryGetValue((Guid)nurseryTypeId, out string code))
        {
            hiTrackTest.NurseryType = code;
        }
    }

    /// <summary>
    /// Copies only patient-level columns, so test type, facility, location, per-ear results, times
    /// and user codes start empty on each test row. Any new patient-level column added to
    /// HiTrackTest must also be copied here, or test rows will lose it.
    /// </summary>
    private HiTrackTest ClonePatientData(HiTrackTest source)
    {
        var clone = new HiTrackTest
        {
            MedicalNumber = source.MedicalNumber,
            RegionUniqueIdNumber = source.RegionUniqueIdNumber,
            PediatricianId = source.PediatricianId,
            HospitalCode = source.HospitalCode,
            Lastname = source.Lastname,
            Firstname = source.Firstname,
            DateOfBirth = source.DateOfBirth,
            TimeOfBirth = source.TimeOfBirth,
            MotherLastName = source.MotherLastName,
            MotherMaidenName = source.MotherMaidenName,
            MotherFirstName = source.MotherFirstName,
            MotherIdNumber = source.MotherIdNumber,
            MotherLanguageCode = source.MotherLanguageCode,
            MotherDateOfBirth = source.MotherDateOfBirth,
            MotherEthnicity = source.MotherEthnicity,
            MotherEducation = source.MotherEducation,
            MotherAddress1 = source.MotherAddress1,
            MotherAddress2 = source.MotherAddress2,
            MotherCityTown = source.MotherCityTown,
            MotherZip = source.MotherZip,
            MotherPhone = source.MotherPhone,
            MotherState = source.MotherState,
            AlternateContactLastname = source.AlternateContactLastname,
            AlternateContactFirstname = source.AlternateContactFirstname,
            AlternateContactLanguage = source.AlternateContactLanguage,
            AlternateContactAddress1 = source.AlternateContactAddress1,
            AlternateContactAddress2 = source.AlternateContactAddress2,
            AlternateContactCity = source.AlternateContactCity,
            AlternateContactZip = source.AlternateContactZip,
            AlternateContactPhone = source.AlternateContactPhone,
            AlternateContactState = source.AlternateContactState,
            Gender = source.Gender,
            NurseryType = source.NurseryType,
            Race = source.Race,
            MultipleBirthCode = source.MultipleBirthCode,
            GestationalAge = source.GestationalAge,
            BirthWeight = source.BirthWeight,
            MotherRace = source.MotherRace,
            RiskFactorFamilyHistory = source.RiskFactorFamilyHistory,
            RiskFactorLowBirthWeight = source.RiskFactorLowBirthWeight,
            RiskFactorBacterialMeningitis = source.RiskFactorBacterialMeningitis,
            RiskFactorOtotoxicMedication = source.RiskFactorOtotoxicMedication,
            RiskFactorHyperbilirubinemia = source.RiskFactorHyperbilirubinemia,
            RiskFactorCongenitalInfection = source.RiskFactorCongenitalInfection,
            RiskFactorCranioFacialAnomalies = source.RiskFactorCranioFacialAnomalies,
            RiskFactorMechanicalVentilation = source.RiskFactorMechanicalVentilation,
            RiskFactorAbnormalApgarScores = source.RiskFactorAbnormalApgarScores,
            RiskFactorNicu = source.RiskFactorNicu,
            RiskFactorCaregiverConcern = source.RiskFactorCaregiverConcern,
            RiskFactorHeadTrauma = source.RiskFactorHeadTrauma,
            RiskFactorEffusion = source.RiskFactorEffusion,
            RiskFactorProgressiveHearingLoss = source.RiskFactorProgressiveHearingLoss,
            RiskFactorEcmo = source.RiskFactorEcmo,
            RiskFactorPhysicalFindings = source.RiskFactorPhysicalFindings,
            RiskFactorOther = source.RiskFactorOther,
            Notes = source.Notes
        };

        // The clone is a new object, so filling test columns does not change the shared patient
        // record.
        return clone;
    }
}
