/*
 * Reads a HiTrack CSV export of screening test records and turns each record into a patient in the
 * patient-management module. It either creates a new patient or updates one found by medical
 * record number. ImportPatients first checks that every risk code the HiTrack helper requires has
 * a matching risk indicator, then streams the file record by record. For each record,
 * TransformPatient copies demographic, contact, mother, caregiver, test-derived and risk data onto
 * a new or loaded DTO and reports whether anything changed. Only new or changed patients are
 * saved, and overall risk evaluation then runs for new patients or those whose risks changed. A
 * per-call cache keyed by medical record number lets later rows with the same number update the
 * DTO already handled, and a lazily resolved formatter normalizes the numbers.
 */
using System.Collections.ObjectModel;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.FacilityManagement.Model;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.Stream;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer;

/// <summary>
/// Class ImportHiTrackPatients.
/// </summary>
/// <seealso cref="QuareVel.DataExchange.HiTrack.Csv.Services.Importer.HiTrackImportBase" />
/// <seealso cref="QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import.IImportHiTrackPatientsService" />
internal class ImportHiTrackPatientsService : HiTrackImportBase, IImportHiTrackPatientsService
{
    #region Fields

    /// <summary>
    /// Guards the one-time setup in Initialize so that concurrent imports resolve the medical
    /// record number service only once.
    /// </summary>
    private readonly object                                        _initializationLocker = new ();
    private readonly ITypeResolverService                          _typeResolverService;
    private readonly ILoadRiskIndicatorListService                 _loadRiskIndicatorService;
    private readonly ISearchPatientsService                        _searchPatientsService;
    private readonly IEvaluateOverallPatientRiskIndicatorService   _evaluateOverallPatientRiskIndicatorService;
    private readonly ILoadDtoPatientInformationService             _loadDtoPatientInformationService;
    private readonly ISaveDtoPatientInformationService             _saveDtoPatientInformationService;
    private readonly IAddPatientWithScreeningInformationService    _addPatientWithScreeningInformationService;
    private readonly IProvidePatientScreeningInformationFactoryService _createPatientScreeningInformationService;
    private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _loadMedicalRecordNumberConfigurationService;
    /// <summary>
    /// Becomes true only after the medical record number service has been resolved. It is read
    /// without the lock as a fast path and checked again under the lock.
    /// </summary>
    private          bool                                          _isInitialized;
    /// <summary>
    /// Resolved in Initialize from the configured medical record type. It may stay null, in which
    /// case ImportPatients falls back to the trimmed raw number.
    /// </summary>
    private          IMedicalRecordNumberInformationService        _medicalRecordNumberInformationService;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportHiTrackPatientsService"/> class.
    /// </summary>
    public ImportHiTrackPatientsService(ILogFactoryService                          logFactoryService,
                                        ITypeResolverService                        typeResolverService,
                                        ILoadDtoPatientInformationService           loadDtoPatientInformationService,
                                        ISaveDtoPatientInformationService           saveDtoPatientInformationService,
                                        IAddPatientWithScreeningInformationService  addPatientWithScreeningInformationService,
                                        IProvidePatientScreeningInformationFactoryService createPatientScreeningInformationService,
                                        ILoadRiskIndicatorListService               loadRiskIndicatorService,
                                        ISearchPatientsService                      searchPatientsService,
                                        IEvaluateOverallPatientRiskIndicatorService evaluateOverallPatientRiskIndicatorService,
                                        ILoadConfigurationService<MedicalRecordNumberConfiguration> loadMedicalRecordNumberConfigurationService,
                                        IProvideEntityInformationService            entityInformationProviderService,
                                        IProvideFileSystemOperationsService         fileSystemOperationsService,
                                        IProvideDateTimeInformation                 dateTimeInformationService)
        : base(logFactoryService,
               entityInformationProviderService,
               fileSystemOperationsService,
               dateTimeInformationService)
    {
        // Each dependency kept by this class is checked here, so a missing one fails at
        // construction. The logging, entity, file system and date-time services go to the base
        // class instead.
        _typeResolverService               = typeResolverService               ?? throw new ArgumentNullException(nameof(typeResolverService));
        _loadRiskIndicatorService          = loadRiskIndicatorService          ?? throw new ArgumentNullException(nameof(loadRiskIndicatorService));
        _searchPatientsService             = searchPatientsService             ?? throw new ArgumentNullException(nameof(searchPatientsService));
        _evaluateOverallPatientRiskIndicatorService = evaluateOverallPatientRiskIndicatorService ?? throw new ArgumentNullException(nameof(evaluateOverallPatientRiskIndicatorService));
        _loadDtoPatientInformationService  = loadDtoPatientInformationService  ?? throw new ArgumentNullException(nameof(loadDtoPatientInformationService));
        _saveDtoPatientInformationService  = saveDtoPatientInformationService  ?? throw new ArgumentNullException(nameof(saveDtoPatientInformationService));
        _addPatientWithScreeningInformationService = addPatientWithScreeningInformationService ?? throw new ArgumentNullException(nameof(addPatientWithScreeningInformationService));
        _createPatientScreeningInformationService  = createPatientScreeningInformationService  ?? throw new ArgumentNullException(nameof(createPatientScreeningInformationService));
        _loadMedicalRecordNumberConfigurationService  = loadMedicalRecordNumberConfigurationService  ?? throw new ArgumentNullException(nameof(loadMedicalRecordNumberConfigurationService));
    }

    #region Interface IImportHiTrackPatientsService

