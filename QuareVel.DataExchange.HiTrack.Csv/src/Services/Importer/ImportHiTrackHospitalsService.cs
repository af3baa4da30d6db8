/*
 * Imports hospital rows from a HiTrack CSV file as facilities that all belong to an active default
 * site. ImportHospitals first reuses or creates that site, which may change the settings. It then
 * collects the location type ids and hands the file to the base class ImportFromFile with three
 * delegates. RetrieveHospitalsWithLocations loads the current facilities keyed by code.
 * TransformHospital creates or updates one facility per row and records its id in a shared set.
 * DeactivateFacility uses that set to skip facilities that were seen. RetrieveHospitals gives a
 * separate code-to-facility map without location associations.
 */
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer;

internal class ImportHiTrackHospitalsService : HiTrackImportBase, IImportHiTrackHospitalsService
{
  private readonly ILoadSiteListService _loadSiteListService;
  private readonly ILoadFacilityListService _loadFacilityListService;
  private readonly ILoadLocationListService _loadLocationListService;
  private readonly ISaveSiteService _saveSiteService;
  private readonly ISaveFacilityService _saveFacilityService;
  /// <summary>
  /// Loads each facility's location type associations; LoadFacilitiesWithLocations calls it once
  /// per facility.
  /// </summary>
  private readonly ILoadFacilityLocationTypeAssociationListService _loadFacilityLocationTypeAssociationListService;

  public ImportHiTrackHospitalsService(ILogFactoryService logFactoryService,
                                       ILoadSiteListService loadSiteListService,
                                       ISaveSiteService saveSiteService,
                                       ILoadFacilityListService loadFacilityListService,
                                       ISaveFacilityService saveFacilityService,
                                       ILoadFacilityLocationTypeAssociationListService loadFacilityLocationTypeAssociationListService,
                                       ILoadLocationListService loadLocationListService,
                                       IProvideEntityInformationService entityInformationProviderService,
                                       IProvideFileSystemOperationsService fileSystemOperationsService,
                                       IProvideDateTimeInformation dateTimeInformationService)
    : base(logFactoryService, entityInformationProviderService, fileSystemOperationsService, dateTimeInformationService)
  {
    _loadSiteListService = loadSiteListService ?? throw new ArgumentNullException(nameof(loadSiteListService));
    _loadFacilityListService = loadFacilityListService ?? throw new ArgumentNullException(nameof(loadFacilityListService));
    _loadLocationListService = loadLocationListService ?? throw new ArgumentNullException(nameof(loadLocationListService));
    _saveSiteService = saveSiteService ?? throw new ArgumentNullException(nameof(saveSiteService));
    _saveFacilityService = saveFacilityService ?? throw new ArgumentNullException(nameof(saveFacilityService));
    _loadFacilityLocationTypeAssociationListService = loadFacilityLocationTypeAssociationListService ?? throw new ArgumentNullException(nameof(loadFacilityLocationTypeAssociationListService));
  }

  #region IImportHiTrackHospitalsService implementation

