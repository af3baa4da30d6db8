/*
 * Builds an XML export file of patients, their screening tests and the lookup records they
 * reference, then reports the exported records back to the export supporter. ExportToFile loads
 * the export set, GetExportData turns each patient and its supported tests into a XiMpLe tree, and
 * two per-call containers travel through every conversion method. The UsedStuffContainer collects
 * the referenced user, site, facility, location type, race, nursery type, risk and predefined
 * comment IDs, which later decide which lookup entries are written. The MaxModifiedDatesContainer
 * collects one latest timestamp per patient and per test for MarkAsExported. Optional values
 * follow the XmlSerializer ...Specified pattern: a false flag leaves that element out of the file.
 */
namespace PATH.DataExchange.XML.Services.Export;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using QuareVel;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.TransducerInformation;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.CommentManagement.Model;
using QuareVel.Culture.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.Export;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.XML;
using QuareVel.DataExchange.XML.Contracts.Model;
using PATH.DataExchange.XML.Contracts.Services.Export;
using PATH.DataExchange.XML.Model;
using QuareVel.Dto;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using ResourceFiles;
using ContactType = QuareVel.DataExchange.XML.ContactType;
using PatientType = QuareVel.DataExchange.XML.PatientType;
using ExportSelection = QuareVel.DataExchange.Model.ExportSelection;
using TrackingConsentType = QuareVel.DataExchange.XML.TrackingConsentType;

/// <summary>
/// Keeps no per-export state in fields; the containers that carry state through an export are
/// created afresh in each GetExportData call and handed down as parameters.
/// </summary>
public class XmlExportToFileService : IXmlExportToFileService
{
    /// <summary>
    /// Describes this export to the export supporter: which selection modes it accepts, which
    /// patient and test changes count, and which patient and test parts are relevant. The same
    /// instance is passed to RetrieveExportDataAsync and to MarkAsExported, so loading and marking
    /// describe the export in the same terms.
    /// </summary>
    private static readonly ExportCharacteristics XmlExportCharacteristics = new(
        Constants.DataExchangeAnnaXimple,
        new List<ExportSelection> { ExportSelection.ChangedPatientsAndTests, ExportSelection.AllPatientsAndTests, ExportSelection.SelectedPatientsAndTests },
        ExportRelevantData.NewPatients | ExportRelevantData.ChangedPatients | ExportRelevantData.NewTests | ExportRelevantData.ChangedTests,
        ExportRelevantPatientParts.PatientContact | ExportRelevantPatientParts.PatientAddress | ExportRelevantPatientParts.MotherContact | ExportRelevantPatientParts.MotherAddress
        | ExportRelevantPatientParts.CaregiverContact | ExportRelevantPatientParts.CaregiverAddress | ExportRelevantPatientParts.Pediatrician | ExportRelevantPatientParts.PediatricianContact
        | ExportRelevantPatientParts.PediatricianAddress | ExportRelevantPatientParts.Audiologist | ExportRelevantPatientParts.AudiologistContact | ExportRelevantPatientParts.AudiologistAddress
        | ExportRelevantPatientParts.PredefinedCommentAssociations | ExportRelevantPatientParts.FreeTextComments | ExportRelevantPatientParts.RiskIndicatorAssociations,
        ExportRelevantTestParts.Test | ExportRelevantTestParts.PredefinedCommentAssociations | ExportRelevantTestParts.FreeTextComments);

    /// <summary>
    /// SetTests drops any test whose type is not in this list before it registers usage or records
    /// a date, so such tests leave no trace in the file or in the date container.
    /// </summary>
    private static readonly IReadOnlyCollection<TestType> SupportedTestTypes =
        new List<TestType> { TestType.TeoaeScreening, TestType.DpoaeScreening, TestType.AbrScreening, TestType.AssrScreening };

    private readonly ILogger _logger;
    private readonly IExportSupporter _exportSupporter;
    private readonly ILoadPatientRiskIndicatorListService _loadPatientRiskIndicatorListService;
    private readonly ILoadPredefinedCommentListService _loadPredefinedCommentListService;
    private readonly ILoadPredefinedCommentAssociationListService _loadPredefinedCommentAssociationListService;
    private readonly ILoadFreeTextCommentListService _loadFreeTextCommentListService;
    private readonly ILoadInstrumentListService _loadInstrumentListService;
    private readonly ILoadUserListService _loadUserListService;
    private readonly ILoadSiteListService _loadSiteListService;
    private readonly ILoadFacilityListService _loadFacilityListService;
    private readonly ILoadFacilityLocationTypeAssociationListService _loadFacilityLocationTypeAssociationListService;
    private readonly ILoadLocationListService _loadLocationListService;
    /// <summary>
    /// Resolves, per test, the deserializer registered under the test's serializer ID.
    /// </summary>
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideStaticResourcesService _resourceService;
    /// <summary>
    /// Used only for the name and description translations of risk factors; predefined comment
    /// texts use a plain dictionary lookup instead.
    /// </summary>
    private readonly ICultureAwareDictionaryService _cultureAwareDictionaryService;
    /// <summary>
    /// Checks that the export folder exists and builds the timestamp part of the file name.
    /// </summary>
    private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;
    private readonly ILoadRiskIndicatorListService _loadRiskIndicatorService;
    private readonly ILoadRaceTypeListService _loadRaceTypeListService;
    private readonly ILoadNurseryTypeService _loadNurseryTypeListService;