    /// <summary>
    /// Imports the patients from the specified file.
    /// </summary>
    /// <param name="fileName">The name of the file to parse.</param>
    /// <param name="pediatricians">Dictionary of Pediatricians, where the items are stored by their HiTrack ID.</param>
    /// <param name="audiologists">Dictionary of audiologists, where the items are stored by their HiTrack ID.</param>
    /// <param name="nurseryTypes">Dictionary of NurseryTypes, where the items are stored by their HiTrack ID.</param>
    /// <param name="raceTypes">The dictionary of race types, where the items are stored by their HiTrack ID.</param>
    /// <param name="hospitals">Dictionary of hospitals from FacilityManagement module, where the items are stored by their HiTrack ID.</param>
    /// <param name="messagingService">Instance of messaging service where the messages can be stored.</param>
    /// <returns><c>true</c> if all data were imported, <c>false</c> otherwise.</returns>
    public bool ImportPatients(string                                                                fileName,
                               IReadOnlyDictionary<string, ContactStuff>                             pediatricians,
                               IReadOnlyDictionary<string, ContactStuff>                             audiologists,
                               IReadOnlyDictionary<string, NurseryType>                              nurseryTypes,
                               IReadOnlyDictionary<string, RaceType>                                 raceTypes,
                               IReadOnlyDictionary<string, Facility>                                 hospitals,
                               IMessagingService<HiTrackDataExchangeMessageCategory>                 messagingService)
    {
        // Runs before anything reads _medicalRecordNumberInformationService. After the first call
        // it returns at once, so calling it on every import costs nothing.
        Initialize();

        // The outer try only logs and rethrows. Failures of a single record are caught inside the
        // loop, so one bad row does not stop the file.
        try
        {
            // The type name for the risk-factor import kind is the label used in every per-record
            // failure message below.
            string typeName = HiTrackHelper.GetTypeName(HiTrackImportKind.RiskFactors);

            // Check required risk indicators
            var riskCodeToIdMap = new Dictionary<string, Guid>();

            // Loads the system's risk indicator list, passing false through as given, so that
            // HiTrack risk codes can be mapped to indicator IDs.
            var dtoRiskIndicators = _loadRiskIndicatorService.Load(false);

            var riskIndicators = dtoRiskIndicators
                .Select(dto => dto.RiskIndicator)
                .ToList();
            // Builds the map from normalized risk code to indicator ID. Null entries and codes
            // that normalize to blank are skipped, and when two indicators share a normalized code
            // the later one wins.
            foreach (var riskIndicator in riskIndicators)
            {
                if (riskIndicator == null)
                {
                    continue;
                }

                // Codes are normalized with the same helper used for the codes parsed from the
                // file, so both sides of each lookup are in the same form.
                string normalized = HiTrackHelper.NormalizeRiskCode(riskIndicator.Code);
                
                if (string.IsNullOrWhiteSpace(normalized))
                {
                    continue;
                }

                riskCodeToIdMap[normalized] = riskIndicator.Id;
            }

            // Compute the missing required codes
            var requiredCodes = new HashSet<string>(HiTrackHelper.CodeRiskGetters.Keys);

            // The required set is every main-risk key plus every other-risk code; removing the
            // codes already mapped leaves only the missing ones. For example, required codes {A,
            // B, C} with mapped codes {A, C} leave {B}, so missingCount becomes 1.
            requiredCodes.UnionWith(HiTrackHelper.HiTrackOtherRisksCodes);
            requiredCodes.ExceptWith(riskCodeToIdMap.Keys);

            int missingCount = 0;
            // Each missing code is logged on its own line, while the user gets a single message
            // with the total count.
            foreach (var code in requiredCodes)
            {
                ++missingCount;
                Logger.Warning("HiTrack risk indicator '{0}' is required but missing.", code);
            }
            // Any missing required indicator stops the whole import before the file is opened and
            // returns false. No patient is touched in that case.
            if (missingCount > 0)
            {
                // If the resource text is null, the bare placeholder "{0}" is used so the message
                // still contains the count.
                var formatHiTrackPickListImporter_MissingRiskIndicators = string.Format(QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources.HiTrackPickListImporter_MissingRiskIndicators ?? "{0}",
                                                                                   missingCount);
                messagingService.Add(HiTrackDataExchangeMessageCategory.MissingRiskIndicators,
                                     formatHiTrackPickListImporter_MissingRiskIndicators);

                return false;
            }

            // Split up the data stream in individual patients and migrate them
            var dtoCache = new Dictionary<string, Dto.PatientManagement.DtoPatientInformation>();
            // The reader yields one HiTrackTest per CSV record and reads the file as ASCII. It is
            // disposed when the loop ends or an exception escapes.
            using (var dataStream = new CsvStreamReader<HiTrackTest>(LogFactoryService,
                                                                     FileSystemOperationsService,
                                                                     EntityInformationProviderService,
                                                                     fileName,
                                                                     System.Text.Encoding.ASCII))
            {
                // The end-of-file marker is assigned before Open so that it is in effect for the
                // whole read.
                dataStream.EndOfFileMarker = "\x1A";
                dataStream.Open();

                // Null records are skipped. Each remaining record is handled in its own try, so an
                // exception only reports that record.
                foreach (var hiTrackTest in dataStream)
                {
                    if (hiTrackTest == null)
                    {
                        continue;
                    }

                    // Get the medical record number
                    string rawMedicalRecordNumber = hiTrackTest.MedicalNumber?.Trim();
                    // The configured formatter normalizes the trimmed number. If the service or
                    // formatter is null, or Normalize returns null, the trimmed raw value is used
                    // instead. The record is then updated so that TransformPatient stores the
                    // normalized number on new patients.
                    string medicalRecordNumber    = _medicalRecordNumberInformationService?.MedicalRecordNumberFormatterService?.Normalize(rawMedicalRecordNumber)
                                                 ?? rawMedicalRecordNumber;

                    // And set it
                    hiTrackTest.MedicalNumber = medicalRecordNumber;

                    // From here on, any exception, including one from the search, load or save
                    // services, is caught per record and reported as a single import failure.
                    try
                    {
                        // Do not check for empty medical record number; because they simply have to be created ...
                        if (string.IsNullOrEmpty(medicalRecordNumber) && 
                            string.IsNullOrEmpty(hiTrackTest.Lastname))
                        {
                            // A record is dropped only when it has no medical record number, no
                            // last name and no date of birth. Any one of these is enough to import
                            // it, so a record without a number still creates a new patient.
                            if (!hiTrackTest.DateOfBirth.HasValue)
                            {
                                continue;
                            }
                        }

                        // Get it from the cache first
                        Dto.PatientManagement.DtoPatientInformation existingDtoPatient = null;
                        // foundInCache is true only when the number is non-empty and not yet in
                        // dtoCache, which means the database must be searched. When the number is
                        // already cached, TryGetValue returns the DTO from the earlier row, and
                        // that DTO is updated directly instead of being reloaded. An empty number
                        // leaves existingDtoPatient null, so such rows always create a new patient
                        // and are never cached.
                        bool foundInCache = !string.IsNullOrEmpty(medicalRecordNumber) &&
                                            !dtoCache.TryGetValue(medicalRecordNumber, out existingDtoPatient);

                        if (foundInCache)
                        {
                            // Resets the out value so that the database path below starts with no
                            // existing patient.
                            existingDtoPatient = null;

                            // Count any existing patients with that medical record number
                            var dtoSearchResults = _searchPatientsService.SearchByMedicalRecordNumber(medicalRecordNumber);
                            // A failed search skips this record with a message carrying the
                            // service's message ID, and the import continues with the next row.
                            if (!dtoSearchResults.IsOperationSuccessful)
                            {
                                Logger.Error($"Failure {dtoSearchResults.MessageId} while importing patient '{rawMedicalRecordNumber}'.");
                                string formatHiTrackPickListImporter_SingleImportFailure = FormatWithText(QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources.HiTrackPickListImporter_SingleImportFailure,
                                                                                                          typeName,
                                                                                                          rawMedicalRecordNumber,
                                                                                                          Convert.ToString(dtoSearchResults.MessageId));
                                messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure,
                                                     formatHiTrackPickListImporter_SingleImportFailure);
                                continue;
                            }
                            // DefaultIfEmpty turns an empty result into a single Guid.Empty, which
                            // the filter then removes, so no match gives a count of zero. Any
                            // Guid.Empty inside real results is dropped as well.
                            var existingPatientIds = dtoSearchResults.Values.DefaultIfEmpty().Where(x => x != Guid.Empty).ToList();
                            int numExistingPatients = existingPatientIds.Count;

                            // A number matching two or more patients is never merged into either
                            // of them; the record is skipped and reported.
                            if (numExistingPatients > 1)
                            {
                                Logger.Warning("There is more than one patient with medical record number '" + medicalRecordNumber + "'. Skipping record ...");
                                var formatHiTrackPickListImporter_SkippingPatientDuplicateMrn = string.Format(QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources.HiTrackPickListImporter_SkippingPatientDuplicateMrn,
                                                                                                              rawMedicalRecordNumber);
                                messagingService.Add(HiTrackDataExchangeMessageCategory.ImportPatientSkipped,
                                                     formatHiTrackPickListImporter_SkippingPatientDuplicateMrn);
                                continue;
                            }

                            // Exactly one match loads that patient's full DTO. Zero matches leave
                            // existingDtoPatient null, so TransformPatient creates a new patient.
                            if (numExistingPatients == 1)
                            {
                                Guid patientId = existingPatientIds.Single();

                                var dtoPatientsResults = _loadDtoPatientInformationService.LoadByIds(new[] { patientId });

                                var patientsResults = dtoPatientsResults?.Entities;
                                // A null response, null entities or an unsuccessful operation all
                                // skip the record. messageId can be null when the response itself
                                // is null.
                                if (patientsResults == null || !dtoPatientsResults.IsOperationSuccessful)
                                {
                                    var messageId = dtoPatientsResults?.MessageId;

                                    Logger.Error($"Error loading patient '{medicalRecordNumber}' (internal ID '{patientId}'): {messageId}");
                                    var formatHiTrackPickListImporter_SingleImportFailure = string.Format(QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources.HiTrackPickListImporter_SingleImportFailure,
                                                                                                          typeName,
                                                                                                          rawMedicalRecordNumber,
                                                                                                          messageId);
                                    messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure,
                                                         formatHiTrackPickListImporter_SingleImportFailure);
                                    continue;
                                }

                                // Single throws if the load returned no entity or more than one,
                                // and that exception is caught below as a per-record failure.
                                existingDtoPatient = patientsResults.Single();
                            }
                        }

                        // TransformPatient changes and returns the DTO. It also reports whether
                        // the patient is new, changed or untouched, and whether any risk indicator
                        // changed.
                        var (dtoPatient, modificationState, risksModified) = TransformPatient(hiTrackTest,
                                                                                              existingDtoPatient,
                                                                                              pediatricians,
                                                                                              audiologists,
                                                                                              nurseryTypes,
                                                                                              raceTypes,
                                                                                              hospitals,
                                                                                              riskCodeToIdMap);

                        // Store it
                        bool canCache = true;
                        // NotModified records are neither saved nor re-evaluated, although they
                        // can still be cached below.
                        if (modificationState != ModificationState.NotModified)
                        {
                            bool isCreated = (modificationState == ModificationState.Created);
                            Dto.DtoBusinessEntity dtoResult;

                            // A new patient is added together with screening information freshly
                            // created for its new ID. An existing patient is saved through the DTO
                            // save service.
                            if (isCreated)
                            {
                                var patientScreeningInformation = _createPatientScreeningInformationService.Create(dtoPatient.Patient.Id);
                                dtoResult = _addPatientWithScreeningInformationService.Add(dtoPatient, patientScreeningInformation);
                            }
                            else
                            {
                                dtoResult = _saveDtoPatientInformationService.Save(dtoPatient);
                            }

                            // A failed save keeps the DTO out of the cache. A later row with the
                            // same number therefore searches the database again instead of reusing
                            // the unsaved DTO.
                            if (!dtoResult.IsOperationSuccessful)
                            {
                                canCache = false;

                                var opText = isCreated ? "creating" : "updating";
                                Logger.Error($"Error {dtoResult.MessageId} while {opText} patient '{medicalRecordNumber}'.");
                                var formatHiTrackPickListImporter_SingleImportFailure = string.Format(QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources.HiTrackPickListImporter_SingleImportFailure,
                                                                                                      typeName,
                                                                                                      rawMedicalRecordNumber,
                                                                                                      dtoResult.MessageId);
                                messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure,
                                                     formatHiTrackPickListImporter_SingleImportFailure);
                            }
                            else if (isCreated || risksModified)
                            {
                                // Overall risk evaluation runs only after a successful save, and
                                // only for new patients or when a risk indicator was added or
                                // changed. Its result is not checked here.
                                UpdatePatientRiskInformation(dtoPatient.Patient.Id);
                            }
                        }

                        // Only DTOs that took the database path and did not fail to save enter the
                        // cache. DTOs already taken from the cache are not added again, which also
                        // keeps Add from meeting a duplicate key.
                        if (foundInCache && canCache)
                        {
                            dtoCache.Add(medicalRecordNumber, dtoPatient);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The log entry uses the normalized number, while the user message uses
                        // the raw number from the file, as the other failure messages do.
                        Logger.Error(ex, "Failure while importing patient '{0}'.",
                                     medicalRecordNumber);
                        var formatHiTrackPickListImporter_SingleImportFailure = FormatWithException(QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources.HiTrackPickListImporter_SingleImportFailure,
                                                                                               typeName,
                                                                                               rawMedicalRecordNumber,
                                                                                               ex);
                        messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure,
                                             formatHiTrackPickListImporter_SingleImportFailure);
                    }
                }
            }

            // True is returned once the whole file has been read, even if individual records were
            // skipped or failed. Those cases are reported only through messagingService.
            return true;
        }
        catch (Exception ex)
        {
            // File-level failures, such as errors while opening or reading the stream, are logged
            // with the file name and rethrown to the caller.
            Logger.Error(ex, "Failure while importing patients from {0}.",
                         fileName);
            throw;
        }
    }
    #endregion

    /// <summary>
    /// Asks the risk evaluation service to recompute the overall risk for one patient and returns
    /// whether that succeeded. If the service throws, the exception is logged and false is returned
    /// instead.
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
            Logger.Error(ex, "Could not update patient risk information, ID {0}.",
                         patientId);
        }
        return false;
    }

    /// <summary>
    /// Transforms a <see cref="HiTrackTest"/> into a <see cref="DtoPatient"/>.
    /// </summary>
    /// <param name="hiTrackTest">The HiTrack record.</param>
    /// <param name="existingDtoPatient">The existing patient in the system, if available.</param>
    /// <param name="pediatricians">Dictionary of Pediatricians, where the items are stored by their HiTrack ID.</param>
    /// <param name="audiologists">Dictionary of audiologists, where the items are stored by their HiTrack ID.</param>
    /// <param name="nurseryTypes">Dictionary of NurseryTypes, where the items are stored by their HiTrack ID.</param>
    /// <param name="raceTypes">The dictionary of race types, where the items are stored by their HiTrack ID.</param>
    /// <param name="hospitals">Dictionary of hospitals from FacilityManagement module, where the items are stored by their HiTrack ID.</param>
    /// <param name="riskCodeToIdMap">Dictionary of risk codes to their internal database identifiers.</param>
    /// <returns>The transformed patient.</returns>
    private (Dto.PatientManagement.DtoPatientInformation DtoPatient, ModificationState ModificationState, bool RisksModified) TransformPatient(HiTrackTest                              hiTrackTest,
                                                                                                                                            Dto.PatientManagement.DtoPatientInformation       existingDtoPatient,
                                                                                                                                            IReadOnlyDictionary<string, ContactStuff>          pediatricians,
                                                                                                                                            IReadOnlyDictionary<string, ContactStuff>          audiologists,
                                                                                                                                            IReadOnlyDictionary<string, NurseryType>           nurseryTypes,
                                                                                                                                            IReadOnlyDictionary<string, RaceType>              raceTypes,
                                                                                                                                            IReadOnlyDictionary<string, Facility>              hospitals,
                                                                                                                                            Dictionary<string, Guid>                          riskCodeToIdMap)
    {
        // One timestamp is taken per record and used both for a new patient's Created value and
        // for every risk indicator created for it, so the two match.
        var now = DateTimeInformationService.Now;

        // A DTO without a Patient is treated as absent, so a new patient is built even when a DTO
        // was passed in.
        var patientExisted = (existingDtoPatient?.Patient != null);
        QuareVel.PatientManagement.Model.Patient existingPatient = null;
        if (!patientExisted)
        {
            // Identity fields are set only when the patient is created: a new ID, the normalized
            // number, and birth order and hospital ID from the record, with blank text stored as
            // null. Existing patients keep these values even if the file differs.
            existingPatient = new QuareVel.PatientManagement.Model.Patient
            {
                Id                 = Guid.NewGuid(),
                PatientRecordNumber = hiTrackTest.MedicalNumber,
                BirthOrder         = ConvertToNullIfEmpty(hiTrackTest.MultipleBirthCode),
                HospitalId         = ConvertToNullIfEmpty(hiTrackTest.RegionUniqueIdNumber),
                PatientType        = PatientType.ManagedByTrackingSystem,
                Created            = now
            };
        }

        Dto.PatientManagement.DtoPatientInformation dtoPatient;
        if (!patientExisted)
        {
            dtoPatient = new Dto.PatientManagement.DtoPatientInformation { Patient = existingPatient };
        }
        else
        {
            existingPatient = existingDtoPatient.Patient;
            dtoPatient      = existingDtoPatient;
        }
        // The patient ID is read after both branches, so risk indicators are linked to either the
        // new or the loaded patient.
        var patientId = existingPatient.Id;

        bool patientModified = false;

        // Each lookup normalizes the raw code with a fixed pattern before searching the table
        // passed in by the caller. A code that is not found, or that maps to null, leaves the
        // current value untouched rather than clearing it.
        if (raceTypes.TryGetValue(hiTrackTest.Race.GetNormalizedStringContent("{0:00}"),
                                     out var raceType) && raceType != null)
        {
            if (existingPatient.RaceTypeId == null || existingPatient.RaceTypeId.Value != raceType.Id)
            {
                existingPatient.RaceTypeId = raceType.Id;
                patientModified            = true;
            }
        }

        // Nursery type uses a one-digit pattern. As with race, only a missing or different ID
        // counts as a change.
        if (nurseryTypes.TryGetValue(hiTrackTest.NurseryType.GetNormalizedStringContent("{0:0}"),
                                        out var nurseryType) && nurseryType != null)
        {
            if (existingPatient.NurseryTypeId == null || existingPatient.NurseryTypeId.Value != nurseryType.Id)
            {
                existingPatient.NurseryTypeId = nurseryType.Id;
                patientModified               = true;
            }
        }

        // The hospital code sets BirthFacilityId, which is separate from the HospitalId copied
        // from the region field at creation.
        if (hospitals.TryGetValue(hiTrackTest.HospitalCode.GetNormalizedStringContent("{0:000}"),
                                     out var hospital) && hospital != null)
        {
            if (existingPatient.BirthFacilityId == null || existingPatient.BirthFacilityId.Value != hospital.Id)
            {
                existingPatient.BirthFacilityId = hospital.Id;
                patientModified                 = true;
            }
        }

        // The stored physician ID is the ContactId under the pediatrician's ContactType, not the
        // key of the pediatricians table.
        if (pediatricians.TryGetValue(hiTrackTest.PediatricianId.GetNormalizedStringContent("{0:0000}"),
                                         out var pediatrician) && pediatrician != null)
        {
            if (existingPatient.PhysicianId == null || existingPatient.PhysicianId.Value != pediatrician.ContactType.ContactId)
            {
                existingPatient.PhysicianId = pediatrician.ContactType.ContactId;
                patientModified             = true;
            }
        }

        // The left-ear OAE audiologist takes priority. The right-ear code is tried only when the
        // left one is not found in the table.
        if (!TrySetAudiologist(existingPatient, hiTrackTest.LeftEarOaeTestAudologistCode, audiologists, ref patientModified))
        {
            TrySetAudiologist(existingPatient, hiTrackTest.RightEarOaeTestAudologistCode, audiologists, ref patientModified);
        }

        // Gestational age is accepted only from 1 to 99. Zero, negative values, 100 and above, or
        // a missing value leave the stored age as it is.
        if (hiTrackTest.GestationalAge.HasValue && 0 < hiTrackTest.GestationalAge.Value && hiTrackTest.GestationalAge.Value < 100)
        {
            if (existingPatient.GestationalAge != hiTrackTest.GestationalAge.Value)
            {
                existingPatient.GestationalAge = hiTrackTest.GestationalAge.Value;
                patientModified                = true;
            }
        }

        // Derives the deceased and discharge timestamps and the screening consent from the OAE
        // result codes and test times of both ears.
        HandleSpecialTestResults(existingPatient,
                                 hiTrackTest.LeftEarOaeResult,
                                 hiTrackTest.RightEarOaeResult,
                                 hiTrackTest.LeftEarOaeTestTime,
                                 hiTrackTest.RightEarOaeTestTime,
                                 ref patientModified);

        // Patient contact
        HandleContact(dtoPatient,
                      hiTrackTest,
                      ref patientModified);

        // Mother
        HandleMother(dtoPatient,
                     hiTrackTest,
                     raceTypes,
                     ref patientModified);

        // Caregiver
        HandleCaregiver(dtoPatient,
                        hiTrackTest,
                        ref patientModified);

        // Risks
        bool risksModified = false;
        // Risk changes get their own flag because the caller uses it to decide whether to
        // re-evaluate risk. They also count as a change to the patient.
        HandleRisks(dtoPatient,
                    patientId,
                    hiTrackTest,
                    riskCodeToIdMap,
                    now,
                    ref risksModified);
        patientModified |= risksModified;

        // A new patient is always Created, whatever was filled in. An existing patient is Modified
        // only if some step set patientModified.
        ModificationState modificationState = patientExisted 
                                            ? (patientModified ? ModificationState.Modified : ModificationState.NotModified)
                                            : ModificationState.Created;

        return (dtoPatient,
                modificationState,
                risksModified);
    }

    /// <summary>
    /// Trims the text and maps null, empty or whitespace-only input to null, so blank CSV fields
    /// compare equal to absent values. For example, " Smith " becomes "Smith" and "   " becomes
    /// null.
    /// </summary>
    private static string ConvertToNullIfEmpty(string text)
    {
        if (text == null)
        {
            return null;
        }
        string result = text.Trim();
        if (string.IsNullOrEmpty(result))
        {
            return null;
        }

        return result;
    }

    /// <summary>
    /// Handles the patient contact.
    /// </summary>
    /// <param name="dtoPatient">The patient read from the database.</param>
    /// <param name="hiTrackTest">The HiTrack dataset.</param>
    /// <param name="modified">A value indicating whether anything has been modified.</param>
    private static void HandleContact(Dto.PatientManagement.DtoPatientInformation dtoPatient,
                                      HiTrackTest            hiTrackTest,
                                      ref bool               modified)
    {
        // A missing patient contact is created and counts as a change, even if every imported
        // field turns out to be blank.
        var personContact = dtoPatient.PatientContact;
        if (personContact == null)
        {
            personContact = new Contact();
            dtoPatient.PatientContact = personContact;
            modified = true;
        }

        // Names and birth date go through UpdateField, with blank names already turned into null,
        // and its result is written back to the contact.
        personContact.Forename1  = UpdateField(personContact.Forename1, ConvertToNullIfEmpty(hiTrackTest.Firstname),   ref modified);
        personContact.Surname    = UpdateField(personContact.Surname, ConvertToNullIfEmpty(hiTrackTest.Lastname),      ref modified);
        personContact.DateOfBirth = UpdateField(personContact.DateOfBirth, hiTrackTest.DateOfBirth,         ref modified);

        // Gender is overwritten only by a recognized code. An unrecognized or empty code never
        // clears a stored gender.
        var convertedGender = ConvertGender(hiTrackTest.Gender);
        if (convertedGender.HasValue)
        {
            if (personContact.Gender != convertedGender.Value)
            {
                personContact.Gender = convertedGender;
                modified             = true;
            }
        }
        
        // Birth weight is stored as text via Convert.ToString and is only touched when the record
        // has a value.
        if (hiTrackTest.BirthWeight != null)
        {
            personContact.Weight = UpdateField(personContact.Weight, ConvertToNullIfEmpty(Convert.ToString(hiTrackTest.BirthWeight.Value)),        ref modified);
        }
    }

    /// <summary>
    /// Only the exact upper-case codes "M" and "F" are recognized. Lower case, padded text or null
    /// all give null.
    /// </summary>
    private static QuareVel.PatientManagement.Model.Gender? ConvertGender(string hiTrackGender)
    {
        switch (hiTrackGender)
        {
            case "M":
                return QuareVel.PatientManagement.Model.Gender.Male;
            case "F":
                return QuareVel.PatientManagement.Model.Gender.Female;
            default:
                return null; // unknown
        }
    }

    /// <summary>
    /// Handles the mother.
    /// </summary>
    /// <param name="dtoPatient">The patient read from the database.</param>
    /// <param name="hiTrackTest">The HiTrack dataset.</param>
    /// <param name="raceTypes">The supported race types.</param>
    /// <param name="modified">A value indicating whether anything has been modified.</param>
    private static void HandleMother(Dto.PatientManagement.DtoPatientInformation dtoPatient,
                                     HiTrackTest            hiTrackTest,
                                     IReadOnlyDictionary<string, RaceType> raceTypes,
                                     ref bool               modified)
    {
        // As with the patient contact, a missing mother contact is created and flagged as a change
        // before its fields are filled.
        var personContact = dtoPatient.MotherContact;
        if (personContact == null)
        {
            personContact = new Contact();
            dtoPatient.MotherContact = personContact;
            modified = true;
        }
        personContact.Forename1      = UpdateField(personContact.Forename1, ConvertToNullIfEmpty(hiTrackTest.MotherFirstName), ref modified);
        personContact.Surname       = UpdateField(personContact.Surname, ConvertToNullIfEmpty(hiTrackTest.MotherLastName), ref modified);
        personContact.MaidenName    = UpdateField(personContact.MaidenName, ConvertToNullIfEmpty(hiTrackTest.MotherMaidenName), ref modified);
        personContact.DateOfBirth  = UpdateField(personContact.DateOfBirth, hiTrackTest.MotherDateOfBirth, ref modified);

        // The helper translates the HiTrack language ID to an ISO code, and a blank result is
        // stored as null.
        personContact.LanguageCode = UpdateField(personContact.LanguageCode, ConvertToNullIfEmpty(HiTrackHelper.GetIsoCodeFromHiTrackLanguageId(hiTrackTest.MotherLanguageCode)), ref modified);
        personContact.ExternalIdentifier = UpdateField(personContact.ExternalIdentifier, ConvertToNullIfEmpty(hiTrackTest.MotherIdNumber), ref modified);

        // Mother's race uses the same race table and two-digit pattern as the patient's race.
        // Unknown codes keep the current value.
        if (raceTypes.TryGetValue(hiTrackTest.MotherRace.GetNormalizedStringContent("{0:00}"),
                                     out var raceType) && raceType != null)
        {
            if (personContact.RaceTypeId != raceType.Id)
            {
                personContact.RaceTypeId = raceType.Id;
                modified                 = true;
            }
        }

        // Education level and ethnicity change only when the helper recognizes the code, so an
        // unreadable code keeps the stored value.
        if (HiTrackHelper.TryGetEducationLevelFromCode(hiTrackTest.MotherEducation, out EducationLevel educationLevel))
        {
            if (personContact.EducationLevel != educationLevel)
            {
                personContact.EducationLevel = educationLevel;
                modified                     = true;
            }
        }

        if (HiTrackHelper.TryGetEthnicityFromCode(hiTrackTest.MotherEthnicity, out Ethnicity ethnicity))
        {
            if (personContact.Ethnicity != ethnicity)
            {
                personContact.Ethnicity = ethnicity;
                modified                     = true;
            }
        }

        // The mother's address is created when missing, which also counts as a change, and is then
        // filled field by field.
        var addressContact = dtoPatient.MotherContactAddress;
        if (addressContact == null)
        {
            addressContact = new ContactAddress();
            dtoPatient.MotherContactAddress = addressContact;
            modified = true;
        }
        addressContact.Address1 = UpdateField(addressContact.Address1, ConvertToNullIfEmpty(hiTrackTest.MotherAddress1),   ref modified);
        addressContact.Address2 = UpdateField(addressContact.Address2, ConvertToNullIfEmpty(hiTrackTest.MotherAddress2),   ref modified);
        addressContact.City     = UpdateField(addressContact.City,     ConvertToNullIfEmpty(hiTrackTest.MotherCityTown),     ref modified);
        addressContact.State    = UpdateField(addressContact.State,    ConvertToNullIfEmpty(hiTrackTest.MotherState),        ref modified);
        addressContact.Zip      = UpdateField(addressContact.Zip,      ConvertToNullIfEmpty(hiTrackTest.MotherZip),         ref modified);
        addressContact.Phone    = UpdateField(addressContact.Phone,    ConvertToNullIfEmpty(hiTrackTest.MotherPhone),       ref modified);
        addressContact.State    = UpdateField(addressContact.State,    ConvertToNullIfEmpty(hiTrackTest.MotherState),       ref modified);
    }

    /// <summary>
    /// Handles the caregivers.
    /// </summary>
    /// <param name="dtoPatient">The patient read from the database.</param>
    /// <param name="hiTrackTest">The HiTrack dataset.</param>
    /// <param name="modified">A value indicating whether anything has been modified.</param>
    private static void HandleCaregiver(Dto.PatientManagement.DtoPatientInformation dtoPatient,
                                        HiTrackTest            hiTrackTest,
                                        ref bool               modified)
    {
        // The caregiver contact is filled from the record's alternate-contact fields. It is
        // created and flagged as a change when missing, and only names and language are copied to
        // it.
        var caregiverContact = dtoPatient.CaregiverContact;
        if (caregiverContact == null)
        {
            caregiverContact = new Contact();
            dtoPatient.CaregiverContact = caregiverContact;
            modified = true;
        }
        caregiverContact.Forename1  = UpdateField(caregiverContact.Forename1, ConvertToNullIfEmpty(hiTrackTest.AlternateContactFirstname), ref modified);
        caregiverContact.Surname    = UpdateField(caregiverContact.Surname, ConvertToNullIfEmpty(hiTrackTest.AlternateContactLastname), ref modified);

        caregiverContact.LanguageCode = UpdateField(caregiverContact.LanguageCode, ConvertToNullIfEmpty(HiTrackHelper.GetIsoCodeFromHiTrackLanguageId(hiTrackTest.AlternateContactLanguage)), ref modified);

        // Creating the caregiver address does not set modified by itself. Only the UpdateField
        // calls below can flag changes to it.
        var caregiverContactAddress = dtoPatient.CaregiverContactAddress;
        if (caregiverContactAddress == null)
        {
            caregiverContactAddress = new ContactAddress();
            dtoPatient.CaregiverContactAddress = caregiverContactAddress;
        }

        caregiverContactAddress.Address1 = UpdateField(caregiverContactAddress.Address1, ConvertToNullIfEmpty(hiTrackTest.AlternateContactAddress1), ref modified);
        caregiverContactAddress.Address2 = UpdateField(caregiverContactAddress.Address2, ConvertToNullIfEmpty(hiTrackTest.AlternateContactAddress2), ref modified);
        caregiverContactAddress.City     = UpdateField(caregiverContactAddress.City, ConvertToNullIfEmpty(hiTrackTest.AlternateContactCity), ref modified);
        caregiverContactAddress.State    = UpdateField(caregiverContactAddress.State, ConvertToNullIfEmpty(hiTrackTest.AlternateContactState), ref modified);
        caregiverContactAddress.Zip      = UpdateField(caregiverContactAddress.Zip, ConvertToNullIfEmpty(hiTrackTest.AlternateContactZip), ref modified);
        caregiverContactAddress.Phone    = UpdateField(caregiverContactAddress.Phone, ConvertToNullIfEmpty(hiTrackTest.AlternateContactPhone), ref modified);
        caregiverContactAddress.State    = UpdateField(caregiverContactAddress.State, ConvertToNullIfEmpty(hiTrackTest.AlternateContactState), ref modified);
    }

    /// <summary>
    /// Handles the risks.
    /// </summary>
    /// <param name="dtoPatient">The patient read from the database.</param>
    /// <param name="patientId">The ID of the patient.</param>
    /// <param name="hiTrackTest">The HiTrack dataset.</param>
    /// <param name="riskCodeToIdMap">Dictionary of risk codes to their internal database identifiers.</param>
    /// <param name="now">The current date and time.</param>
    /// <param name="modified">A value indicating whether anything has been modified.</param>
    private static void HandleRisks(Dto.PatientManagement.DtoPatientInformation dtoPatient,
                                    Guid                   patientId,
                                    HiTrackTest            hiTrackTest,
                                    Dictionary<string, Guid> riskCodeToIdMap,
                                    DateTime               now,
                                    ref bool               modified)
    {
        // Copies the current indicators into a new ObservableCollection and puts it on the DTO, so
        // indicators added below end up in what is saved. A null list starts the collection empty.
        var patientRiskIndicators = new ObservableCollection<PatientRiskIndicator>(dtoPatient.PatientRiskIndicators?.ToList() ?? new List<PatientRiskIndicator>());
        dtoPatient.PatientRiskIndicators = patientRiskIndicators;

        // Indexes the indicators present before this record by risk indicator ID, skipping nulls;
        // for a duplicate ID the last one is kept. The map is not updated as indicators are added
        // later.
        var initialRiskIndicatorMap = new Dictionary<Guid, PatientRiskIndicator>();
        foreach (var patientRiskIndicator in patientRiskIndicators)
        {
            if (patientRiskIndicator == null)
            {
                continue;
            }

            initialRiskIndicatorMap[patientRiskIndicator.RiskIndicatorId] = patientRiskIndicator;
        }

        // Main risks, read from dedicated record fields, are handled before the other risks parsed
        // from the combined RiskFactorOther text.
        HandleMainRisks(patientId, hiTrackTest, patientRiskIndicators, initialRiskIndicatorMap, riskCodeToIdMap, now, ref modified);
        HandleOtherRisks(patientId, hiTrackTest.RiskFactorOther, patientRiskIndicators, initialRiskIndicatorMap, riskCodeToIdMap, now, ref modified);
    }

    /// <summary>
    /// Handles the main risks.
    /// </summary>
    /// <param name="patientId">The patient identifier.</param>
    /// <param name="hiTrackTest">The test result.</param>
    /// <param name="patientRiskIndicators">The current risk indicators.</param>
    /// <param name="initialRiskIndicatorMap">Mapped index of <see cref="patientRiskIndicators"/>.</param>
    /// <param name="riskCodeToIdMap">Dictionary of risk codes to their internal database identifiers.</param>
    /// <param name="now">The date and time when the operation was performed.</param>
    /// <param name="modified">A value indicating whether <see cref="patientRiskIndicators"/> was modified or not.</param>
    private static void HandleMainRisks(Guid                          patientId,
                                        HiTrackTest                   hiTrackTest,
                                        ObservableCollection<PatientRiskIndicator> patientRiskIndicators,
                                        IReadOnlyDictionary<Guid, PatientRiskIndicator> initialRiskIndicatorMap,
                                        Dictionary<string, Guid>      riskCodeToIdMap,
                                        DateTime                      now,
                                        ref bool                      modified)
    {
        // Each entry pairs a risk code with a getter that pulls that risk's raw value from the
        // record. Null keys and codes without an indicator ID are skipped, and a null getter
        // yields a null value, which becomes Unknown.
        foreach (var mainRiskCode in HiTrackHelper.CodeRiskGetters)
        {
            var riskKey = mainRiskCode.Key;
            if (riskKey == null)
            {
                continue;
            }

            if (!riskCodeToIdMap.TryGetValue(riskKey, out var riskIndicatorId))
            {
                continue;
            }

            var mainRiskRetriever    = mainRiskCode.Value;
            var hiTrackRiskIndicator = mainRiskRetriever?.Invoke(hiTrackTest);

            AssignRiskIndicatorFromHiTrack(riskIndicatorId,
                                           hiTrackRiskIndicator,
                                           patientId,
                                           patientRiskIndicators,
                                           initialRiskIndicatorMap,
                                           now,
                                           ref modified);
        }

    }

    /// <summary>
    /// Handles the other risks.
    /// </summary>
    /// <param name="patientId">The patient identifier.</param>
    /// <param name="riskFactorOther">Coded risk factor values.</param>
    /// <param name="patientRiskIndicators">The current risk indicators.</param>
    /// <param name="initialRiskIndicatorMap">Mapped index of <see cref="patientRiskIndicators"/>.</param>
    /// <param name="riskCodeToIdMap">Dictionary of risk codes to their internal database identifiers.</param>
    /// <param name="now">The date and time when the operation was performed.</param>
    /// <param name="modified">A value indicating whether <see cref="patientRiskIndicators"/> was modified or not.</param>
    private static void HandleOtherRisks(Guid                          patientId,
                                         string                        riskFactorOther,
                                         ObservableCollection<PatientRiskIndicator> patientRiskIndicators,
                                         IReadOnlyDictionary<Guid, PatientRiskIndicator> initialRiskIndicatorMap, 
                                         Dictionary<string, Guid>      riskCodeToIdMap,
                                         DateTime                      now,
                                         ref bool                      modified)
    {
        // Collects code-to-value pairs from the record's comma-separated text, keeping only codes
        // that appear in the helper's list of other risks.
        var hiTrackOtherRiskDict = new Dictionary<string, string>();

        const char separator = ',';
        string      otherRisksStringToSplit = riskFactorOther ?? string.Empty;

        // A null field is treated as empty text, which splits into one empty piece that is skipped
        // below.
        var otherRisks = otherRisksStringToSplit.Split(separator).ToList() ?? new List<string>();

        foreach (var otherRisk in otherRisks)
        {
            if (string.IsNullOrEmpty(otherRisk))
            {
                continue;
            }

            // Each piece must contain exactly one '='. For example, with K1 and K2 in the helper's
            // list, "K1=Y,K2=n,junk,K3=a=b" keeps K1 and K2 and drops "junk" and "K3=a=b". A code
            // repeated later in the text overwrites its earlier value. Values are not trimmed, so
            // " Y" later converts to Unknown.
            var kvpOtherRisk = otherRisk.Split('=');
            if (kvpOtherRisk == null || kvpOtherRisk.Length != 2)
            {
                continue;
            }

            // The code is normalized with the same helper as the indicator codes, so the
            // membership check and the later lookups use one form.
            string normalizedHiTrackRiskCode = HiTrackHelper.NormalizeRiskCode(kvpOtherRisk[0]);
            if (HiTrackHelper.HiTrackOtherRisksCodes.Contains(normalizedHiTrackRiskCode))
            {
                hiTrackOtherRiskDict[normalizedHiTrackRiskCode] = kvpOtherRisk[1];
            }
        }

        // Process all the other HiTrack risk codes
        foreach (var otherRiskCode in HiTrackHelper.HiTrackOtherRisksCodes)
        {
            // Every known other-risk code is visited, not only those present in the record. An
            // existing indicator for a code absent from the text is therefore set to Unknown.
            if (string.IsNullOrWhiteSpace(otherRiskCode))
            {
                continue;
            }

            // Found a mapping from HiTrack risk code to DB indicator?
            if (!riskCodeToIdMap.TryGetValue(otherRiskCode, out var otherRiskId))
            {
                continue;
            }

            // A code missing from the record leaves value null, which converts to Unknown.
            hiTrackOtherRiskDict.TryGetValue(otherRiskCode, out var value);

            AssignRiskIndicatorFromHiTrack(otherRiskId,
                                            value,
                                            patientId,
                                            patientRiskIndicators,
                                            initialRiskIndicatorMap,
                                            now,
                                            ref modified);
        }
    }

    /// <summary>
    /// Parses a HiTrack risk string and converts it to the related patient risk indicator value.
    /// </summary>
    /// <param name="riskIndicatorId">The risk indicator identifier.</param>
    /// <param name="hiTrackRiskIndicatorValue">Raw risk indicator value from HiTrack.</param>
    /// <param name="patientId">The patient identifier.</param>
    /// <param name="patientRiskIndicators">The current risk indicators.</param>
    /// <param name="initialRiskIndicatorMap">Mapped index of <see cref="patientRiskIndicators"/>.</param>
    /// <param name="now">The date and time when the operation was performed.</param>
    /// <param name="modified">A value indicating whether <see cref="patientRiskIndicators"/> was modified or not.</param>
    private static void AssignRiskIndicatorFromHiTrack(Guid                          riskIndicatorId,
                                                       string                        hiTrackRiskIndicatorValue,
                                                       Guid                          patientId,
                                                       ObservableCollection<PatientRiskIndicator> patientRiskIndicators, 
                                                       IReadOnlyDictionary<Guid, PatientRiskIndicator> initialRiskIndicatorMap,
                                                       DateTime                      now,
                                                       ref bool                      modified)
    {
        // The raw value is converted first. Together with the existing indicator, it decides
        // between doing nothing, creating an indicator and updating one.
        RiskIndicatorValueType newValue = ConvertHiTrackRiskValue(hiTrackRiskIndicatorValue);

        bool riskIndicatorAlreadyPresent = initialRiskIndicatorMap.TryGetValue(riskIndicatorId, out PatientRiskIndicator matchingRiskIndicator);

        // An Unknown value for a risk the patient has no indicator for adds nothing, so blank
        // fields do not create empty indicators.
        if (matchingRiskIndicator == null && newValue == RiskIndicatorValueType.Unknown)
        {
            return;
        }

        // Otherwise a missing indicator is created with the patient ID, risk ID and the record's
        // timestamp. It is added to the DTO's collection, which counts as a change.
        if (!riskIndicatorAlreadyPresent || matchingRiskIndicator == null)
        {
            matchingRiskIndicator = new PatientRiskIndicator
            {
                PatientId        = patientId, 
                RiskIndicatorId  = riskIndicatorId,
                Created          = now
            };
            patientRiskIndicators.Add(matchingRiskIndicator);
            modified = true;
        }

        // The value is written only when it differs, so an existing Yes or No is overwritten with
        // Unknown when the record gives no recognized value. For example, an existing No with a
        // raw value of null becomes Unknown and sets modified.
        if (matchingRiskIndicator.EPatientRiskIndicatorValue != newValue)
        {
            matchingRiskIndicator.EPatientRiskIndicatorValue = newValue;
            modified                   = true;
        }
    }

    /// <summary>
    /// Converts the HiTrack risk value.
    /// </summary>
    /// <param name="hiTrackRiskIndicatorValue">The raw HiTrack risk indicator.</param>
    /// <returns>The risk indicator value.</returns>
    private static RiskIndicatorValueType ConvertHiTrackRiskValue(string hiTrackRiskIndicatorValue)
    {
        // Only the single letters y, Y, n and N are recognized. Null, empty, padded or any other
        // text maps to Unknown.
        switch (hiTrackRiskIndicatorValue)
        {
            case "y":
                return RiskIndicatorValueType.Yes;
            case "Y":
                return RiskIndicatorValueType.Yes;
            case "n":
                return RiskIndicatorValueType.No;
            case "N":
                return RiskIndicatorValueType.No;
            default:
                return RiskIndicatorValueType.Unknown;
        }
    }

    /// <summary>
    /// Handles the special test results.
    /// </summary>
    /// <param name="patient">The patient.</param>
    /// <param name="leftEarOaeResult">The HiTrack left OAE result.</param>
    /// <param name="rightEarOaeResult">The HiTrack right OAE result.</param>
    /// <param name="leftEarOaeTestTime">The time of the left OAE test.</param>
    /// <param name="rightEarOaeTestTime">The time of the right OAE test.</param>
    /// <param name="modified">A value indicating whether anything has been modified.</param>
    private static void HandleSpecialTestResults(QuareVel.PatientManagement.Model.Patient patient,
                                                 string leftEarOaeResult,     string rightEarOaeResult,
                                                 DateTime? leftEarOaeTestTime,  DateTime? rightEarOaeTestTime,
                                                 ref bool   modified)
    {
        // A result code of "D" on either ear sets DeceasedTimeStamp to that ear's test time, and
        // "M" sets DischargeTimeStamp the same way. Without a match, the stored timestamps stay as
        // they are.
        patient.DeceasedTimeStamp  = UpdateDate(patient.DeceasedTimeStamp,
                                                "D",
                                                leftEarOaeTestTime, 
                                                leftEarOaeResult,
                                                rightEarOaeTestTime,
                                                rightEarOaeResult,
                                                ref modified);

        patient.DischargeTimeStamp = UpdateDate(patient.DischargeTimeStamp,
                                                "M",
                                                leftEarOaeTestTime, 
                                                leftEarOaeResult,
                                                rightEarOaeTestTime,
                                                rightEarOaeResult,
                                                ref modified);

        // An "R" result on either ear forces ScreeningConsent to No. A null consent is compared
        // through GetValueOrDefault.
        if (leftEarOaeResult == "R" || rightEarOaeResult == "R")
        {
            if (patient.ScreeningConsent.GetValueOrDefault() != ScreeningConsentType.No)
            {
                patient.ScreeningConsent = ScreeningConsentType.No;
                modified                 = true;
            }
        }
    }

    /// <summary>
    /// Returns the left-ear time if it exists and its result equals targetResult, otherwise the
    /// right-ear time under the same test, otherwise the existing date, which is never cleared.
    /// Left wins when both ears match: with left "D" at 10:00 and right "D" at 11:00, target "D"
    /// gives 10:00. modified is set only when the returned time differs from existingDate.
    /// </summary>
    private static DateTime? UpdateDate(DateTime? existingDate, string targetResult,
                                        DateTime? leftEarTestTime, string leftEarResult,
                                        DateTime? rightEarTestTime, string rightEarResult,
                                        ref bool modified)
    {
        if (leftEarTestTime != null && leftEarResult == targetResult)
        {
            if (existingDate != leftEarTestTime)
            {
                modified = true;
            }
            return leftEarTestTime;
        }

        if (rightEarTestTime != null && rightEarResult == targetResult)
        {
            if (existingDate != rightEarTestTime)
            {
                modified = true;
            }
            return rightEarTestTime;
        }

        return existingDate;
    }

    /// <summary>
    /// Tries to set the patient's audiologist from HiTrack.
    /// </summary>
    /// <param name="patient">The patient.</param>
    /// <param name="audiologistCode">The audiologist code from HiTrack.</param>
    /// <param name="audiologists">Collection of audiologists.</param>
    /// <param name="modified">A value indicating whether anything has been modified.</param>
    /// <returns><c>true</c> if the audiologist is found in the collection, <c>false</c> otherwise.</returns>
    private static bool TrySetAudiologist(QuareVel.PatientManagement.Model.Patient patient, string audiologistCode, IReadOnlyDictionary<string, ContactStuff> audiologists, ref bool modified)
    {
        // Audiologist codes are normalized with a three-digit pattern before the lookup. A code
        // that is not found, or maps to null, returns false so the caller can try the other ear.
        string code = audiologistCode.GetNormalizedStringContent("{0:000}");

        if (!audiologists.TryGetValue(code, out ContactStuff audiologist) || audiologist == null)
        {
            return false;
        }

        // As with the physician, the stored ID is the ContactId under the audiologist's
        // ContactType. True is returned whenever the audiologist is found, even if the ID was
        // already set.
        var id = audiologist.ContactType.ContactId;

        if (!patient.AudiologistId.HasValue || patient.AudiologistId.Value != id)
        {
            patient.AudiologistId = id;
            modified              = true;
        }

        return true;
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    private void Initialize()
    {
        // Fast path: once initialization is done, later imports skip the lock entirely.
        if (_isInitialized)
        {
            return;
        }

        // Make thread-safe
        lock (_initializationLocker)
        {
            // Checked again under the lock because another thread may have finished initialization
            // while this one was waiting.
            if (_isInitialized)
            {
                return;
            }

            // The configuration supplies the medical record type, which the type resolver uses to
            // pick the IMedicalRecordNumberInformationService implementation. The flag is set
            // last, after the service has been stored.
            var medicalRecordType = _loadMedicalRecordNumberConfigurationService.Load().MedicalRecordType;
            _medicalRecordNumberInformationService = _typeResolverService.Resolve<IMedicalRecordNumberInformationService>(medicalRecordType);

            _isInitialized = true;
        }
    }
}