  /// <summary>
  /// Returns (true, code-to-facility map) after an import, or (false, empty map) when no default
  /// site could be created. settingsChanged is true only when a new site was created and written
  /// into settings.DefaultSiteId, so the caller must persist settings in that case. Any exception
  /// is logged with the file name and rethrown.
  /// </summary>
  public (bool, Dictionary<string, Facility>) ImportHospitals(String fileName, HiTrackConfigurationSetting settings, out Boolean settingsChanged, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
  {
    //
    //  Initialize
    //
    settingsChanged = false;

    //
    //  Import
    //
    try
    {
      var                     now        = DateTimeInformationService.Now;
      Site                    facilitySite;
      var                     defaultSiteId = settings.DefaultSiteId;
      var                     providedSite  = _loadSiteListService.Load(false)
                                               .FirstOrDefault(s => s.Id == defaultSiteId);

      // The configured site is reused only if it exists and has no Inactive timestamp. A missing
      // site and a deactivated site both lead to creating a new site; an inactive one is never
      // reactivated here.
      if (providedSite != null)
      {
        if (!providedSite.Inactive.HasValue)
        {
          facilitySite = providedSite;
        }
        else
        {
          facilitySite = null;
        }
      }
      else
      {
        facilitySite = null;
      }

      if (facilitySite == null)
      {
        //  Create site.
        facilitySite = new()
                       {
          Id          = Guid.NewGuid(),
          Name        = $"HiTrack Area",
          Code        = "HT",
          Description = "Default site for hospitals working with HiTrack",
          Created     = now,
          Modified    = now,
        };

        // On failure, the returned id is only used as an error code in the log and the user
        // message.
        var (success, id) = _saveSiteService.AddSite(facilitySite);

        if (!success)
        {
          Logger.Error($"Could not create default site for HiTrack. Error code: {id}.)");

          // If the resource string is null, the "{0}" fallback shows just the error code.
          var errorMessage = String.Format(ResourceFiles.Resources.HiTrackPickListImporter_HospitalImportNoSiteFailure ?? "{0}", id);
          messagingService.Add(HiTrackDataExchangeMessageCategory.ImportFailure, errorMessage);

          return (false, new Dictionary<string, Facility>());
        }

        // Points later imports at the new site; settingsChanged tells the caller the settings
        // object was changed.
        settings.DefaultSiteId = facilitySite.Id;
        settingsChanged        = true;
      }

      //  Rather than retrieving each time, we store the active location types in a hash set.
      var activeLocationTypes = new HashSet<Guid>(_loadLocationListService.Load(true).Select(loc => loc.Id));

      //  Update the facilities.
      var importedFacilities = ImportFromFile<HiTrackHospital, FacilityWithLocations>(HiTrackImportKind.Hospitals,
                                              fileName,
                                              messagingService => RetrieveHospitalsWithLocations(messagingService),
                                              hospital => hospital?.Code,
                                              (hospital, code, facilityPlus, ids, current, ms) => TransformHospital(hospital, code, facilityPlus, ids, facilitySite.Id, activeLocationTypes, ms),
                                              hospital => hospital?.Fullname,
                                              messagingService,
                                              DeactivateFacility);

      //  Provide the data.
      var result = importedFacilities.ToDictionary(kv => kv.Key,
                                                   kv => kv.Value?.Facility);

      // Entries whose value is null produce a null facility in the map instead of being dropped.
      return (true, result);
    }
    catch (Exception e)
    {
      Logger.Error(e, "Failure while importing HiTrack hospitals from '{0}'.", fileName);
      // A bare throw keeps the original stack trace after the failure has been logged.
      throw;
    }
  }

  #endregion

  #region Implementation

  /// <summary>
  /// Issues one association query per facility. The lists it builds are mutable, and
  /// TransformHospital appends new associations to them in place.
  /// </summary>
  private List<FacilityWithLocations> LoadFacilitiesWithLocations()
  {
    var result = new List<FacilityWithLocations>();

    foreach (var facility in _loadFacilityListService.Load(false))
    {
      var locations = _loadFacilityLocationTypeAssociationListService.Load(facility.Id, false)
                                                                     .ToList();

      result.Add(new FacilityWithLocations(facility, locations));
    }

    return result;
  }

  private (List<FacilityWithLocations> current, Dictionary<String, FacilityWithLocations>)
    RetrieveHospitalsWithLocations(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
  {
    // Uses the facility code as the key; the base method builds the normalized map from it.
    return RetrieveElementsAndBuildNormalizedMap(HiTrackImportKind.Hospitals,
                                                 LoadFacilitiesWithLocations,
                                                 facilityPlus => facilityPlus?.Facility.Code,
                                                 messagingService);
  }

  /// <summary>
  ///   Retrieves the hospitals mapping each entity to its normalized code.
  /// </summary>
  public Dictionary<String, Facility> RetrieveHospitals(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
  {
    var result = RetrieveElementsAndBuildNormalizedMap(HiTrackImportKind.Hospitals,
                                                       () => _loadFacilityListService.Load(false).ToList(),
                                                       facility => facility?.Code,
                                                       messagingService);

    // Only the code map is used, and the current list is discarded. A null map becomes an empty
    // dictionary, so callers never get null.
    return result.Item2 ?? new Dictionary<string, Facility>();
  }

  /// <summary>
  /// Returns the facility with its locations, or null when saving fails. Example: an existing
  /// facility linked to type A, with active types {A, B}, gains an association for B. That sets
  /// wasChanged, so UpdateFacility is called even if name and order are unchanged.
  /// </summary>
  private FacilityWithLocations TransformHospital(HiTrackHospital hiTrackHospital,
                                                  String code,
                                                  FacilityWithLocations existingFacility,
                                                  ISet<Guid> foundIds,
                                                  Guid siteId,
                                                  ISet<Guid> activeLocationTypeIds,
                                                  IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
  {
    var  now   = DateTimeInformationService.Now;
    var  isNew = false;
    var  wasChanged = false;
    var  facilityPlus = existingFacility;

    //  Create a new facility if needed
    if (facilityPlus == null)
    {
      // The new facility takes its code from the row key; Name, OrderNumber, state and site are
      // filled in below. Nothing is stored until AddFacility at the end.
      var facility = new Facility
                     {
        Id      = Guid.NewGuid(),
        Code    = code,
        Created = now,
      };

      facilityPlus = new FacilityWithLocations(facility, new List<FacilityLocationTypeAssociation>());

      isNew = true;
    }

    //  Updates the existing one.
    var facilityToImport = facilityPlus.Facility;
    var locations        = facilityPlus.Locations;
    var facilityId       = facilityToImport.Id;

    // The id is recorded before any save. A facility whose save fails therefore still counts as
    // found, and DeactivateFacility will not touch it.
    foundIds.Add(facilityId);

    facilityToImport.Name        = UpdateField(facilityToImport.Name, hiTrackHospital.Fullname, ref wasChanged);
    facilityToImport.OrderNumber = UpdateField(facilityToImport.OrderNumber, hiTrackHospital.OrderNumber, ref wasChanged);

    // The facility should be active only when the Show column matches "Y"; any other value makes
    // it inactive.
    var shouldBeActive = hiTrackHospital.Show.HasValue("Y");

    // Writes only when the current state differs from the desired one. Show "Y" with an Inactive
    // timestamp clears it to null; any other value with no timestamp sets it to now. An existing
    // deactivation timestamp is not refreshed on every import.
    if (facilityToImport.Inactive.HasValue != !shouldBeActive)
    {
      facilityToImport.Inactive = shouldBeActive ? null : now;
      wasChanged                = true;
    }

    // Every imported facility is moved to the default site, even if it was assigned to another
    // site.
    if (facilityToImport.SiteId != siteId)
    {
      facilityToImport.SiteId = siteId;
      wasChanged              = true;
    }

    // Associations are only added, never removed. A facility keeps links to location types that
    // are no longer in the active set.
    var locationTypes     = new HashSet<Guid>(locations.Select(f => f.LocationTypeId));

    foreach (var locationTypeId in activeLocationTypeIds)
    {
      if (!locationTypes.Contains(locationTypeId))
      {
        locations.Add(new FacilityLocationTypeAssociation
                      {
          FacilityId     = facilityId,
          LocationTypeId = locationTypeId,
        });

        wasChanged = true;
      }
    }

    //  Insert or update?
    if (isNew)
    {
      // A new facility is always added, whether or not wasChanged was set.
      var (success, id) = _saveFacilityService.AddFacility(facilityToImport, locations);

      if (!success)
      {
        Logger.Error($"Error {id} occurred when saving facility '{facilityId}' with code '{code}'.");

        var errorMessage = String.Format(ResourceFiles.Resources.HiTrackPickListImporter_HospitalImportFailure ?? "{0} / {1}", code, id);
        messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, errorMessage);

        // Null marks this row as failed for the caller; its id stays in foundIds.
        return null;
      }
    }
    else if (wasChanged)
    {
      var (success, id) = _saveFacilityService.UpdateFacility(facilityToImport, locations);

      if (!success)
      {
        Logger.Error($"Error {id} occurred when updating facility '{facilityId}' with import code '{code}'.");

        var errorMessage = String.Format(ResourceFiles.Resources.HiTrackPickListImporter_HospitalImportFailure ?? "{0} / {1}", code, id);
        messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, errorMessage);

        // On an update failure, the in-memory facility keeps its changed fields and added
        // associations even though they were not stored.
        return null;
      }
    }

    //  Done!
    return facilityPlus;
  }

  /// <summary>
  ///   Deactivates a facility that is part of import as authoritative, but was not found for update or insertion by
  ///   the content of the import file.
  /// </summary>
  private void DeactivateFacility(FacilityWithLocations facilityPlus,
                                  ISet<Guid> foundIds,
                                  IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
  {
    //
    //  Exceptional situations?
    //
    var facility = facilityPlus.Facility;

    // Facilities that are already inactive are left alone, so their original deactivation
    // timestamp is kept.
    if (facility.Inactive.HasValue)
    {
      return;
    }

    // Facilities that the import created or updated in this run are skipped.
    if (foundIds.Contains(facility.Id))
    {
      return;
    }

    //  Do the deactivation
    facility.Inactive = DateTimeInformationService.Now;

    // Inactive is set in memory before the save, so a failed save leaves the object marked
    // inactive but not persisted.
    var (success, id) = _saveFacilityService.UpdateFacility(facility, facilityPlus.Locations);

    // A failed deactivation is only logged and reported as a message; the import goes on without
    // stopping.
    if (!success)
    {
      var code = facility.Code;
      Logger.Error($"Error {id} occurred when deactivating facility '{facility.Id}' with code '{code}'. ");

      var errorMessage = String.Format(ResourceFiles.Resources.HiTrackPickListImporter_HospitalDeactivationFailure ?? "{0} / {1}", code, id);
      messagingService.Add(HiTrackDataExchangeMessageCategory.SingleDeactivationFailure, errorMessage);
    }
  }

  #endregion
}
