/*
 * Runs one import from a setting's directory and returns the summary state together with the
 * import's summary data. The kinds run in a fixed order because the patient import takes the
 * pediatrician, audiologist, nursery type, race type and hospital maps built before it, each from
 * its file or else from the database. A SHA-256 checksum per kind, stored under the matching
 * preset's id, decides with the skip flag whether a file is read again. Messages go to one
 * container created for the source id, and their categories decide between Ok and WithProblems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Configuration;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer;

/// <summary>
/// Imports the files of a setting's import directory: the pick lists first (pediatricians,
/// audiologists, screeners, nursery types, race types, hospitals), then the patients, who are
/// linked to the pick-list entries by their codes. Each kind is read from "&lt;kind&gt;.txt", e.g.
/// "Patients.txt", and only when the setting's pick-list selection holds it (no selection holds
/// all). A kind whose file is missing, or unchanged since the last import when files already
/// imported are skipped, takes its entries from the database instead.
/// </summary>
internal class HiTrackImportService : IHiTrackImportService
{
    /// <summary>
    /// The selection used when the setting has no pick-list selection; it holds every kind,
    /// patients included.
    /// </summary>
    private const HiTrackImportKind AllKinds = HiTrackImportKind.Pediatricians | HiTrackImportKind.Audiologists | HiTrackImportKind.Screeners |
                                               HiTrackImportKind.NurseryTypes | HiTrackImportKind.RaceTypes | HiTrackImportKind.Hospitals |
                                               HiTrackImportKind.Patients;

    // Messages that leave the import done, but with problems.
    private static readonly HashSet<HiTrackDataExchangeMessageCategory> ProblemCategories =
    [
        HiTrackDataExchangeMessageCategory.ConfigurationInvalid, HiTrackDataExchangeMessageCategory.DefaultUserProfileMissing,
        HiTrackDataExchangeMessageCategory.DuplicateCodeInDatabase, HiTrackDataExchangeMessageCategory.DuplicateCodeInImport,
        HiTrackDataExchangeMessageCategory.SingleImportFailure, HiTrackDataExchangeMessageCategory.DataCollectionFailure,
        HiTrackDataExchangeMessageCategory.SingleDeactivationFailure, HiTrackDataExchangeMessageCategory.LoginNamesAlreadyExist,
        HiTrackDataExchangeMessageCategory.ImportPatientSkipped,
    ];

    private readonly ILogger _logger;
    private readonly IMessagingContainerManagerService _containerManagerService;
    private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
    private readonly IHiTrackConfigurationService _hiTrackConfigurationService;
    private readonly ILoadDataExchangeConfigurationService _loadDataExchangeConfigurationService;
    private readonly ISaveDataExchangeConfigurationPresetService _saveDataExchangeConfigurationPresetService;
    private readonly IEntitySerializationProviderService<string> _serializationProviderService;
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
    private readonly IImportHiTrackContactTypesService _importContactTypesService;
    private readonly IImportHiTrackScreenersService _importScreenersService;
    private readonly IImportHiTrackNurseryTypesService _importNurseryTypesService;
    private readonly IImportHiTrackRaceTypesService _importRaceTypesService;
    private readonly IImportHiTrackHospitalsService _importHospitalsService;
    private readonly IImportHiTrackPatientsService _importPatientsService;

    public HiTrackImportService(ILogFactoryService logFactoryService,
                                IMessagingContainerManagerService containerManagerService,
                                IProvideFileSystemOperationsService fileSystemOperationsService,
                                IHiTrackConfigurationService hiTrackConfigurationService,
                                ILoadDataExchangeConfigurationService loadDataExchangeConfigurationService,
                                ISaveDataExchangeConfigurationPresetService saveDataExchangeConfigurationPresetService,
                                IEntitySerializationProviderService<string> serializationProviderService,
                                ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
                                IImportHiTrackContactTypesService importContactTypesService,
                                IImportHiTrackScreenersService importScreenersService,
                                IImportHiTrackNurseryTypesService importNurseryTypesService,
                                IImportHiTrackRaceTypesService importRaceTypesService,
                                IImportHiTrackHospitalsService importHospitalsService,
                                IImportHiTrackPatientsService importPatientsService)
    {
        // The log factory is only used to create the logger below and is not kept.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
        _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
        _hiTrackConfigurationService = hiTrackConfigurationService ?? throw new ArgumentNullException(nameof(hiTrackConfigurationService));
        _loadDataExchangeConfigurationService = loadDataExchangeConfigurationService ?? throw new ArgumentNullException(nameof(loadDataExchangeConfigurationService));
        _saveDataExchangeConfigurationPresetService = saveDataExchangeConfigurationPresetService ?? throw new ArgumentNullException(nameof(saveDataExchangeConfigurationPresetService));
        _serializationProviderService = serializationProviderService ?? throw new ArgumentNullException(nameof(serializationProviderService));
        _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
        _importContactTypesService = importContactTypesService ?? throw new ArgumentNullException(nameof(importContactTypesService));
        _importScreenersService = importScreenersService ?? throw new ArgumentNullException(nameof(importScreenersService));
        _importNurseryTypesService = importNurseryTypesService ?? throw new ArgumentNullException(nameof(importNurseryTypesService));
        _importRaceTypesService = importRaceTypesService ?? throw new ArgumentNullException(nameof(importRaceTypesService));
        _importHospitalsService = importHospitalsService ?? throw new ArgumentNullException(nameof(importHospitalsService));
        _importPatientsService = importPatientsService ?? throw new ArgumentNullException(nameof(importPatientsService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Runs the import synchronously on the caller's thread and wraps the result in a completed
    /// task; cancellation is checked only once, before the import starts.
    /// </summary>
    public Task<(HiTrackDataExchangeSummary Summary, HiTrackImportSummaryData ImportSummaryData)> ImportAsync(HiTrackConfigurationSetting setting, Guid messageContainerSourceId, bool skipAlreadyImportedFiles, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult(Import(setting, messageContainerSourceId, skipAlreadyImportedFiles));
    }

    /// <summary>
    /// Returns WithErrors for a missing directory, a failed hospital or patient import, or an
    /// exception. Otherwise it returns WithProblems if any collected message has a category in
    /// ProblemCategories, and Ok if none does.
    /// </summary>
    public (HiTrackDataExchangeSummary Summary, HiTrackImportSummaryData ImportSummaryData) Import(HiTrackConfigurationSetting setting, Guid messageContainerSourceId, bool skipAlreadyImportedFiles)
    {
        // Every message of this run, including those the import services add, goes to this one
        // container.
        var messagingService = _containerManagerService.CreateMessageContainer<HiTrackDataExchangeMessageCategory>(messageContainerSourceId);
        var summaryData = new HiTrackImportSummaryData();

        var importDirectory = setting.ImportDirectory;
        // A blank or missing directory ends the run before any checksum is loaded or stored, and
        // it is marked as a configuration error.
        if (string.IsNullOrWhiteSpace(importDirectory) || !_fileSystemOperationsService.DoesFolderExist(importDirectory))
        {
            _logger.Error("HiTrack: Configured import directory '{0}' does not exist.", importDirectory);
            messagingService.Add(HiTrackDataExchangeMessageCategory.ImportDirectoryDoesNotExist, importDirectory);
            summaryData.IsConfigurationError = true;
            return (HiTrackDataExchangeSummary.WithErrors, summaryData);
        }

        try
        {
            // The preset that holds the setting keeps its checksums and takes back a changed setting.
            var preset = _loadDataExchangeConfigurationService.LoadByType<HiTrackConfigurationSetting>(Signatures.DataExchangeHiTrackCsv)
                .FirstOrDefault(p => string.Equals(p.Item2?.ImportDirectory, importDirectory, StringComparison.OrdinalIgnoreCase)).Item1;
            // preset is null when no loaded setting has the same import directory, compared
            // ignoring case, because FirstOrDefault then yields a default tuple. settingId then
            // falls back to Guid.Empty, and the checksums are kept under that key.
            var settingId = preset?.Id ?? Guid.Empty;
            var storedCheckSums = _hiTrackConfigurationService.LoadCheckSums(settingId);
            // A copy of the stored checksums, so kinds not imported in this run keep their stored
            // checksum when the dictionary is written back.
            var newCheckSums = new Dictionary<HiTrackImportKind, string>(storedCheckSums);
            // The stored selection is cast to the flags enum. For example, Hospitals | Patients
            // imports only those two files, and every other kind comes from the database.
            var selection = setting.PickListImportSelection.HasValue ? (HiTrackImportKind)setting.PickListImportSelection.Value : AllKinds;

            // Gives the file of a kind that is to be imported, or null.
            string? FileToImport(HiTrackImportKind kind)
            {
                // A kind outside the selection gets no message; a missing file gets one.
                if ((selection & kind) == 0)
                    return null;

                // The file name is the enum member's name, so NurseryTypes reads
                // "NurseryTypes.txt" in the import directory.
                var fileName = Path.Combine(importDirectory, $"{kind}.txt");
                if (!_fileSystemOperationsService.DoesFileExist(fileName))
                {
                    messagingService.Add(HiTrackDataExchangeMessageCategory.FileDoesNotExist, fileName);
                    return null;
                }

                // The whole file is hashed even when skipping is off, because the new checksum is
                // recorded in either case.
                var checkSum = ComputeCheckSum(fileName);
                // A file is skipped only when skipping is on and a checksum for this kind was
                // stored and equals the new one. A kind with no stored checksum is always
                // imported.
                if (skipAlreadyImportedFiles && storedCheckSums.TryGetValue(kind, out var storedCheckSum) && storedCheckSum == checkSum)
                {
                    messagingService.Add(HiTrackDataExchangeMessageCategory.SkippingImportBecauseChecksum, fileName);
                    return null;
                }

                // The checksum is recorded before the import runs; KeepStoredCheckSum undoes this
                // for a hospital or patient import that fails.
                newCheckSums[kind] = checkSum;
                return fileName;
            }

            // A file whose import failed keeps the checksum stored before, so it is imported again
            // once the cause is mended.
            void KeepStoredCheckSum(HiTrackImportKind kind)
            {
                // If no checksum was stored before, the entry is removed so the next run imports
                // the file even with skipping on.
                if (storedCheckSums.TryGetValue(kind, out var storedCheckSum))
                    newCheckSums[kind] = storedCheckSum;
                else
                    newCheckSums.Remove(kind);
            }

            // Masks out Patients. For example, a selection of Patients alone gives false, and
            // IsPickListDataImported then stays null.
            var pickListsDue = (selection & ~HiTrackImportKind.Patients) != 0;
            var pickListImported = false;
            var good = true;

            var file = FileToImport(HiTrackImportKind.Pediatricians);
            // pickListImported becomes true if at least one pick-list file was read.
            pickListImported |= file != null;
            // Either way the result is the pediatrician map that the patient import later uses to
            // link patients by code.
            var pediatricians = file != null
                ? _importContactTypesService.ImportPediatricians(file, messagingService)
                : _importContactTypesService.RetrievePediatricians(messagingService).RemoteChanges;

            file = FileToImport(HiTrackImportKind.Audiologists);
            pickListImported |= file != null;
            var audiologists = file != null
                ? _importContactTypesService.ImportAudiologists(file, messagingService)
                : _importContactTypesService.RetrieveAudiologists(messagingService).RemoteChanges;

            // The screener import returns no map, since patients are not linked to screeners. Its
            // outcome changes neither good nor the stored checksum.
            file = FileToImport(HiTrackImportKind.Screeners);
            if (file != null)
            {
                pickListImported = true;
                // The language is null when no common system configuration is loaded.
                var language = _loadCommonSystemConfigurationService.Load()?.SystemLanguage;
                _importScreenersService.ImportScreeners(file, setting.DefaultPassword, setting.DefaultProfileId, language, messageContainerSourceId, out var usersChanged);
                // Changed users mark the summary for a device sync and add a reminder message.
                if (usersChanged)
                {
                    summaryData.IsDeviceSyncRecommended = true;
                    messagingService.Add(HiTrackDataExchangeMessageCategory.SyncReminder);
                }
            }

            file = FileToImport(HiTrackImportKind.NurseryTypes);
            pickListImported |= file != null;
            var nurseryTypes = file != null
                ? _importNurseryTypesService.ImportNurseryTypes(file, messagingService)
                : _importNurseryTypesService.RetrieveNurseryTypes(messagingService).RemoteChanges;

            file = FileToImport(HiTrackImportKind.RaceTypes);
            pickListImported |= file != null;
            var raceTypes = file != null
                ? _importRaceTypesService.ImportRaceTypes(file, messagingService)
                : _importRaceTypesService.RetrieveRaceTypes(messagingService).RemoteChanges;

            Dictionary<string, Facility> hospitals;
            file = FileToImport(HiTrackImportKind.Hospitals);
            if (file != null)
            {
                pickListImported = true;
                (var hospitalsImported, hospitals) = _importHospitalsService.ImportHospitals(file, setting, out var settingChanged, messagingService);
                good &= hospitalsImported;
                if (!hospitalsImported)
                    KeepStoredCheckSum(HiTrackImportKind.Hospitals);
                // The changed setting is saved back only when a preset holds it; without a preset,
                // the change lasts only for this run.
                if (settingChanged && preset != null)
                {
                    // The default site made by the import is kept, so the next import uses it again.
                    preset.ConfigurationBlob = _serializationProviderService.Serialize(setting);
                    _saveDataExchangeConfigurationPresetService.UpdateDataExchangeConfigurationPreset(preset);
                }
            }
            else
            {
                hospitals = _importHospitalsService.RetrieveHospitals(messagingService);
            }

            // Assigned only when some pick list was selected, so null means no pick list was due
            // and false means none was read.
            if (pickListsDue)
                summaryData.IsPickListDataImported = pickListImported;

            // Patients come last because they are linked through the five maps built above.
            file = FileToImport(HiTrackImportKind.Patients);
            if (file != null)
            {
                var patientsImported = _importPatientsService.ImportPatients(file, pediatricians, audiologists, nurseryTypes, raceTypes, hospitals, messagingService);
                good &= patientsImported;
                if (!patientsImported)
                    KeepStoredCheckSum(HiTrackImportKind.Patients);
            }

            // Checksums are stored even when the hospital or patient import failed, since those
            // kinds already hold their previous checksum. An exception before this line stores
            // nothing.
            _hiTrackConfigurationService.StoreCheckSums(settingId, newCheckSums);

            // Errors take precedence over problems: a failed import gives WithErrors whatever the
            // messages are.
            if (!good)
                return (HiTrackDataExchangeSummary.WithErrors, summaryData);

            return messagingService.Any(m => ProblemCategories.Contains(m.Key))
                ? (HiTrackDataExchangeSummary.WithProblems, summaryData)
                : (HiTrackDataExchangeSummary.Ok, summaryData);
        }
        catch (Exception e)
        {
            // The exception's message is added for the user. Checksums recorded so far in this run
            // are dropped, so the next run compares against the previously stored ones.
            _logger.Error(e, "HiTrack: Failure while importing from '{0}'.", importDirectory);
            messagingService.Add(HiTrackDataExchangeMessageCategory.ImportFailure, e.Message);
            return (HiTrackDataExchangeSummary.WithErrors, summaryData);
        }
    }

    /// <summary>
    /// Returns the SHA-256 hash of the file's content as 64 uppercase hexadecimal characters. For
    /// example, the bytes AB 01 become "AB-01" from BitConverter and then "AB01".
    /// </summary>
    private static string ComputeCheckSum(string fileName)
    {
        using var stream = File.OpenRead(fileName);
        using var sha256 = SHA256.Create();
        return BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", string.Empty);
    }
}
