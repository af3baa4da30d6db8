/*
 * Builds, for one device, the list of facilities (with their sites and allowed location types)
 * that the device configuration should receive, in a blocking form and an awaitable form that
 * follow the same steps. Each call first checks the device capabilities and whether site and
 * facility management is active. It then resolves the device's facilities, the sites they belong
 * to, the facility-to-location-type associations and the location types, and joins them into one
 * entry per facility. When no facility is found but location types are, one entry carrying only
 * location types is returned. Exceptions inside the main body are logged and turned into a failed
 * result with a message id.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services.FacilityLocationTypes;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services.LocationTypes;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.Dto;
using QuareVel.Dto.SiteFacilityManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SiteManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace QuareVel.DeviceConfigurationSynchronization.Services.Facilities
{
    /// <summary>
    /// Fields are set once in the constructor and never changed, and every call builds its own
    /// local lists, so no state is carried from one call to the next.
    /// </summary>
    internal class DeviceFacilityAndLocationTypeConfigurationCollectionService : ICollectDeviceFacilityLocationTypeService
    {
        private readonly ILogger _logger;
        private readonly ILoadConfigurationService<SiteFacilityManagementConfiguration> _siteFacilityManagementConfigurationService;
        private readonly ILoadSiteListDataAccessService _loadSiteDataAccessService;
        /// <summary>
        /// Used for three lookups: all facilities, facilities of one site, and their awaitable
        /// forms; any filtering by instrument is done in memory in this class.
        /// </summary>
        private readonly ILoadFacilityListDataAccessService _loadSiteFacilitiesDataAccessService;
        private readonly ILoadFacilityLocationTypesDataAccessService _facilityLocationTypeAssociationLoadingDataAccessService;
        private readonly ILoadLocationTypesDataAccessServices _locationTypeLoadingDataAccessService;
        /// <summary>
        /// Loads every location type and is used only when no facility-to-location-type
        /// associations were found, whereas _locationTypeLoadingDataAccessService loads just the
        /// location types whose ids are passed in.
        /// </summary>
        private readonly ILoadLocationListService _loadAllLocationTypesService;
        private readonly ILoadInstrumentFacilityAssociationListDataAccessService _loadInstrumentFacilitiesDataAccessService;
        private readonly IEnumerableExtensionsService _enumerableService;
        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException here, so later
        /// code never null-checks the fields. The log factory is used only to create the named
        /// logger and is not kept.
        /// </summary>
        public DeviceFacilityAndLocationTypeConfigurationCollectionService(ILogFactoryService logFactoryService, ILoadConfigurationService<SiteFacilityManagementConfiguration> siteFacilityManagementConfigurationService, ILoadSiteListDataAccessService loadSiteDataAccessService, ILoadInstrumentFacilityAssociationListDataAccessService loadInstrumentFacilitiesDataAccessService, ILoadFacilityLocationTypesDataAccessService facilityLocationTypeAssociationLoadingDataAccessService, ILoadFacilityListDataAccessService loadSiteFacilitiesDataAccessService, ILoadLocationTypesDataAccessServices locationTypeLoadingDataAccessService, ILoadLocationListService loadAllLocationTypesService, IEnumerableExtensionsService enumerableService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _facilityLocationTypeAssociationLoadingDataAccessService = (facilityLocationTypeAssociationLoadingDataAccessService ?? throw new ArgumentNullException(nameof(facilityLocationTypeAssociationLoadingDataAccessService)));
            _siteFacilityManagementConfigurationService = (siteFacilityManagementConfigurationService ?? throw new ArgumentNullException(nameof(siteFacilityManagementConfigurationService)));
            _loadSiteDataAccessService = (loadSiteDataAccessService ?? throw new ArgumentNullException(nameof(loadSiteDataAccessService)));
            _loadInstrumentFacilitiesDataAccessService = (loadInstrumentFacilitiesDataAccessService ?? throw new ArgumentNullException(nameof(loadInstrumentFacilitiesDataAccessService)));
            _loadSiteFacilitiesDataAccessService = (loadSiteFacilitiesDataAccessService ?? throw new ArgumentNullException(nameof(loadSiteFacilitiesDataAccessService)));
            _locationTypeLoadingDataAccessService = (locationTypeLoadingDataAccessService ?? throw new ArgumentNullException(nameof(locationTypeLoadingDataAccessService)));
            _loadAllLocationTypesService = (loadAllLocationTypesService ?? throw new ArgumentNullException(nameof(loadAllLocationTypesService)));
            _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// The argument checks run before the try block, so a null site information or capabilities
        /// object throws to the caller instead of becoming a failed result. On success the list
        /// holds one entry per resolved non-null facility, in the order the facilities were loaded.
        /// </summary>
        public DtoBusinessResultEntities<DtoDeviceFacilityInformation> Get(IClient client, Guid? registeredInstrumentId, IProvideSiteInformation deviceSiteInformation, IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities)
        {
            if (deviceSiteInformation == null)
                throw new ArgumentNullException(nameof(deviceSiteInformation));
            if (deviceConfigurationCapabilities == null)
                throw new ArgumentNullException(nameof(deviceConfigurationCapabilities));
            // Every early return hands back this same empty list with success true, so callers see
            // nothing to configure rather than an error.
            List<DtoDeviceFacilityInformation> facilitiesAndLocationTypeList = new List<DtoDeviceFacilityInformation>();
            try
            {
                // A device that accepts neither facilities nor location types gets an empty
                // successful result without the configuration or data store being read. If either
                // limit is at least 1 the method continues; for example, MaxFacilities 0 with
                // MaxLocationTypes 5 skips facility loading but still loads location types.
                if (deviceConfigurationCapabilities.MaxFacilities < 1 && deviceConfigurationCapabilities.MaxLocationTypes < 1)
                    return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(true, facilitiesAndLocationTypeList);
                SiteFacilityManagementConfiguration configuration = _siteFacilityManagementConfigurationService.Load();
                // With site and facility management switched off, no data is loaded and the result
                // is empty but successful.
                if (!configuration.IsSiteFacilityManagementActive)
                    return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(true, facilitiesAndLocationTypeList);
                List<Facility> deviceFacilities = new List<Facility>();
                // With MaxFacilities 0, deviceFacilities stays empty, which later also skips site
                // and association loading and leads to the location-types-only branch.
                if (deviceConfigurationCapabilities.MaxFacilities > 0)
                {
                    // Sources are tried from most to least specific: facilities assigned to the
                    // registered instrument, then facilities of the device's site, then all
                    // facilities.
                    if (registeredInstrumentId.HasValue)
                    {
                        // Associations without a facility id are dropped and duplicates removed,
                        // so the set only holds ids that can match a facility.
                        HashSet<Guid?> individualFacilityList = _enumerableService.ToHashSet(_loadInstrumentFacilitiesDataAccessService.LoadInstrumentFacilityAssociationsByInstrumentIds(new List<Guid>() { registeredInstrumentId.Value })
                                                                                                                                      .Where(f => f.FacilityId.HasValue)
                                                                                                                                      .Select(f => f.FacilityId)
                                                                                                                                      .Distinct());
                        if (individualFacilityList.Any())
                        {
                            // All facilities are loaded and filtered in memory against the
                            // instrument's set; an association whose facility is not among the
                            // loaded ones simply drops out.
                            deviceFacilities = _loadSiteFacilitiesDataAccessService.LoadFacilities(true)
                                                                                .Where(f => individualFacilityList.Contains(f.Id))
                                                                                .ToList();
                        }
                    }
                    // This fallback runs when no instrument id was given, when the instrument has
                    // no facility associations, or when none of its associated ids matched a
                    // loaded facility.
                    if (!deviceFacilities.Any())
                    {
                        if (deviceSiteInformation.SiteId != null)
                        {
                            deviceFacilities = _loadSiteFacilitiesDataAccessService.LoadFacilitiesBySiteId(deviceSiteInformation.SiteId.Value).ToList();
                        }
                        else
                        {
                            // Without a site id, the device receives every facility returned by
                            // this load.
                            deviceFacilities = _loadSiteFacilitiesDataAccessService.LoadFacilities(true).ToList();
                        }
                    }
                }
                IEnumerable<Site> sites = new List<Site>();
                if (deviceFacilities.Any())
                {
                    // Facilities without a site are skipped; because the nulls are removed first,
                    // Cast<Guid> unboxes each remaining value. Distinct keeps one id per site, so
                    // three facilities on sites S1, S1 and none give [S1].
                    List<Guid> siteIds = deviceFacilities.Where(f =>
                    {
                        if (f == null)
                            return false;
                        return f.SiteId.HasValue;
                    }).Select(f => f.SiteId).Cast<Guid>().Distinct().ToList();
                    // The site loader is not called with an empty id list; sites then stays empty
                    // and every entry's Site ends up null.
                    if (siteIds.Any())
                    {
                        sites = _loadSiteDataAccessService.Load(siteIds).ToList();
                    }
                }
                List<FacilityLocationTypeAssociation> facilityLocationTypeAssociations = new List<FacilityLocationTypeAssociation>();
                // Associations are only looked up when the device accepts location types and there
                // are facilities to look them up for.
                if (deviceConfigurationCapabilities.MaxLocationTypes > 0 && deviceFacilities.Any())
                {
                    List<Guid> facilityIds = deviceFacilities.Where(f => f != null && f.Id != null).Select(f => f.Id).ToList();
                    if (facilityIds.Any())
                    {
                        facilityLocationTypeAssociations = _facilityLocationTypeAssociationLoadingDataAccessService.Get(facilityIds).ToList();
                    }
                }
                List<LocationType> locationTypes = new List<LocationType>();
                if (deviceConfigurationCapabilities.MaxLocationTypes > 0)
                {
                    // With associations, only the location types they reference are loaded.
                    // Without any associations (for example because MaxFacilities is 0 or the
                    // facilities have none), every location type is loaded instead.
                    if (facilityLocationTypeAssociations.Any())
                    {
                        // Null associations are skipped, and each location type id is requested
                        // once even when several facilities share it.
                        List<Guid> locationTypeIds = facilityLocationTypeAssociations.Where(flt =>
                        {
                            if (flt == null)
                                return false;
                            return flt.LocationTypeId != null;
                        }).Select(flt => flt.LocationTypeId).Distinct().ToList();
                        locationTypes = _locationTypeLoadingDataAccessService.Get(locationTypeIds).ToList();
                    }
                    else
                    {
                        // If facilities exist but none has an association, this full list is still
                        // loaded, yet each facility entry below gets an empty LocationTypes list
                        // because its filter finds no ids; the full list is returned as is only by
                        // the location-types-only branch.
                        locationTypes = _loadAllLocationTypesService.Load(true).ToList();
                    }
                }
                if (deviceFacilities.Any())
                {
                    // Worked example: facilities A on site S1 and B with no site, with
                    // associations A→L1, A→L2 and B→L2, give entry A with site S1 and [L1, L2],
                    // and entry B with a null site and [L2].
                    foreach (Facility facility in deviceFacilities)
                    {
                        if (facility != null)
                        {
                            // These are the location type ids assigned to this facility; the
                            // null-conditional access skips null entries in the association list.
                            List<Guid> facilityLocationIds = facilityLocationTypeAssociations.Where(x => x?.FacilityId == facility.Id).Select(x => x.LocationTypeId).ToList();
                            // The site is matched by id. When the facility has no site, or its
                            // site was not among the loaded ones, FirstOrDefault yields null for
                            // Site.
                            facilitiesAndLocationTypeList.Add(new DtoDeviceFacilityInformation()
                            {
                                Site = sites.FirstOrDefault(s =>
                                {
                                    Guid? tempSiteId = s?.Id;
                                    return tempSiteId == facility.SiteId;
                                }),
                                Facility = facility,
                                LocationTypes = locationTypes.Where(lt => lt != null && facilityLocationIds.Contains(lt.Id)).ToList()
                            });
                        }
                    }
                }
                else if (locationTypes.Any())
                {
                    // In MAX capabilities it is also supported to only provide the locations
                    facilitiesAndLocationTypeList.Add(new DtoDeviceFacilityInformation()
                    {
                        Site = null,
                        Facility = null,
                        LocationTypes = locationTypes
                    });
                }
                // Also reached with an empty list when neither facilities nor location types were
                // found, which is still reported as success.
                return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(true, facilitiesAndLocationTypeList);
            }
            catch (DataStoreException exception)
            {
                // Data store failures carry the database-specific message id, and any entries
                // built so far are discarded.
                _logger.Error(exception, "Failure while loading device facilities and location types from data store.");
                return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(false, FacilityManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // Any other failure becomes a generic failure result after logging. This includes
                // a null configuration, or a loader returning null, which makes the following LINQ
                // call throw.
                _logger.Error(exception, "Failure while loading device facilities and location types.");
                return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(false, FacilityManagementMessageIds.GeneralFailure);
            }
        }

        /// <summary>
        /// Follows the same steps, fallbacks and early returns as Get, awaiting each loader with
        /// the given token one after another. It also skips null associations and null facilities
        /// while filtering by instrument.
        /// </summary>
        public async Task<DtoBusinessResultEntities<DtoDeviceFacilityInformation>> GetAsync(IClient client, Guid? registeredInstrumentId, IProvideSiteInformation deviceSiteInformation, IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities, CancellationToken cancellationToken)
        {
            if (deviceSiteInformation == null)
                throw new ArgumentNullException(nameof(deviceSiteInformation));
            if (deviceConfigurationCapabilities == null)
                throw new ArgumentNullException(nameof(deviceConfigurationCapabilities));
            List<DtoDeviceFacilityInformation> facilitiesAndLocationTypeList = new List<DtoDeviceFacilityInformation>();
            try
            {
                if (deviceConfigurationCapabilities.MaxFacilities < 1 && deviceConfigurationCapabilities.MaxLocationTypes < 1)
                    return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(true, facilitiesAndLocationTypeList);
                SiteFacilityManagementConfiguration configuration = _siteFacilityManagementConfigurationService.Load();
                if (!configuration.IsSiteFacilityManagementActive)
                    return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(true, facilitiesAndLocationTypeList);
                List<Facility> deviceFacilities = new List<Facility>();
                if (deviceConfigurationCapabilities.MaxFacilities > 0)
                {
                    if (registeredInstrumentId.HasValue)
                    {
                        // The associations are awaited in full before filtering, and null entries
                        // are removed along with those lacking a facility id.
                        HashSet<Guid?> individualFacilityList = _enumerableService.ToHashSet((await _loadInstrumentFacilitiesDataAccessService.LoadInstrumentFacilityAssociationsByInstrumentIdsAsync(new List<Guid>() { registeredInstrumentId.Value }, cancellationToken))
                                                                                                                                      .Where(f => f != null && f.FacilityId.HasValue)
                                                                                                                                      .Select(f => f.FacilityId)
                                                                                                                                      .Distinct());
                        if (individualFacilityList.Any())
                        {
                            // When the filter below matches nothing, the fallback may load the
                            // facility list a second time, by site or in full.
                            IEnumerable<Facility> facilities = await _loadSiteFacilitiesDataAccessService.LoadFacilitiesAsync(true, cancellationToken);
                            deviceFacilities = facilities.Where(f => f != null && individualFacilityList.Contains(f.Id))
                                                         .ToList();
                        }
                    }
                    if (!deviceFacilities.Any())
                    {
                        if (deviceSiteInformation.SiteId != null)
                        {
                            // The same site-then-all fallback as in Get, used when the instrument
                            // yields no matching facility.
                            IEnumerable<Facility> sitesFacilities = await _loadSiteFacilitiesDataAccessService.LoadFacilitiesBySiteIdAsync(deviceSiteInformation.SiteId.Value, cancellationToken);
                            deviceFacilities = sitesFacilities.ToList();
                        }
                        else
                        {
                            deviceFacilities = (await _loadSiteFacilitiesDataAccessService.LoadFacilitiesAsync(true, cancellationToken)).ToList();
                        }
                    }
                }
                IEnumerable<Site> sites = new List<Site>();
                if (deviceFacilities.Any())
                {
                    List<Guid> siteIds = deviceFacilities.Where(f =>
                    {
                        if (f == null)
                            return false;
                        return f.SiteId.HasValue;
                    }).Select(f => f.SiteId).Cast<Guid>().Distinct().ToList();
                    if (siteIds.Any())
                    {
                        // Awaited only when at least one facility has a site; otherwise sites
                        // stays empty and every Site stays null.
                        sites = (await _loadSiteDataAccessService.LoadAsync(siteIds, cancellationToken)).ToList();
                    }
                }
                List<FacilityLocationTypeAssociation> facilityLocationTypeAssociations = new List<FacilityLocationTypeAssociation>();
                if (deviceConfigurationCapabilities.MaxLocationTypes > 0 && deviceFacilities.Any())
                {
                    List<Guid> facilityIds = deviceFacilities.Where(f => f != null && f.Id != null).Select(f => f.Id).ToList();
                    if (facilityIds.Any())
                    {
                        // As in Get, this load happens only when location types are accepted and
                        // facility ids exist.
                        facilityLocationTypeAssociations = (await _facilityLocationTypeAssociationLoadingDataAccessService.GetAsync(facilityIds, cancellationToken)).ToList();
                    }
                }
                List<LocationType> locationTypes = new List<LocationType>();
                if (deviceConfigurationCapabilities.MaxLocationTypes > 0)
                {
                    if (facilityLocationTypeAssociations.Any())
                    {
                        List<Guid> locationTypeIds = facilityLocationTypeAssociations.Where(flt =>
                        {
                            if (flt == null)
                                return false;
                            return flt.LocationTypeId != null;
                        }).Select(flt => flt.LocationTypeId).Distinct().ToList();
                        // Loads only the location types referenced by the facilities'
                        // associations, each id once.
                        locationTypes = (await _locationTypeLoadingDataAccessService.GetAsync(locationTypeIds, cancellationToken)).ToList();
                    }
                    else
                    {
                        // Without associations every location type is loaded, which is what the
                        // location-types-only entry returns when no facility was resolved.
                        locationTypes = (await _loadAllLocationTypesService.LoadAsync(true, cancellationToken)).ToList();
                    }
                }
                if (deviceFacilities.Any())
                {
                    foreach (Facility facility in deviceFacilities)
                    {
                        if (facility != null)
                        {
                            // Same per-facility join as in Get, so the worked example there
                            // applies unchanged.
                            List<Guid> facilityLocationIds = facilityLocationTypeAssociations.Where(x => x?.FacilityId == facility.Id).Select(x => x.LocationTypeId).ToList();
                            facilitiesAndLocationTypeList.Add(new DtoDeviceFacilityInformation()
                            {
                                Site = sites.FirstOrDefault(s =>
                                {
                                    Guid? tempSiteId = s?.Id;
                                    return tempSiteId == facility.SiteId;
                                }),
                                Facility = facility,
                                LocationTypes = locationTypes.Where(lt => lt != null && facilityLocationIds.Contains(lt.Id)).ToList()
                            });
                        }
                    }
                }
                else if (locationTypes.Any())
                {
                    // In MAX capabilities it is also supported to only provide the locations
                    facilitiesAndLocationTypeList.Add(new DtoDeviceFacilityInformation()
                    {
                        Site = null,
                        Facility = null,
                        LocationTypes = locationTypes
                    });
                }
                // An empty list here still means success, matching the early returns above.
                return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(true, facilitiesAndLocationTypeList);
            }
            catch (DataStoreException exception)
            {
                // As in Get, data store errors are logged and mapped to the database message id
                // instead of being rethrown.
                _logger.Error(exception, "Failure while loading device facilities and location types from data store.");
                return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(false, FacilityManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // An OperationCanceledException thrown by a loader on cancellation is also caught
                // here, so cancellation ends in a GeneralFailure result rather than a cancelled
                // task.
                _logger.Error(exception, "Failure while loading device facilities and location types.");
                return new DtoBusinessResultEntities<DtoDeviceFacilityInformation>(false, FacilityManagementMessageIds.GeneralFailure);
            }
        }
    }
}