    public XmlExportToFileService(
        ILogFactoryService logFactoryService, 
        IExportSupporter exportSupporter, 
        ILoadPatientRiskIndicatorListService loadPatientRiskIndicatorListService, 
        ILoadPredefinedCommentListService loadPredefinedCommentListService,
        ILoadPredefinedCommentAssociationListService loadPredefinedCommentAssociationListService,
        ILoadFreeTextCommentListService loadFreeTextCommentListService, 
        ILoadInstrumentListService loadInstrumentListService, 
        ILoadUserListService loadUserListService,
        ILoadSiteListService loadSiteListService,
        ILoadFacilityListService loadFacilityListService,
        ILoadFacilityLocationTypeAssociationListService loadFacilityLocationTypeAssociationListService, 
        ILoadLocationListService loadLocationListService,
        ILoadRiskIndicatorListService loadRiskIndicatorService,
        ILoadRaceTypeListService loadRaceTypeListService,
        ILoadNurseryTypeService loadNurseryTypeListService,
        ITypeResolverService typeResolverService,
        IProvideStaticResourcesService resourceService,
        ICultureAwareDictionaryService cultureAwareDictionaryService,
        IProvideFileSystemOperationsService fileSystemOperationsService)
    {
        // The factory is needed only to create the logger at the end of the constructor; checking
        // it first makes a missing factory fail with ArgumentNullException like every other
        // dependency.
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));

        _exportSupporter = exportSupporter ?? throw new ArgumentNullException(nameof(exportSupporter));
        _loadPatientRiskIndicatorListService = loadPatientRiskIndicatorListService ?? throw new ArgumentNullException(nameof(loadPatientRiskIndicatorListService));
        _loadPredefinedCommentListService = loadPredefinedCommentListService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentListService));
        _loadPredefinedCommentAssociationListService = loadPredefinedCommentAssociationListService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentAssociationListService));
        _loadFreeTextCommentListService = loadFreeTextCommentListService ?? throw new ArgumentNullException(nameof(loadFreeTextCommentListService));
        _loadInstrumentListService = loadInstrumentListService ?? throw new ArgumentNullException(nameof(loadInstrumentListService));
        _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
        _loadSiteListService = loadSiteListService ?? throw new ArgumentNullException(nameof(loadSiteListService));
        _loadFacilityListService = loadFacilityListService ?? throw new ArgumentNullException(nameof(loadFacilityListService));
        _loadFacilityLocationTypeAssociationListService = loadFacilityLocationTypeAssociationListService ?? throw new ArgumentNullException(nameof(loadFacilityLocationTypeAssociationListService));
        _loadLocationListService = loadLocationListService ?? throw new ArgumentNullException(nameof(loadLocationListService));
        _loadRiskIndicatorService = loadRiskIndicatorService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorService));
        _loadRaceTypeListService = loadRaceTypeListService ?? throw new ArgumentNullException(nameof(loadRaceTypeListService));
        _loadNurseryTypeListService = loadNurseryTypeListService ?? throw new ArgumentNullException(nameof(loadNurseryTypeListService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _resourceService = resourceService ?? throw new ArgumentNullException(nameof(resourceService));
        _cultureAwareDictionaryService = cultureAwareDictionaryService ?? throw new ArgumentNullException(nameof(cultureAwareDictionaryService));
        _fileSystemOperationsService = fileSystemOperationsService ?? throw new ArgumentNullException(nameof(fileSystemOperationsService));
        
        // Every log entry of this service goes to the logger named by Constants.LoggerName.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public async Task<(bool, string)> ExportToFile(
        XmlConfigurationSetting setting, 
        DateTime startTime, 
        string baseLanguage, 
        IMessagingService<XmlDataExchangeMessageCategory> messagingService,
        CancellationToken cancellationToken)
    {
        // These argument checks sit outside the try block, so their exceptions reach the caller
        // instead of being turned into a messaging entry.
        if (setting == null)
        {
            throw new ArgumentNullException(nameof(setting));
        }

        if (baseLanguage == null)
        {
            throw new ArgumentNullException(nameof(baseLanguage));
        }

        if (messagingService == null)
        {
            throw new ArgumentNullException(nameof(messagingService));
        }

        string? exportDir = setting.ExportDirectory;
        // A null path and a path that does not exist are handled alike: logged, shown to the
        // operator, and the export ends before any data is loaded or marked.
        if (exportDir == null || !_fileSystemOperationsService.DoesFolderExist(exportDir))
        {
            _logger.Error($"The configured export directory '{exportDir}' does not exist");
            // When the resource string is null, the bare "{0}" format shows just the folder path.
            messagingService.Add(XmlDataExchangeMessageCategory.Error, string.Format(XmlResources.Xml_FolderDoesNotExist ?? "{0}", exportDir));
            return (false, null);
        }

        // The file name joins the folder with the name the file-system service builds from
        // startTime, giving Export_<name>.xml; the same startTime also becomes ExportTimestamp
        // inside the file.
        string fileName = Path.Combine(exportDir, $"Export_{_fileSystemOperationsService.BuildFileName(startTime)}.xml");

        try
        {
            // Loads the patients with their tests for the configured selection; the setting's
            // value is cast straight to ExportSelection, so its numeric value is passed through
            // unchanged.
            DataExchangeResultEntities<DtoExportPatientData> patientsAndTests = await _exportSupporter.RetrieveExportDataAsync<DtoExportPatientData>(
                XmlExportCharacteristics,
                (ExportSelection)setting.ExportSelection,
                cancellationToken);

            // A null result and an unsuccessful operation both count as nothing to export: the
            // operator gets an information message rather than an error, and no file is created.
            if (patientsAndTests == null || !((DataExchangeResult)patientsAndTests).IsOperationSuccessful)
            {
                _logger.Warning("There is nothing to export.");
                messagingService.Add(XmlDataExchangeMessageCategory.Information, XmlResources.Xml_NothingToExport);
                return (false, null);
            }

            (QuareVel.DataExchange.XML.XiMpLe? export, MaxModifiedDatesContainer? modifiedDates) = GetExportData(patientsAndTests, startTime, baseLanguage);

            // If either part is missing, nothing is written and nothing is marked.
            if (export == null || modifiedDates == null)
            {
                messagingService.Add(XmlDataExchangeMessageCategory.Information, XmlResources.Xml_NothingToExport);
                return (false, null);
            }

            // The serializer is built for the XiMpLe root type; properties left null are not
            // written, and elements whose ...Specified flag is false are left out.
            XmlSerializer xmlPatSerializer = new(typeof(QuareVel.DataExchange.XML.XiMpLe));
            // new StreamWriter(path) creates the file or overwrites an existing file of the same
            // name, and the using block closes it before any record is marked.
            using (StreamWriter writer = new(fileName))
            {
                xmlPatSerializer.Serialize(writer, export);
            }

            (bool isSuccess, Guid? operationId) = _exportSupporter.MarkAsExported(
                XmlExportCharacteristics,
                modifiedDates.GetPatientData(),
                modifiedDates.GetTestData());

            // Marking runs only after the file has been written completely; an exception while
            // loading, converting or writing jumps to the catch below and skips the marking
            // entirely.
            if (!isSuccess)
            {
                // The operation ID returned by the supporter is both logged and shown as the
                // operator warning text, while the method still reports success with the file
                // name.
                _logger.Warning($"Problem during MarkAsExported: {operationId}");
                messagingService.Add(XmlDataExchangeMessageCategory.Warning, Convert.ToString(operationId));
                // No exit here - we do keep the file, as we cannot undo it - but we tell the operator about the problem.
            }

            // On success the caller gets the full path of the written file.
            return (true, fileName);
        }
        catch (Exception e)
        {
            // Every failure inside the try ends here, including the DataExchangeException thrown
            // by GetInstrumentMap, lookup-table load errors and I/O errors; the exception text
            // goes to the operator and the method falls through to return (false, null).
            _logger.Error(e, "Export to XML failed.");
            messagingService.Add(XmlDataExchangeMessageCategory.Error, string.Format(XmlResources.Xml_ExportFailed ?? "{0}", e.Message));
        }

        return (false, null);
    }

    private (QuareVel.DataExchange.XML.XiMpLe?, MaxModifiedDatesContainer?) GetExportData(
        DataExchangeResultEntities<DtoExportPatientData> patientsAndTests,
        DateTime startTime,
        string baseLanguage)
    {
        // Repeats the null checks because it is also a separate entry point for its own arguments;
        // ExportToFile already guarantees both.
        if (patientsAndTests == null)
        {
            throw new ArgumentNullException(nameof(patientsAndTests));
        }

        if (baseLanguage == null)
        {
            throw new ArgumentNullException(nameof(baseLanguage));
        }

        // Both containers live only for this call; every conversion method below adds to them, and
        // ExportUsedStuff and MarkAsExported read them once conversion is done.
        UsedStuffContainer usedStuff = new();
        MaxModifiedDatesContainer modifiedDates = new();

        // Root of the file: the export time, the language all translations are taken in, and the
        // fixed format version "1".
        QuareVel.DataExchange.XML.XiMpLe export = new()
        {
            ExportTimestamp = startTime,
            BaseLanguage = baseLanguage,
            Version = "1",
        };

        // Instruments are loaded once for the whole export and looked up per test by ID; a failed
        // load throws and aborts the export.
        Dictionary<Guid, Instrument> instrumentMap = GetInstrumentMap();

        List<PatientType> exportPatients = [];
        // A patient whose conversion returns null, because the record has no patient, is left out
        // of the file and gets no entry in the date container.
        foreach (DtoExportPatientData dtoPatientWithTests in patientsAndTests.Entities)
        {
            PatientType? exportPatient = TransformPatient(dtoPatientWithTests, usedStuff, modifiedDates, instrumentMap);
            if (exportPatient != null)
            {
                exportPatients.Add(exportPatient);
            }
        }

        // Patients stays null when nothing was converted, so the serializer omits the element
        // instead of writing an empty list.
        if (exportPatients.Any())
        {
            export.Patients = exportPatients.ToArray();
        }

        // Runs after all patients and before ExportUsedStuff because AddContact registers each
        // audiologist's and physician's race type ID, and ExportRaceTypes reads those IDs next.
        ExportAudilogiestsAndPhysicians(export, patientsAndTests.Entities, usedStuff);
        ExportUsedStuff(export, usedStuff, baseLanguage);

        return (export, modifiedDates);
    }

    private void ExportUsedStuff(QuareVel.DataExchange.XML.XiMpLe export, UsedStuffContainer usedStuff, string baseLanguage)
    {
        // Each lookup export reads the IDs gathered during conversion and writes only those
        // entries, so the file carries just the lookup data its patients and tests refer to.
        ExportRiskFactors(export, usedStuff.GetRiskIds(), baseLanguage);
        ExportPredefinedComments(export, usedStuff.GetPredefinedCommentIds(), baseLanguage);
        ExportUsers(export, usedStuff.GetUserIds());
        // Facilities must come before sites: ExportFacilities registers every exported facility's
        // site ID, and ExportSites reads the site IDs only afterwards.
        ExportFacilities(export, usedStuff);
        ExportLocationTypes(export, usedStuff.GetLocationIds());
        // Site IDs now include those from patients, tests and the exported facilities.
        ExportSites(export, usedStuff.GetSiteIds());
        ExportRaceTypes(export, usedStuff.GetRaceTypeIds());
        ExportNurseryTypes(export, usedStuff.GetNurseryTypeIds());
    }

    private void ExportAudilogiestsAndPhysicians(
        QuareVel.DataExchange.XML.XiMpLe export,
        IEnumerable<DtoExportPatientData> exportData,
        UsedStuffContainer usedStuff)
    {
        // Materialized once so both contact exports work on the same list instead of enumerating
        // the source twice.
        List<DtoExportPatientData> exportDataList = exportData.ToList();

        // Each tuple pairs a contact element with its contact-type row; the two halves are split
        // into separate arrays below.
        List<(ContactType, ContactTypeTableType)> audiologistsInXml = ExportAudiologists(exportDataList, usedStuff).ToList();
        List<(ContactType, ContactTypeTableType)> physiciansInXml = ExportPhysicians(exportDataList, usedStuff).ToList();

        // Both arrays are always assigned, possibly empty. Audiologists are merged first, then
        // physicians, and Union drops items that are equal under the generated types' default
        // equality.
        export.Contacts = Array.Empty<ContactType>().Union(audiologistsInXml.Select(tuple => tuple.Item1)).Union(physiciansInXml.Select(tuple => tuple.Item1)).ToArray();
        export.ContactTypes = Array.Empty<ContactTypeTableType>().Union(audiologistsInXml.Select(tuple => tuple.Item2)).Union(physiciansInXml.Select(tuple => tuple.Item2)).ToArray();
    }

    private void ExportRaceTypes(QuareVel.DataExchange.XML.XiMpLe export, IReadOnlyCollection<Guid> usedRaceTypeIds)
    {
        // No race is referenced, so the race list is not even loaded and Races stays unset.
        if (!usedRaceTypeIds.Any())
        {
            return;
        }

        // The loaded races are indexed by ID; ToDictionary throws ArgumentException if two share
        // an ID, which ExportToFile reports as a failed export.
        Dictionary<Guid, RaceType> allRaces = _loadRaceTypeListService.Load(null)
            .ToDictionary(r => r.Id);

        List<RaceTypeType> exportedRaceTypes = new();
        foreach (Guid raceTypeId in usedRaceTypeIds)
        {
            // IDs with no loaded race are dropped without a message.
            if (allRaces.TryGetValue(raceTypeId, out RaceType? raceType) && raceType != null)
            {
                // Numbers become strings through GetTargetValue, e.g. an OrderNumber of 3 is
                // written as "3".
                RaceTypeType exportedRaceType = new()
                {
                    Id = GetTargetValue(raceTypeId),
                    Name = raceType.Name,
                    Code = raceType.Code,
                    OrderNumber = GetTargetValue(raceType.OrderNumber),
                    Created = raceType.Created,
                    Modified = raceType.Modified
                };
                exportedRaceTypes.Add(exportedRaceType);
            }
        }

        // Races is set only when at least one entry was found, so the element is absent rather
        // than empty.
        if (exportedRaceTypes.Any())
        {
            export.Races = exportedRaceTypes.ToArray();
        }
    }

    private void ExportNurseryTypes(QuareVel.DataExchange.XML.XiMpLe export, IReadOnlyCollection<Guid> usedNurseryTypeIds)
    {
        // No nursery type is referenced, so nothing is loaded and Nurseries stays unset.
        if (!usedNurseryTypeIds.Any())
        {
            return;
        }

        // Indexed by ID; duplicate IDs make ToDictionary throw, which fails the export.
        Dictionary<Guid, NurseryType> allNurseryTypes = _loadNurseryTypeListService.Load(null)
            .ToDictionary(n => n.Id);

        List<NurseryTypeType> exportedNurseryTypes = new();
        foreach (Guid nurseryTypeId in usedNurseryTypeIds)
        {
            // Referenced IDs missing from the loaded list are skipped.
            if (allNurseryTypes.TryGetValue(nurseryTypeId, out NurseryType? nurseryType) && nurseryType != null)
            {
                NurseryTypeType exportedNurseryType = new() 
                {
                    Id = GetTargetValue(nurseryTypeId),
                    Name = nurseryType.Name,
                    Code = nurseryType.Code,
                    OrderNumber = GetTargetValue(nurseryType.OrderNumber),
                    Created = nurseryType.Created,
                    Modified = nurseryType.Modified
                };
                exportedNurseryTypes.Add(exportedNurseryType);
            }
        }

        // Nurseries is set only when at least one referenced type was found.
        if (exportedNurseryTypes.Any())
        {
            export.Nurseries = exportedNurseryTypes.ToArray();
        }
    }

    private void ExportSites(QuareVel.DataExchange.XML.XiMpLe export, IReadOnlyCollection<Guid> usedSiteIds)
    {
        // No site is referenced by patients, tests or facilities, so the site list is not loaded.
        if (!usedSiteIds.Any())
        {
            return;
        }

        // Indexed by ID; a duplicate ID throws and fails the export.
        Dictionary<Guid, QuareVel.SiteManagement.Model.Site> allSites = _loadSiteListService.Load(false).ToDictionary(s => s.Id);
        List<SiteType> exportedSites = new();
        foreach (Guid siteId in usedSiteIds)
        {
            // Referenced site IDs missing from the loaded list are skipped.
            if (allSites.TryGetValue(siteId, out QuareVel.SiteManagement.Model.Site? site) && site != null)
            {
                SiteType exportedSite = new()
                {
                    Id = GetTargetValue(siteId),
                    Name = site.Name,
                    Code = site.Code,
                    Description = site.Description,
                    Created = site.Created,
                    Modified = site.Modified
                };

                exportedSites.Add(exportedSite);
            }
        }

        // Sites stays unset when no referenced site was found.
        if (exportedSites.Any())
        {
            export.Sites = exportedSites.ToArray();
        }
    }

    private void ExportLocationTypes(QuareVel.DataExchange.XML.XiMpLe export, IReadOnlyCollection<Guid> usedLocationIds)
    {
        // Location IDs come from patients' birth location types and from tests; with none, nothing
        // is loaded.
        if (!usedLocationIds.Any())
        {
            return;
        }

        // Indexed by ID; a duplicate ID throws and fails the export.
        Dictionary<Guid, QuareVel.LocationManagement.Model.LocationType> allLocations = _loadLocationListService.Load(false).ToDictionary(l => l.Id);
        List<LocationTypeType> exportedLocations = new();
        foreach (Guid locationId in usedLocationIds)
        {
            // Referenced IDs missing from the loaded list are skipped.
            if (allLocations.TryGetValue(locationId, out QuareVel.LocationManagement.Model.LocationType? location) && location != null)
            {
                LocationTypeType exportedLocation = new()
                {
                    Id = GetTargetValue(locationId),
                    Name = location.Name,
                    Code = location.Code,
                    Description = location.Description,
                    Created = location.Created,
                    Modified = location.Modified
                };
                exportedLocations.Add(exportedLocation);
            }
        }

        // LocationTypes stays unset when no referenced entry was found.
        if (exportedLocations.Any())
        {
            export.LocationTypes = exportedLocations.ToArray();
        }
    }

    private void ExportFacilities(QuareVel.DataExchange.XML.XiMpLe export, UsedStuffContainer usedStuff)
    {
        IReadOnlyCollection<Guid> usedFacilities = usedStuff.GetFacilityIds();

        if (!usedFacilities.Any())
        {
            return;
        }

        // Snapshot of the location IDs referenced by patients and tests, used only to filter each
        // facility's location associations.
        IReadOnlyCollection<Guid> usedLocations = usedStuff.GetLocationIds();
        Dictionary<Guid, QuareVel.FacilityManagement.Model.Facility> allFacilities = _loadFacilityListService.Load(false).ToDictionary(f => f.Id);
        List<FacilityType> exportedFacilities = new();
        foreach (Guid facilityId in usedFacilities)
        {
            // Referenced facility IDs missing from the loaded list are skipped and add no site ID.
            if (allFacilities.TryGetValue(facilityId, out QuareVel.FacilityManagement.Model.Facility? facility) && facility != null)
            {
                Guid? siteId = facility.SiteId;
                FacilityType exportedFacility = new()
                {
                    Id = GetTargetValue(facilityId),
                    Name = facility.Name,
                    Code = facility.Code,
                    Description = facility.Description,
                    SiteId = GetTargetValue(siteId),
                    Created = facility.Created,
                    Modified = facility.Modified
                };
                // The facility's site counts as used even when no patient or test names it
                // directly; ExportSites runs later and therefore includes it.
                usedStuff.AddSiteId(siteId);

                List<string> locations = new();
                // One association load per exported facility; only location types that a patient
                // or test referenced are listed, so a facility never lists a location type that
                // nothing in the export used.
                foreach (QuareVel.FacilityManagement.Model.FacilityLocationTypeAssociation association in _loadFacilityLocationTypeAssociationListService.Load(facilityId, false))
                {
                    Guid locationId = association.LocationTypeId;
                    if (usedLocations.Contains(locationId))
                    {
                        locations.Add(GetTargetValue(locationId));
                    }
                }

                // Always assigned, so a facility with no matching location types gets an empty
                // list rather than a missing one.
                exportedFacility.LocationAssociation = locations.ToArray();
                exportedFacilities.Add(exportedFacility);
            }
        }

        // Facilities stays unset when none of the referenced facilities was found.
        if (exportedFacilities.Any())
        {
            export.Facilities = exportedFacilities.ToArray();
        }
    }

    private void ExportRiskFactors(QuareVel.DataExchange.XML.XiMpLe export, IReadOnlyCollection<Guid> usedRiskIds, string baseLanguage)
    {
        // No patient risk association produced an exportable value, so the risk list is not
        // loaded.
        if (!usedRiskIds.Any())
        {
            return;
        }

        // transform the dtos to pairs id + dtoTranslation
        Dictionary<Guid, DtoRiskIndicatorTranslations> translationMap = new();
        // Indexer assignment keeps the last entry when several share a risk indicator ID; entries
        // without a RiskIndicator are ignored.
        foreach (DtoRiskIndicatorTranslations dtoTranslation in _loadRiskIndicatorService.Load(false))
        {
            if (dtoTranslation.RiskIndicator is { } riskIndicator)
            {
                Guid id = riskIndicator.Id;
                translationMap[id] = dtoTranslation;
            }
        }

        List<RiskFactorType> exportedRisks = new();
        foreach (Guid riskIndicatorId in usedRiskIds)
        {
            // Only referenced IDs that exist in the loaded list with a RiskIndicator are exported;
            // any other ID is dropped without a message.
            if (translationMap.TryGetValue(riskIndicatorId, out DtoRiskIndicatorTranslations? translationInfo)
                && translationInfo != null
                && translationInfo.RiskIndicator is { } riskIndicator)
            {
                // we deliver a single translation only - the base culture from the export file
                RiskFactorType exportedRiskFactor = new()
                {
                    Id = GetTargetValue(riskIndicator.Id),
                    Code = riskIndicator.Code,
                    NameLanguageId = riskIndicator.NameLanguageId,
                    DescriptionLanguageId = riskIndicator.DescriptionLanguageId,
                    Created = riskIndicator.Created,
                    Modified = riskIndicator.Modified,
                    IsActive = riskIndicator.IsActive,
                    PreventScreening = riskIndicator.PreventScreening,
                    IsActiveSpecified = true,
                    PreventScreeningSpecified = true,
                };

                // there's a mapping not expressible via xsd.exe - always one translation, with culture = base language
                IDictionary<string, string> translations = translationInfo.NameTranslations ?? new Dictionary<string, string>();
                string? nameTranslation = null;
                // The culture-aware service resolves baseLanguage against the name translations;
                // when it finds nothing, nameTranslation stays null and the serializer leaves
                // ResourceText out.
                _cultureAwareDictionaryService.TryGetValue(ref translations, baseLanguage, out nameTranslation);

                IDictionary<string, string> descriptionTranslations = translationInfo.DescriptionTranslations ?? new Dictionary<string, string>();
                string? descriptionTranslation = null;
                _cultureAwareDictionaryService.TryGetValue(ref descriptionTranslations, baseLanguage, out descriptionTranslation);

                // Example: with baseLanguage "de-DE" the risk factor gets exactly one Resource,
                // Culture "de-DE", carrying the name and description the service found for that
                // culture.
                Resource translation = new()
                {
                    Culture = baseLanguage,
                    ResourceText = nameTranslation,
                    ResourceDescription = descriptionTranslation,
                };
                exportedRiskFactor.Resource = new[] { translation };

                exportedRisks.Add(exportedRiskFactor);
            }
        }

        if (exportedRisks.Any())
        {
            export.RiskFactors = exportedRisks.ToArray();
        }
    }

    private void ExportPredefinedComments(QuareVel.DataExchange.XML.XiMpLe export, IReadOnlyCollection<Guid> usedPredefinedCommentIds, string baseLanguage)
    {
        if (!usedPredefinedCommentIds.Any())
        {
            return;
        }

        // Maps each predefined comment ID to its entry with translations; entries without a
        // PredefinedComment are skipped and a later entry with the same ID replaces an earlier
        // one.
        Dictionary<Guid, DtoPredefinedCommentTranslations> dictionaryMap = new();

        foreach (DtoPredefinedCommentTranslations dictionaryPair in _loadPredefinedCommentListService.Load(false))
        {
            QuareVel.CommentManagement.Model.PredefinedComment? predefinedComment = dictionaryPair.PredefinedComment;
            if (predefinedComment != null)
            {
                dictionaryMap[predefinedComment.Id] = dictionaryPair;
            }
        }

        List<PredefinedCommentType> exportedPredefinedComments = new();

        foreach (Guid predefinedCommentId in usedPredefinedCommentIds)
        {
            // A referenced ID that is missing, or whose entry has no comment, produces no element.
            if (dictionaryMap.TryGetValue(predefinedCommentId, out DtoPredefinedCommentTranslations? dictionaryPair) && dictionaryPair != null)
            {
                QuareVel.CommentManagement.Model.PredefinedComment? predefinedComment = dictionaryPair.PredefinedComment;

                if (predefinedComment != null)
                {
                    PredefinedCommentType exportedPredefinedComment = new()
                    {
                        Id = GetTargetValue(predefinedCommentId),
                        CommentLanguageId = predefinedComment.CommentLanguageId,
                        Created = predefinedComment.Created,
                        Modified = predefinedComment.Modified,
                        IsActive = predefinedComment.IsActive,
                        IsActiveSpecified = true,
                    };

                    string? text = null;
                    // Plain TryGetValue needs an exact key match on baseLanguage; if Translations
                    // is null or has no such key, text stays null and no text is written.
                    dictionaryPair.Translations?.TryGetValue(baseLanguage, out text);
                    Resource translation = new()
                    {
                        Culture = baseLanguage,
                        ResourceText = text,
                    };

                    // Like risk factors, each predefined comment carries exactly one Resource, in
                    // the base language.
                    exportedPredefinedComment.Resource = new[] { translation };

                    exportedPredefinedComments.Add(exportedPredefinedComment);
                }
            }
        }

        // PredefinedComments stays unset when no referenced comment was found.
        if (exportedPredefinedComments.Any())
        {
            export.PredefinedComments = exportedPredefinedComments.ToArray();
        }
    }

    private void ExportUsers(QuareVel.DataExchange.XML.XiMpLe export, IReadOnlyCollection<Guid> usedUserIds)
    {
        // User IDs come from tests and from the authors of free-text and predefined comments; with
        // none, the user list is not loaded.
        if (!usedUserIds.Any())
        {
            return;
        }

        // Indexed by ID; a duplicate ID throws and fails the export.
        Dictionary<Guid, User> allUsers = _loadUserListService.Load(false).ToDictionary(u => u.Id);
        List<UserType> exportUsers = new();
        foreach (Guid userId in usedUserIds)
        {
            // Referenced users missing from the loaded list are skipped.
            if (allUsers.TryGetValue(userId, out User? user) && user != null)
            {
                UserType exportedUser = new()
                {
                    Id = GetTargetValue(userId),
                    ProfileID = GetTargetValue(user.ProfileId),
                    LoginId = user.LoginId,
                    LoginName = user.LoginName,
                    Forename = user.Forename,
                    Surname = user.Surname,
                    Language = user.Language,
                    Modified = user.Modified,
                    Created = user.Created
                };
                exportUsers.Add(exportedUser);
            }
        }

        // Users stays unset when no referenced user was found.
        if (exportUsers.Any())
        {
            export.Users = exportUsers.ToArray();
        }
    }

    private IEnumerable<(ContactType, ContactTypeTableType)> ExportAudiologists(
        IEnumerable<DtoExportPatientData> exportData,
        UsedStuffContainer usedStuff)
    {
        List<DtoExportPatientData> exportDataList = exportData.ToList();
        // Each list gathers the audiologist parts from every patient record; Distinct removes
        // duplicates under the types' default equality, so a shared audiologist appears once when
        // its objects compare equal.
        List<Contact> contacts = exportDataList.Where(d => d?.AudiologistContact != null).Select(d => d.AudiologistContact).Distinct().ToList();
        List<QuareVel.PatientManagement.Model.ContactType> contactTypes = exportDataList.Where(d => d?.Audiologist != null).Select(d => d.Audiologist).Distinct().ToList();
        List<ContactAddress> contactAddresses = exportDataList.Where(d => d?.AudiologistAddress != null).Select(d => d.AudiologistAddress).Distinct().ToList();
        List<ContactToContactAddressAssociation> allAssociations =
            exportDataList.Where(d => d?.AudiologistContactToContactAddressAddressAssociation != null).Select(d=> d.AudiologistContactToContactAddressAddressAssociation).Distinct().ToList();

        // Without at least one contact and one contact type nothing can be paired, so an empty
        // sequence is returned.
        if (!contacts.Any() || !contactTypes.Any())
        {
            return Array.Empty<(ContactType, ContactTypeTableType)>();
        }

        // Inner join on contact ID: a contact without a contact type is dropped, and a contact
        // with two types yields two entries and later two separate contact elements. The group
        // join then keeps only the first address association per contact.
        var contactsWithAssociations =
            contacts.Join(contactTypes, c => c?.Id, ct => ct?.ContactId, (c, ct) => new { Contact = c, ContactType = ct })
            .GroupJoin(
                allAssociations,
                e => e?.Contact.Id,
                gcaa => gcaa?.ContactId,
                (e, caa) => new { Contact = e?.Contact, ContactType = e?.ContactType, Association = caa.FirstOrDefault() })
            .ToList();

        // Left join on the association's address ID: with no association or no matching address,
        // ContactAddress is null and AddContact writes the contact without address fields.
        var entries = contactsWithAssociations
            .GroupJoin(
                contactAddresses,
                e => e?.Association?.ContactAddressId,
                ca => ca?.Id,
                (e, gca) => new { Contact = e?.Contact, ContactType = e?.ContactType, ContactAddress = gca.FirstOrDefault() })
            .ToList();

        List<(ContactType ContactType, ContactTypeTableType ContactTypeTableType)> exportedPairs = new();

        foreach (var entry in entries)
        {
            // Entries without a contact are skipped.
            if (entry.Contact == null)
            {
                continue;
            }

            DateTime contactModified = default;

            List<ContactType> exportContacts = new();
            // For a non-null contact AddContact adds exactly one element to exportContacts and
            // registers the contact's race type ID in usedStuff.
            AddContact(
                ContactTypeType.Audiologist,
                entry.Contact,
                entry.ContactAddress,
                exportContacts,
                usedStuff,
                ref contactModified);

            if (exportContacts.Any())
            {
                QuareVel.PatientManagement.Model.ContactType contactType = entry.ContactType;
                // The contact-type row repeats the contact's ID, so readers can link the two
                // arrays; Type is the fixed value 8 for every row built here.
                ContactTypeTableType exportContactType = new()
                {
                    Id = GetTargetValue(contactType.Id),
                    ContactId = GetTargetValue(contactType.ContactId),
                    Type = 8,
                    Code = contactType.Code,
                    OrderNumber = contactType.OrderNumber,
                    Created = contactType.Created,
                    Modified = contactType.Modified,
                };
                // The single element AddContact produced is paired with its contact-type row.
                exportedPairs.Add((exportContacts.First(), exportContactType));
            }
        }

        return exportedPairs;
    }

    private IEnumerable<(ContactType, ContactTypeTableType)> ExportPhysicians(
        IEnumerable<DtoExportPatientData> exportData,
        UsedStuffContainer usedStuff)
    {    
        List<DtoExportPatientData> exportDataList = exportData.ToList();
        // Same pairing steps as ExportAudiologists, applied to the pediatrician parts of each
        // record; the results are tagged Physician and their rows carry the fixed Type 7.
        List<Contact> contacts = exportDataList.Where(d => d?.PediatricianContact != null).Select(d => d.PediatricianContact).Distinct().ToList();
        List<QuareVel.PatientManagement.Model.ContactType> contactTypes = exportDataList.Where(d => d?.Pediatrician != null).Select(d => d.Pediatrician).Distinct().ToList();
        List<ContactAddress> contactAddresses = exportDataList.Where(d => d?.PediatricianAddress != null).Select(d => d.PediatricianAddress).Distinct().ToList();
        List<ContactToContactAddressAssociation> allAssociations =
            exportDataList.Where(d => d?.PediatricianContactToContactAddressAddressAssociation != null)
                .Select(d => d.PediatricianContactToContactAddressAddressAssociation).Distinct().ToList();

        // Without at least one contact and one contact type, nothing can be paired.
        if (!contacts.Any() || !contactTypes.Any())
        {
            return Array.Empty<(ContactType, ContactTypeTableType)>();
        }

        // Inner join on contact ID, then the first address association per contact, exactly as for
        // audiologists.
        var contactsWithAssociations =
            contacts.Join(contactTypes, c => c?.Id, ct => ct?.ContactId, (c, ct) => new { Contact = c, ContactType = ct })
                .GroupJoin(
                    allAssociations,
                    e => e?.Contact.Id,
                    caa => caa?.ContactId,
                    (e, gcaa) => new { Contact = e?.Contact, ContactType = e?.ContactType, Association = gcaa.FirstOrDefault() })
                .ToList();

        // Left join to the address; a missing association or address leaves ContactAddress null.
        var entries = contactsWithAssociations
            .GroupJoin(
                contactAddresses,
                e => e?.Association?.ContactAddressId,
                ca => ca?.Id,
                (e, gca) => new { Contact = e?.Contact, ContactType = e?.ContactType, ContactAddress = gca.FirstOrDefault() })
            .ToList();

        List<(ContactType ContactType, ContactTypeTableType ContactTypeTableType)> exportedPairs = new();

        foreach (var entry in entries)
        {
            // Entries without a contact are skipped.
            if (entry.Contact == null)
            {
                continue;
            }

            DateTime contactModified = default;

            List<ContactType> exportContacts = new();
            AddContact(
                ContactTypeType.Physician,
                entry.Contact,
                entry.ContactAddress,
                exportContacts,
                usedStuff,
                ref contactModified);

            if (exportContacts.Any())
            {
                QuareVel.PatientManagement.Model.ContactType contactType = entry.ContactType;
                // Rows built here differ from the audiologist rows only in Type, fixed at 7.
                ContactTypeTableType exportContactType = new()
                {
                    Id = GetTargetValue(contactType.Id),
                    ContactId = GetTargetValue(contactType.ContactId),
                    Type = 7,
                    Code = contactType.Code,
                    OrderNumber = contactType.OrderNumber,
                    Created = contactType.Created,
                    Modified = contactType.Modified,
                };
                exportedPairs.Add((exportContacts.First(), exportContactType));
            }
        }

        return exportedPairs;
    }

    private Dictionary<Guid, Instrument> GetInstrumentMap()
    {
        Dictionary<Guid, Instrument> instrumentMap = new();
        DtoBusinessResultEntities<DtoInstrumentUsersAndFacilitiesLoadResult> allInstruments = _loadInstrumentListService.Load();
        // Unlike the comment and risk loads, a failed instrument load is fatal: the exception
        // leaves GetExportData and is caught by ExportToFile.
        if (!((DtoBusinessEntity)allInstruments).IsOperationSuccessful)
        {
            throw new DataExchangeException("Could not load instruments");
        }

        foreach (DtoInstrumentUsersAndFacilitiesLoadResult instrumentPair in allInstruments.Entities)
        {
            Instrument instrument = instrumentPair.Instrument;
            // A later entry with the same instrument ID replaces the earlier one instead of
            // throwing.
            instrumentMap[instrument.Id] = instrument;
        }

        return instrumentMap;
    }

    private PatientType? TransformPatient(
        DtoExportPatientData dtoPatientWithTests,
        UsedStuffContainer usedStuff,
        MaxModifiedDatesContainer maxModifiedDates,
        Dictionary<Guid, Instrument> instrumentMap)
    {
        // The export DTO is read through its DtoPatientInformation view, which also supplies the
        // patient, mother and caregiver contacts used by SetContacts.
        Patient? patient = ((DtoPatientInformation)dtoPatientWithTests).Patient;

        // A record without a patient is logged and yields null, so GetExportData leaves it out.
        if (patient == null)
        {
            _logger.Error("DtoPatient with empty patient - nothing to do");
            return null;
        }

        Guid patientId = patient.Id;

        (PatientType? exportPatient, DateTime patientModifiedRaw) = CreateRawPatient(patient, usedStuff);

        if (exportPatient == null)
        {
            _logger.Error("Empty export patient - nothing to do");
            return null;
        }

        // The patient's own Modified is the starting value; contacts, addresses and comments can
        // only raise it through SetMaxDate. Example: patient modified on day 1, mother contact on
        // day 3, a comment on day 2 gives day 3.
        DateTime patientMaxModified = patientModifiedRaw;
        SetContacts(exportPatient, dtoPatientWithTests, usedStuff, ref patientMaxModified);
        // Risk associations are exported and registered but never raise the patient's latest
        // timestamp.
        SetRisks(exportPatient, patientId, usedStuff);
        SetPatientComments(exportPatient, patientId, usedStuff, ref patientMaxModified);

        // Tests are dated separately in SetTests, under their own test detail IDs, and never raise
        // the patient's timestamp.
        maxModifiedDates.AddPatientDate(patientId, patientMaxModified);

        // A null test list counts as empty, so the patient is still exported with its contacts,
        // risks and comments.
        SetTests(exportPatient, dtoPatientWithTests.Tests ?? new List<AudiologyTestInformation>(), usedStuff, maxModifiedDates, instrumentMap);

        return exportPatient;
    }

    private void SetTests(
        PatientType exportPatient,
        IEnumerable<AudiologyTestInformation> tests,
        UsedStuffContainer usedStuff,
        MaxModifiedDatesContainer modifiedDates,
        Dictionary<Guid, Instrument> instrumentMap)
    {
        ExportedTestContainer exportTestContainer = new();

        foreach (AudiologyTestInformation audiologyTest in tests)
        {
            TestType testType = audiologyTest.ETestType;

            // Unsupported types are skipped before anything is registered, so they pull no users,
            // facilities or sites into the file.
            if (!SupportedTestTypes.Contains(testType))
            {
                continue;
            }

            // A test without a test date is logged and skipped, also before any usage is
            // registered.
            if (audiologyTest.TestDate == null)
            {
                _logger.Warning($"Skipping test '{audiologyTest.TestDetailId}': no test date.");
                continue;
            }

            Guid testDetailId = audiologyTest.TestDetailId;
            // Usage is registered before the detail data is decoded, so a test whose details fail
            // to deserialize still brings its user, facility, location type and site into the
            // lookup tables.
            usedStuff.AddUserId(audiologyTest.UserAccountId);
            usedStuff.AddFacilityId(audiologyTest.FacilityId);
            usedStuff.AddLocationId(audiologyTest.FacilityLocationId);
            usedStuff.AddSiteId(audiologyTest.SiteId);

            AsagTestInformationBase? probeInformation;
            try
            {
                // The deserializer is the one registered for the test's serializer.
                probeInformation = _typeResolverService.Resolve<IDeserializeTestDetailDataService>(audiologyTest.TestRawDataSerializerId).Deserialize(
                    audiologyTest.TestRawData,
                    audiologyTest.TestRawDataType,
                    audiologyTest.TestRawDataSerializerConfigurationId) as AsagTestInformationBase;
            }
            catch (Exception exception)
            {
                // A failed resolve or deserialize only costs this test its transducer and
                // ABR-specific values; the test itself is still exported.
                _logger.Warning(exception, $"Could not retrieve test details for test ID '{testDetailId}'.");
                probeInformation = null;
            }

            // fill test-type-specific data
            DateTime maximalModified;
            // Every supported type gets the shared base fields from FillBaseData, whose return
            // value is the test's latest timestamp; only ABR tests get extra fields.
            switch (testType)
            {
                case TestType.TeoaeScreening:
                    TeTestType teTestType = new();
                    maximalModified = FillBaseData(teTestType, audiologyTest.TestDate, audiologyTest, probeInformation, instrumentMap, usedStuff);
                    exportTestContainer.Add(teTestType);
                    break;

                case TestType.DpoaeScreening:
                    DpTestType dpTestType = new();
                    maximalModified = FillBaseData(dpTestType, audiologyTest.TestDate, audiologyTest, probeInformation, instrumentMap, usedStuff);
                    exportTestContainer.Add(dpTestType);
                    break;

                case TestType.AbrScreening:
                    AbrTestType abrTestType = new();
                    maximalModified = FillBaseData(abrTestType, audiologyTest.TestDate, audiologyTest, probeInformation, instrumentMap, usedStuff);
                    // The cast yields null for detail objects that are not ABR information, and
                    // FillAbrData then leaves the ABR fields unset.
                    FillAbrData(abrTestType, probeInformation as AlgoAbrTestInformation);
                    exportTestContainer.Add(abrTestType);
                    break;

                case TestType.AssrScreening:
                    AssrTestType assrTestType = new();
                    maximalModified = FillBaseData(assrTestType, audiologyTest.TestDate, audiologyTest, probeInformation, instrumentMap, usedStuff);
                    exportTestContainer.Add(assrTestType);
                    break;

                default:
                    continue;
            }

            // globally remember the max timestamps (pulled up to main tables PatientTable / TestTable)
            modifiedDates.AddTestDate(testDetailId, maximalModified);
        }

        // Tests are gathered by type in the container and written onto the patient once, after all
        // tests of this patient have been processed.
        exportTestContainer.SetExportedTests(exportPatient);
    }

    private static void FillAbrData(AbrTestType abrTest, AlgoAbrTestInformation? abrTestInformaton)
    {
        // Without ABR information both noise and impedance values stay unspecified.
        if (abrTestInformaton == null)
        {
            return;
        }

        uint? myonoisePercent = abrTestInformaton.MyogenicNoisePercent;

        abrTest.MyogenicNoiseIndicationSpecified = myonoisePercent != null;
        if (myonoisePercent != null)
        {
            // Values above 100 are capped before the byte cast, e.g. 130 becomes 100 while 42
            // stays 42.
            abrTest.MyogenicNoiseIndication = (byte)Math.Min(myonoisePercent.Value, 100);
        }

        int? impedance1 = abrTestInformaton.Impedance1;
        int? impedance2 = abrTestInformaton.Impedance2;
        // The two impedances are written only as a pair: if either is null both Specified flags
        // are false and neither value is set.
        bool triggerSpecified = impedance1 != null && impedance2 != null;
        abrTest.ImpedanceWhiteSpecified = triggerSpecified;
        abrTest.ImpedanceRedSpecified = triggerSpecified;
        if (!triggerSpecified)
        {
            return;
        }

        abrTest.ImpedanceWhite = impedance1;
        abrTest.ImpedanceRed = impedance2;
    }

    private DateTime FillBaseData(
        BaseTestType exportTest,
        DateTime testDate,
        AudiologyTestInformation patientAudiologyTest,
        IProbeInformation? probeInformation,
        Dictionary<Guid, Instrument> instrumentMap,
        UsedStuffContainer usedStuff)
    {
        // Every ID is turned into text through GetTargetValue; a null value stays null and is left
        // out.
        exportTest.Id = GetTargetValue(patientAudiologyTest.TestDetailId);
        exportTest.TestDate = testDate;
        exportTest.TestTypeSignature = GetTargetValue(patientAudiologyTest.TestTypeSignature);

        // Reference IDs go through GetReferenceTargetValue, so a null or empty Guid leaves the
        // reference out instead of writing it.
        exportTest.UserReferenceId = GetReferenceTargetValue(patientAudiologyTest.UserAccountId);
        exportTest.SiteReferenceId = GetReferenceTargetValue(patientAudiologyTest.SiteId);
        exportTest.FacilityReferenceId = GetReferenceTargetValue(patientAudiologyTest.FacilityId);
        exportTest.LocationReferenceId = GetReferenceTargetValue(patientAudiologyTest.FacilityLocationId);
        exportTest.BinauralTestReferenceId = GetReferenceTargetValue(patientAudiologyTest.BinauralTestDetailId);

        exportTest.SequenceGroupId = GetReferenceTargetValue(patientAudiologyTest.SequenceGroupId);
        exportTest.SequenceGroupType = GetTargetValue(patientAudiologyTest.SequenceGroupType);
        exportTest.Duration = GetTargetValue(patientAudiologyTest.Duration);
        exportTest.Created = patientAudiologyTest.Created;
        exportTest.Modified = patientAudiologyTest.Modified;

        // The test's latest timestamp is its Modified value, or Created when it was never
        // modified; this value is what the method returns for the date container.
        DateTime maxModified = patientAudiologyTest.Modified ?? patientAudiologyTest.Created;

        // One result is exported per test: the right-ear result when the test object is RightEar,
        // otherwise the left-ear result, which also covers BothEars and None.
        SetTestResult(exportTest, patientAudiologyTest.ETestObject == TestObject.RightEar ? patientAudiologyTest.ERightEarTestResult : patientAudiologyTest.ELeftEarTestResult);
        SetTestObject(exportTest, patientAudiologyTest.ETestObject);
        // Writes the instrument element only when the test's instrument is found in the map built
        // in GetInstrumentMap.
        SetInstrument(exportTest, patientAudiologyTest.InstrumentId, instrumentMap);

        DateTime testMaxModified = DateTime.MaxValue;
        // Comments attached to this test are loaded by its test detail ID, and their authors and
        // predefined comments are registered in usedStuff.
        SetTestComments(exportTest, patientAudiologyTest.TestDetailId, usedStuff, ref testMaxModified);
        SetTransducer(exportTest, probeInformation);

        // The raw detail data and its type and serializer IDs are copied as stored, so the file
        // carries the undecoded data next to the transducer fields derived from it.
        exportTest.TestDetail = patientAudiologyTest.TestRawData;
        exportTest.TestDetailType = GetTargetValue(patientAudiologyTest.TestRawDataType);
        exportTest.TestDetailTypeId = GetTargetValue(patientAudiologyTest.TestRawDataSerializerId);
        exportTest.TestDetailTypeIdConfiguration = GetReferenceTargetValue(patientAudiologyTest.TestRawDataSerializerConfigurationId);

        return maxModified;
    }

    private void SetTransducer(BaseTestType exportTest, IProbeInformation? probeInformation)
    {
        // Without decoded detail data the test gets no transducer element.
        if (probeInformation == null)
        {
            return;
        }

        // Each test carries exactly one transducer, described by the decoded probe information,
        // inside a container marked with version "1".
        exportTest.Transducers = new TransducersType()
        {
            Version = "1",
            Transducer = new[]{ GetTransducerType(probeInformation) }
        };
    }

    private TransducerType GetTransducerType(IProbeInformation probeInformation)
    {
        // The serial number is converted with Convert.ToString, and both calibration dates are
        // always flagged as specified, whatever values the probe information holds.
        TransducerType exportTransducer = new()
        {
            TransducerTypeName = GetProbeTypeName(probeInformation.ProbeType),
            Serial = Convert.ToString(probeInformation.ProbeSerialNumber),
            LastCalibrationDate = probeInformation.ProbeCalibrationDate,
            NextCalibrationDate = probeInformation.ProbeNextCalibrationDate,
            LastCalibrationDateSpecified = true,
            NextCalibrationDateSpecified = true
        };

        return exportTransducer;
    }

    private string GetProbeTypeName(int? probeType)
    {
        // When the resource lookup finds no name for the probe type, including a null type, an
        // empty string is written.
        _resourceService.TryGet<ProbeType>(probeType, out string? probeTypeName);
        return probeTypeName ?? string.Empty;
    }

    private void SetTestComments(BaseTestType exportTest, Guid testDetailId, UsedStuffContainer usedStuff, ref DateTime maxModified)
    {
        // The lambdas let SetComments write into this test's comment properties;
        // SetPatientComments uses the same SetComments with the patient's properties.
        SetComments(
            testDetailId,
            pComments => exportTest.PredefinedComments = pComments,
            fComments => exportTest.FreeTextComments = fComments,
            usedStuff,
            ref maxModified);
    }

    private void SetComments(
        Guid referenceId,
        Action<PredefinedCommentAssociationType[]> predefinedCommentsSetter,
        Action<FreetextCommentType[]> freeTextCommentsSetter,
        UsedStuffContainer usedStuff,
        ref DateTime maxModified)
    {
        // Both comment services load by a list of reference IDs; here the list holds just the one
        // test or patient ID.
        Guid[] referenceIds = [referenceId];

        DtoBusinessResultEntities<PredefinedCommentAssociation> resultsPredefinedCommentAssociations =
            _loadPredefinedCommentAssociationListService.LoadByReferenceIds(referenceIds);

        // On success the associations are converted and their timestamps may raise maxModified; on
        // failure this kind of comment is logged and skipped.
        if (((DtoBusinessEntity)resultsPredefinedCommentAssociations).IsOperationSuccessful)
        {
           ConvertPredefinedCommentAssociations(resultsPredefinedCommentAssociations.Entities, usedStuff, ref maxModified, predefinedCommentsSetter); 
        }
        else
        {
            _logger.Error($"Could not load predefined comments for {referenceId}. Skipping.");
        }

        // Free-text comments are loaded even when the predefined load failed; each failure only
        // affects its own kind.
        DtoBusinessResultEntities<FreeTextComment> resultsFreeTextComments = _loadFreeTextCommentListService.LoadByReferenceIds(referenceIds);
        if (((DtoBusinessEntity)resultsFreeTextComments).IsOperationSuccessful)
        {
            ConvertFreeTextComments(resultsFreeTextComments.Entities, usedStuff, ref maxModified, freeTextCommentsSetter);
        }
        else
        {
            _logger.Error($"Could not load free comments for {referenceId}. Skipping.");
        }
    }

    private void SetInstrument(
        BaseTestType exportTest,
        Guid? instrumentId,
        IReadOnlyDictionary<Guid, Instrument> instrumentMap)
    {
        // No instrument element is written when the test has no instrument ID or the ID is not in
        // the loaded map.
        if (instrumentId == null || !instrumentMap.TryGetValue(instrumentId.Value, out Instrument? instrument) || instrument == null)
        {
            return;
        }

        // The numeric device type is cast to the DeviceType enum for naming, while the switch
        // below still compares the raw numeric value.
        DeviceType? deviceType = instrument.DeviceType == null ? null : (DeviceType)instrument.DeviceType.GetValueOrDefault();
        Guid? instrumentSignature = instrument.InstrumentTypeSignature;

        // A stored signature is kept; only a missing or empty one is filled in from the device
        // type code, and codes not listed leave it as it was.
        if (instrumentSignature == null || instrumentSignature == Guid.Empty)
        {
            switch (instrument.DeviceType)
            {
                case 29952:
                case 29956:
                    instrumentSignature = Signatures.GnoAccuScreenFeatureGeneration1;
                    break;

                case 29955:
                    instrumentSignature = Signatures.GnoAccuScreenBasicGeneration1;
                    break;

                case 13926:
                    instrumentSignature = Signatures.ZalrorioAlgo3i;
                    break;

                case 30310:
                    instrumentSignature = Signatures.ZalrorioAlgo7i;
                    break;

                case 29957:
                case 29953:
                case 29954:
                case 29958:
                case 29965:
                case 29966:
                case 30000:
                case 30001:
                case 30002:
                    instrumentSignature = Signatures.QuareVelSentieroGeneration2;
                    break;

                case 30212:
                    // This code gets a fixed signature written inline; GetInstrumentName compares
                    // against the same value.
                    instrumentSignature = new Guid("9F445B3F-CC9E-4FD1-B3D6-4A7C78FD6806"); // QScreen
                    break;
            }
        }

        // InstrumentKind is derived from the final signature and the device type, so a signature
        // filled in above also decides the name.
        TestInstrumentType exportInstrument = new()
        {
            Code = instrument.Code,
            Serial = instrument.Serial,
            Id = GetTargetValue(instrument.Id),
            InstrumentSignature = GetTargetValue(instrumentSignature),
            InstrumentKind = GetInstrumentName(instrumentSignature, deviceType)
        };
        exportTest.Instrument = exportInstrument;
    }

    private static string GetInstrumentName(Guid? signature, DeviceType? deviceType)
    {
        // Without a signature the instrument kind is empty.
        if (signature == null)
        {
            return string.Empty;
        }

        // Each known signature maps to a fixed display name; the checks run in order and the first
        // match wins.
        if (signature == Signatures.ZalrorioAlgo7i)
        {
            return "Algo 7i";
        }

        if (signature == Signatures.GnoAccuScreenBasicGeneration1 || signature == Signatures.GnoAccuScreenFeatureGeneration1)
        {
            return "AccuScreen";
        }

        if (signature == Guid.Parse("9F445B3F-CC9E-4FD1-B3D6-4A7C78FD6806"))
        {
            return "QSCREEN";
        }

        // Only this signature is refined by device type; a null or unlisted device type falls back
        // to the generic name returned after the switch.
        if (signature == Signatures.QuareVelSentieroGeneration2)
        {
            if (deviceType != null)
            {
                switch (deviceType.Value)
                {
                    case DeviceType.Senti:
                        return "Senti";

                    case DeviceType.SentiPlus:
                        return "Senti Plus";

                    case DeviceType.Sentiero:
                        return "Sentiero";
                    
                    case DeviceType.SentieroScreen:
                        return "Sentiero Screen";

                    case DeviceType.SentieroTymp:
                       return "Sentiero Tymp";

                    case DeviceType.SentieroAdvanced:
                        return "Sentiero Advanced";

                    case DeviceType.SentieroTympScreen:
                        return "Sentiero Tymp Screen";
                    
                    case DeviceType.SentieroAbrScreen:
                        return "Sentiero ABR";
                    
                    case DeviceType.SentieroPlus:
                        return "Sentiero Plus";
                }
            }

            return "Sentiero";
        }

        // Any signature not matched above yields "unknown".
        return "unknown";
    }

    private void SetTestResult(BaseTestType exportTest, AudiologyTestResult? testResult)
    {
        // A null result or a value outside the listed cases maps to null and is then written as
        // Empty with a warning; an undefined value 99 would log "Unknown test result 99 (99)
        // mapped to Empty".
        TestResultType? exportedTestResult = testResult switch
        {
            AudiologyTestResult.Empty => TestResultType.Empty,
            AudiologyTestResult.Pass => TestResultType.Pass,
            AudiologyTestResult.Refer => TestResultType.Refer,
            AudiologyTestResult.Incomplete => TestResultType.Incomplete,
            AudiologyTestResult.Diagnostic => TestResultType.Diagnostic,
            AudiologyTestResult.DiagnosticValidResponse => TestResultType.DiagnosticValidResponse,
            AudiologyTestResult.DiagnosticInvalidResponse => TestResultType.DiagnosticInvalidResponse,
            AudiologyTestResult.DiagnosticIncompleteResponse => TestResultType.DiagnosticIncompleteResponse,
            _ => null
        };

        if (exportedTestResult.HasValue)
        {
            exportTest.TestResult = exportedTestResult.Value;
        }
        else
        {
            _logger.Warning($"Unknown test result {testResult} ({(int?)testResult}) mapped to Empty");
            exportTest.TestResult = TestResultType.Empty;
        }
    }

    private void SetTestObject(BaseTestType exportTest, TestObject testObject)
    {
        // Unlisted values map to null and are written as None with a warning; TestObject is always
        // set.
        TestObjectType? exportedTestObject = testObject switch
        {
            TestObject.None => TestObjectType.None,
            TestObject.LeftEar => TestObjectType.LeftEar,
            TestObject.RightEar => TestObjectType.RightEar,
            TestObject.BothEars => TestObjectType.BothEars,
            _ => null
        };

        if (exportedTestObject.HasValue)
        {
            exportTest.TestObject = exportedTestObject.Value;
        }
        else
        {
            _logger.Warning($"Unknown test object {testObject} ({(int)testObject}) mapped to None");
            exportTest.TestObject = TestObjectType.None;
        }
    }

    private void SetContacts(PatientType exportPatient, DtoPatientInformation dtoPatient, UsedStuffContainer usedStuff, ref DateTime patientMaxModified)
    {
        List<ContactType> exportContacts = new();

        // Patient, mother and caregiver are added in this order; a missing contact is skipped, and
        // Contacts is set only when at least one was added.
        AddContact(
            ContactTypeType.Patient,
            dtoPatient.PatientContact,
            dtoPatient.PatientContactAddress,
            exportContacts,
            usedStuff,
            ref patientMaxModified);
        
        AddContact(
            ContactTypeType.Mother,
            dtoPatient.MotherContact,
            dtoPatient.MotherContactAddress,
            exportContacts,
            usedStuff,
            ref patientMaxModified);
        
        AddContact(
            ContactTypeType.Caregiver,
            dtoPatient.CaregiverContact,
            dtoPatient.CaregiverContactAddress,
            exportContacts,
            usedStuff,
            ref patientMaxModified);

        if (exportContacts.Any())
        {
            exportPatient.Contacts = exportContacts.ToArray();
        }
    }

    private void AddContact(
        ContactTypeType relationType,
        Contact? contact,
        ContactAddress? address,
        List<ContactType> exportContacts,
        UsedStuffContainer usedStuff,
        ref DateTime patientMaxModified)
    {
        // A missing contact adds nothing, registers nothing and leaves the timestamp unchanged.
        if (contact == null)
        {
            return;
        }

        // Maps only the three listed values; anything else, including null, gives null so
        // EthnicitySpecified becomes false and the element is left out.
        EthnicityType? GetEthnicityType(Ethnicity? ethnicity)
        {
            if (ethnicity == Ethnicity.Unknown)
            {
                return EthnicityType.Unknown;
            }

            if (ethnicity == Ethnicity.Hispanic)
            {
                return EthnicityType.Hispanic;
            }

            if (ethnicity == Ethnicity.NotHispanic)
            {
                return EthnicityType.NotHispanic;
            }

            return null;
        }

        // Maps the five listed values; any other value, including null, gives null and the element
        // is left out.
        EducationLevelType? GetEducationLevelType(EducationLevel? educationLevel)
        {
            if (educationLevel == EducationLevel.Unknown)
            {
                return EducationLevelType.Unknown;
            }

            if (educationLevel == EducationLevel.SomeDegree)
            {
                return EducationLevelType.SomeDegree;
            }

            if (educationLevel == EducationLevel.BelowHighSchool)
            {
                return EducationLevelType.BelowHighSchool;
            }

            if (educationLevel == EducationLevel.HighSchool)
            {
                return EducationLevelType.HighSchool;
            }

            if (educationLevel == EducationLevel.College)
            {
                return EducationLevelType.College;
            }

            return null;
        }

        EthnicityType? exportContactEthnicity = GetEthnicityType(contact.Ethnicity);
        EducationLevelType? exportContactEducationLevel = GetEducationLevelType(contact.EducationLevel);

        DateTime contactModified = contact.Modified;
        // The calculated birth date is cut to its date part, and RaceReferenceId is the race ID as
        // text or null.
        ContactType exportContact = new()
        {
            ContactType1 = relationType,
            Id = GetTargetValue(contact.Id),
            Title = contact.Title,
            Forename1 = contact.Forename1,
            Forename2 = contact.Forename2,
            Surname = contact.Surname,
            SocialSecurityNumber = contact.SocialSecurityNumber,
            IdNumber = contact.ExternalIdentifier,
            BirthLocation = contact.BirthLocation,
            Height = contact.Height,
            Weight = contact.Weight,
            LanguageCode = contact.LanguageCode,
            NationalityCode = contact.NationalityCode,
            Nationality = contact.Nationality,
            DateOfBirth = contact.DateOfBirth,
            CalculatedDateOfBirth = contact.CalculatedDateOfBirth?.Date,
            Ethnicity = exportContactEthnicity,
            MaidenName = contact.MaidenName,
            EthnicitySpecified = exportContactEthnicity != null,
            EducationLevel = exportContactEducationLevel,
            EducationLevelSpecified = exportContactEducationLevel != null,
            RaceReferenceId = GetTargetValue(contact.RaceTypeId),
            Created = contact.Created,
            Modified = contactModified,
        };

        // The race ID goes to usedStuff as stored, so races referenced by any contact, including
        // audiologists and physicians, are exported.
        usedStuff.AddRaceTypeId(contact.RaceTypeId);

        // there's no way to express in XSD (to read and to write) data type that are both string AND nullable without crafting it semi-manually 
        exportContact.DateOfBirthSpecified = exportContact.DateOfBirth != null;
        exportContact.CalculatedDateOfBirthSpecified = exportContact.CalculatedDateOfBirth != null;

        // pull up the maximal timestamp (from either patient directly or any linked subdata)
        SetMaxDate(contactModified, ref patientMaxModified);

        // Gender is only written when it maps to one of the four known values.
        SetGender(exportContact, contact.Gender);

        // Address fields are copied only when an address exists; the address's Modified can then
        // raise the latest timestamp too.
        if (address != null)
        {
            exportContact.Address1 = address.Address1;
            exportContact.City = address.City;
            exportContact.Zip = address.Zip;
            exportContact.CellPhone = address.CellPhone;
            exportContact.Phone = address.Phone;
            exportContact.Fax = address.Fax;
            exportContact.Email = address.Email;
            exportContact.State = address.State;
            exportContact.Country = address.Country;

            DateTime addressModified = address.Modified;
            SetMaxDate(addressModified, ref patientMaxModified);
        }

        exportContacts.Add(exportContact);
    }

    private static void SetMaxDate(in DateTime candidate, ref DateTime currentMax)
    {
        // Only a strictly later candidate replaces the current value. Example: current day 2,
        // candidate day 5 gives day 5, candidate day 1 keeps day 2.
        if (candidate > currentMax)
        {
            currentMax = candidate;
        }
    }

    private static void SetGender(ContactType exportContact, Gender? gender)
    {
        // Null and unlisted values give null, which leaves Gender unset and GenderSpecified false.
        GenderType? exportedGender = gender switch
        {
            Gender.Male => GenderType.Male,
            Gender.Indeterminate => GenderType.Indeterminate,
            Gender.Female => GenderType.Female,
            Gender.Empty => GenderType.Empty,
            _ => null
        };

        if (exportedGender != null)
        {
            exportContact.Gender = exportedGender.Value;
        }

        exportContact.GenderSpecified = exportedGender != null;
    }

    private (PatientType?, DateTime) CreateRawPatient(Patient patient, UsedStuffContainer usedStuff)
    {
        // retrieve the directly-linked fields - not relevant for future contacts, which is why we hand it on in a tuple
        PatientType exportPatient = new()
        {
            Id = GetTargetValue(patient.Id),
            PatientRecordNumber = patient.PatientRecordNumber,
            Discharged = patient.DischargeTimeStamp?.Date,
            Deceased = patient.DeceasedTimeStamp?.Date,
            HospitalId = GetTargetValue(patient.HospitalId),
            Medication = GetTargetValue(patient.Medication),
            RaceReferenceId = GetTargetValue(patient.RaceTypeId),
            NurseryReferenceId = GetTargetValue(patient.NurseryTypeId),
            BirthOrder = patient.BirthOrder,
            BirthSiteId = GetTargetValue(patient.BirthSiteId),
            BirthFacilityId = GetTargetValue(patient.BirthFacilityId),
            BirthLocationTypeId = GetTargetValue(patient.BirthLocationTypeId),
            GestationalAge = GetTargetValue(patient.GestationalAge),
            Audiologist = patient.Audiologist,
            AudiologistId = GetTargetValue(patient.AudiologistId),
            Physician = patient.Physician,
            PhysicianId = GetTargetValue(patient.PhysicianId),
            ReferralTo = GetTargetValue(patient.ReferralTo),
            ReferralFrom = GetTargetValue(patient.ReferralFrom),
            ReferralPhone = GetTargetValue(patient.ReferralPhone),
            ImportantRemark = GetTargetValue(patient.ImportantRemark),
            PublicHealthServiceRejectedSpecified = patient.PublicHealthServiceRejected != null,
            PublicHealthServiceRejected = patient.PublicHealthServiceRejected,
            Created = patient.Created,
            Modified = patient.Modified
        };

        // there's no way to express in XSD (to read and to write) data type that are both string AND nullable without crafting it semi-manually 
        exportPatient.DischargedSpecified = exportPatient.Discharged != null;
        // Both timestamps were cut to their date parts above, so only the day is written.
        exportPatient.DeceasedSpecified = exportPatient.Deceased != null;

        // Returned as the starting point for the latest-timestamp calculation in TransformPatient.
        DateTime patientModified = patient.Modified;

        // These IDs decide which races, nursery types, sites, facilities and location types
        // ExportUsedStuff writes for the birth data.
        usedStuff.AddRaceTypeId(patient.RaceTypeId);
        usedStuff.AddNurseryTypeId(patient.NurseryTypeId);
        usedStuff.AddSiteId(patient.BirthSiteId);
        usedStuff.AddFacilityId(patient.BirthFacilityId);
        usedStuff.AddLocationId(patient.BirthLocationTypeId);

        // Each helper sets a value together with its ...Specified flag, so unknown or null source
        // values are left out of the file.
        SetNicu(exportPatient, patient.NicuStatus);
        SetConsentState(exportPatient, patient.ConsentState);
        SetTrackingConsent(exportPatient, patient.TrackingConsent);
        SetScreeningConsent(exportPatient, patient.ScreeningConsent);
        SetAudiologyReferral(exportPatient, patient.AudiologyReferral, patient.ReferralTimeStamp);

        return (exportPatient, patientModified);
    }

    private void SetNicu(PatientType exportPatient, NicuStatus? nicuStatus)
    {
        // Only Yes and No are mapped; anything else, including null, leaves NicuStatus
        // unspecified.
        YesNoType? exportedNicuStatus = nicuStatus switch
        {
            NicuStatus.Yes => YesNoType.Yes,
            NicuStatus.No => YesNoType.No,
            _ => null
        };

        if (exportedNicuStatus != null)
        {
            exportPatient.NicuStatus = exportedNicuStatus.Value;
        }

        exportPatient.NicuStatusSpecified = exportedNicuStatus != null;
    }

    private static void SetConsentState(PatientType exportPatient, ConsentStatus? consentState)
    {
        // None, Screening and Full map one to one; any other value leaves ConsentState
        // unspecified.
        ConsentStateType? exportedConsentState = consentState switch
        {
            ConsentStatus.None => ConsentStateType.None,
            ConsentStatus.Screening => ConsentStateType.Screening,
            ConsentStatus.Full => ConsentStateType.Full,
            _ => null
        };

        if (exportedConsentState != null)
        {
            exportPatient.ConsentState = exportedConsentState.Value;
        }

        exportPatient.ConsentStateSpecified = exportedConsentState != null;
    }

    private static void SetTrackingConsent(PatientType exportPatient, QuareVel.PatientManagement.Model.TrackingConsentType? trackingConsent)
    {
        // The source enum shares its name with the XML enum aliased at the top of the file, so it
        // is written fully qualified; unlisted values leave TrackingConsent unspecified.
        TrackingConsentType? exportedTrackingConsent = trackingConsent switch
        {
            QuareVel.PatientManagement.Model.TrackingConsentType.FullTracking => TrackingConsentType.FullTracking,
            QuareVel.PatientManagement.Model.TrackingConsentType.SimpleTracking => TrackingConsentType.SimpleTracking,
            QuareVel.PatientManagement.Model.TrackingConsentType.NoTracking => TrackingConsentType.NoTracking,
            QuareVel.PatientManagement.Model.TrackingConsentType.Unknown => TrackingConsentType.Unknown,
            _ => null
        };

        if (exportedTrackingConsent != null)
        {
            exportPatient.TrackingConsent = exportedTrackingConsent.Value;
        }

        exportPatient.TrackingConsentSpecified = exportedTrackingConsent != null;
    }

    private static void SetScreeningConsent(PatientType exportPatient, ScreeningConsentType? screeningConsent)
    {
        // Yes, No and Unknown map one to one; any other value leaves ScreeningConsent unspecified.
        YesNoUnknownType? exportedScreeningConsent = screeningConsent switch
        {
            ScreeningConsentType.Yes => YesNoUnknownType.Yes,
            ScreeningConsentType.No => YesNoUnknownType.No,
            ScreeningConsentType.Unknown => YesNoUnknownType.Unknown,
            _ => null
        };

        if (exportedScreeningConsent != null)
        {
            exportPatient.ScreeningConsent = exportedScreeningConsent.Value;
        }

        exportPatient.ScreeningConsentSpecified = exportedScreeningConsent != null;
    }

    private static void SetAudiologyReferral(PatientType exportPatient, bool? audiologyReferral, DateTime? referralTimeStamp)
    {
        // true becomes Yes and false becomes No, both specified; null leaves the element out.
        if (audiologyReferral != null)
        {
            if (audiologyReferral.GetValueOrDefault())
            {
                exportPatient.AudiologyReferralSpecified = true;
                exportPatient.AudiologyReferral = YesNoUnknownType.Yes;
            }
            else
            {
                exportPatient.AudiologyReferralSpecified = true;
                exportPatient.AudiologyReferral = YesNoUnknownType.No;
            }
        }
        else
        {
            exportPatient.AudiologyReferralSpecified = false;
        }

        // The referral date is cut to its date part and flagged only when a timestamp exists;
        // otherwise ReferralDateSpecified is left as it was.
        if (referralTimeStamp != null)
        {
            exportPatient.ReferralDate = referralTimeStamp.Value.Date;
            exportPatient.ReferralDateSpecified = true;
        }
    }

    private void SetRisks(PatientType exportPatient, Guid patientId, UsedStuffContainer usedStuff)
    {
        List<PatientRiskFactorType> exportRisks = new();

        DtoBusinessResultEntities<QuareVel.RiskIndicatorManagement.Model.PatientRiskIndicator> riskResults =
            _loadPatientRiskIndicatorListService.LoadByPatientIds(new[] { patientId });

        // A failed load is logged and the patient is exported without risk factors; the export
        // goes on.
        if (!((DtoBusinessEntity)riskResults).IsOperationSuccessful)
        {
            _logger.Error($"Could not load risks for patient {patientId}. Skipping.");
            return;
        }

        foreach (QuareVel.RiskIndicatorManagement.Model.PatientRiskIndicator patientRiskIndicator in riskResults.Entities)
        {
            Guid riskId = patientRiskIndicator.RiskIndicatorId;
            RiskFactorValueType? exportedRiskValue = ConvertRiskValue(patientRiskIndicator.EPatientRiskIndicatorValue);
            // Values outside Yes, No and Unknown are skipped and their risk ID is not registered,
            // so RiskFactors lists only risks that some exported patient value uses.
            if (exportedRiskValue != null)
            {
                PatientRiskFactorType exportPatientRisk = new()
                {
                    RiskFactorId = GetTargetValue(riskId),
                    Value = exportedRiskValue.Value,
                    Created = patientRiskIndicator.Created,
                    Modified = patientRiskIndicator.Modified
                };
                exportRisks.Add(exportPatientRisk);

                // Registering the ID makes ExportRiskFactors write the risk definition with its
                // base-language texts.
                usedStuff.AddRiskId(riskId);
            }
        }

        // PatientRiskFactors stays unset when no value could be exported.
        if (exportRisks.Any())
        {
            exportPatient.PatientRiskFactors = exportRisks.ToArray();
        }
    }

    private static RiskFactorValueType? ConvertRiskValue(QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType? patientRiskValue)
    {
        // Yes, No and Unknown map one to one; null and any other value give null, which makes
        // SetRisks skip the association.
        RiskFactorValueType? exportedRiskValue = patientRiskValue switch
        {
            QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType.Yes => RiskFactorValueType.Yes,
            QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType.No => RiskFactorValueType.No,
            QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType.Unknown => RiskFactorValueType.Unknown,
            _ => null,
        };
        return exportedRiskValue;
    }

    private void SetPatientComments(PatientType exportPatient, Guid patientId, UsedStuffContainer usedStuff, ref DateTime patientMaxModified)
    {
        // Patient comments are loaded with the patient ID as reference ID and raise the patient's
        // latest timestamp through the ref parameter.
        SetComments(
            patientId,
            pComments => exportPatient.PredefinedComments = pComments,
            fComments => exportPatient.FreeTextComments = fComments,
            usedStuff,
            ref patientMaxModified);
    }

    private static void ConvertFreeTextComments(
        IEnumerable<FreeTextComment> freeTextComments,
        UsedStuffContainer usedStuff,
        ref DateTime maxModified,
        Action<FreetextCommentType[]> setFreeTextComments)
    {
        List<FreetextCommentType> exportedFreeTextComments = new();
        foreach (FreeTextComment freeTextComment in freeTextComments)
        {
            Guid? userAccountId = freeTextComment.UserAccountId;
            // The author ID goes to usedStuff as stored so ExportUsers can include the author; a
            // null or empty ID is written as a missing UserAccountId.
            usedStuff.AddUserId(userAccountId);

            DateTime freeCommentModified = freeTextComment.Modified;
            FreetextCommentType exportedFreetextComment = new()
            {
                Id = GetTargetValue(freeTextComment.Id),
                ReferenceId = GetTargetValue(freeTextComment.ReferenceId),
                Text = freeTextComment.Text,
                Created = freeTextComment.Created,
                Modified = freeCommentModified,
                CreationDate = ((Comment)freeTextComment).CreationDate,
                UserAccountId = GetReferenceTargetValue(userAccountId),
                CreationDateSpecified = true,
            };

            exportedFreeTextComments.Add(exportedFreetextComment);
            // Each comment's Modified can raise the caller's latest timestamp, whether that is a
            // patient's or a test's.
            SetMaxDate(freeCommentModified, ref maxModified);
        }

        // The setter runs only when at least one comment was converted, so the comment property
        // stays unset otherwise.
        if (exportedFreeTextComments.Any())
        {
            setFreeTextComments(exportedFreeTextComments.ToArray());
        }
    }

    private void ConvertPredefinedCommentAssociations(
        IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations,
        UsedStuffContainer usedStuff,
        ref DateTime maxModified,
        Action<PredefinedCommentAssociationType[]> setPredefinedComments)
    {
        List<PredefinedCommentAssociationType> exportedPredefinedCommentAssociations = new();

        foreach (PredefinedCommentAssociation predefinedCommentAssociation in predefinedCommentAssociations)
        {
            Guid predefinedCommentId = predefinedCommentAssociation.PredefinedCommentId;
            Guid? userAccountId = predefinedCommentAssociation.UserAccountId;

            // Registering the predefined comment ID makes ExportPredefinedComments write its
            // definition and base-language text; the author ID is registered for ExportUsers.
            usedStuff.AddPredefinedComment(predefinedCommentId);
            usedStuff.AddUserId(userAccountId);

            // Falls back to Created when the association was never modified; the same value is
            // written as Modified and used for the latest timestamp, so the written Modified is
            // never empty.
            DateTime predefinedCommentModified = predefinedCommentAssociation.Modified ?? predefinedCommentAssociation.Created;
            PredefinedCommentAssociationType exportedPredefinedCommentAssociation = new()
            {
                ReferenceId = GetTargetValue(predefinedCommentAssociation.ReferenceId),
                PredefinedCommentId = GetTargetValue(predefinedCommentId),
                CreationDate = predefinedCommentAssociation.CreationDate,
                Created = predefinedCommentAssociation.Created,
                Modified = predefinedCommentModified,
                UserId = GetReferenceTargetValue(userAccountId),
                CreationDateSpecified = true,
            };

            exportedPredefinedCommentAssociations.Add(exportedPredefinedCommentAssociation);
            SetMaxDate(predefinedCommentModified, ref maxModified);
        }

        if (exportedPredefinedCommentAssociations.Any())
        {
            // The setter runs only when at least one association was converted.
            setPredefinedComments(exportedPredefinedCommentAssociations.ToArray());
        }
    }

    private static string? GetTargetValue(object? value)
    {
        // null stays null, strings pass through unchanged, and any other value goes through
        // Convert.ToString, e.g. a Guid becomes its hyphenated text and an int 40 becomes "40".
        return value switch
        {
            null => null,
            string stringValue => stringValue,
            _ => Convert.ToString(value)
        };
    }

    private static string? GetReferenceTargetValue(Guid? value)
    {
        // Unlike GetTargetValue, the empty Guid also maps to null, so an unset reference is
        // omitted from the XML rather than written out.
        return value == null || value == Guid.Empty ? null : Convert.ToString(value);
    }
}
