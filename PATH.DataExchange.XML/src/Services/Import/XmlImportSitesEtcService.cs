/*
 * Adds sites, location types and facilities from an import that are not yet stored, and returns,
 * for each kind, the IDs known afterwards. Each kind loads its stored IDs into a set and runs
 * every entry through ImportOne, which validates the ID, passes over known ones, calls a save
 * delegate and adds the ID to the set on success. Sites and location types are imported first
 * because facilities refer to them. A facility keeps its site and its location type associations
 * only when their IDs are in the sets built just before. The three save services signal success
 * through different result members, and each delegate maps its member to a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.DataExchange.XML;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of sites, location types and facilities from XML resource; known entries are not updated.
    /// </summary>
    internal class XmlImportSitesEtcService : IXmlImportSitesEtcService
    {
        private readonly ILogger _logger;
        private readonly ILoadSiteListService _loadSiteListService;
        private readonly ISaveSiteService _saveSiteService;
        private readonly ILoadLocationListService _loadLocationListService;
        private readonly ISaveLocationService _saveLocationService;
        private readonly ILoadFacilityListService _loadFacilityListService;
        private readonly ISaveFacilityService _saveFacilityService;

        public XmlImportSitesEtcService(ILogFactoryService logFactoryService,
            ILoadSiteListService loadSiteListService, ISaveSiteService saveSiteService,
            ILoadLocationListService loadLocationListService, ISaveLocationService saveLocationService,
            ILoadFacilityListService loadFacilityListService, ISaveFacilityService saveFacilityService)
        {
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _loadSiteListService = loadSiteListService ?? throw new ArgumentNullException(nameof(loadSiteListService));
            _saveSiteService = saveSiteService ?? throw new ArgumentNullException(nameof(saveSiteService));
            _loadLocationListService = loadLocationListService ?? throw new ArgumentNullException(nameof(loadLocationListService));
            _saveLocationService = saveLocationService ?? throw new ArgumentNullException(nameof(saveLocationService));
            _loadFacilityListService = loadFacilityListService ?? throw new ArgumentNullException(nameof(loadFacilityListService));
            _saveFacilityService = saveFacilityService ?? throw new ArgumentNullException(nameof(saveFacilityService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Imports sites, location types and facilities, in this order, since a facility refers to
        /// both. Returns the known site, facility and location type IDs, stored and imported.
        /// </summary>
        public (HashSet<Guid>, HashSet<Guid>, HashSet<Guid>) Import(XiMpLe record, IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            // The set starts with the stored site IDs and also gains those added below; the
            // facility step checks site references against it.
            var siteIds = new HashSet<Guid>(_loadSiteListService.Load(false).Select(s => s.Id));
            foreach (var site in record.Sites ?? Array.Empty<SiteType>())
            {
                // The delegate receives the ID already parsed by ImportOne. The success element of
                // the returned tuple decides whether the ID is recorded.
                ImportOne(site.Id, siteIds, XmlDataExchangeMessageCategory.ImportSiteSkipped, XmlResources.Xml_SkippedSite, messagingService,
                    id => _saveSiteService.AddSite(new Site
                    {
                        Id = id, Name = site.Name, Code = site.Code, Description = site.Description, Created = site.Created, Modified = site.Modified
                    }).success);
            }

            // Location types are handled before facilities so that a facility can be associated
            // with ones imported from the same file.
            var locationTypeIds = new HashSet<Guid>(_loadLocationListService.Load(false).Select(l => l.Id));
            foreach (var location in record.LocationTypes ?? Array.Empty<LocationTypeType>())
            {
                // For a location type, the justAdded element of the result is taken as success.
                ImportOne(location.Id, locationTypeIds, XmlDataExchangeMessageCategory.ImportLocationSkipped, XmlResources.Xml_SkippedLocation, messagingService,
                    id => _saveLocationService.AddLocation(new LocationType
                    {
                        Id = id, Name = location.Name, Code = location.Code, Description = location.Description, Created = location.Created, Modified = location.Modified
                    }).justAdded);
            }

            // Facility IDs are loaded only after sites and location types have been imported.
            var facilityIds = new HashSet<Guid>(_loadFacilityListService.Load(false).Select(f => f.Id));
            foreach (var facility in record.Facilities ?? Array.Empty<FacilityType>())
            {
                ImportOne(facility.Id, facilityIds, XmlDataExchangeMessageCategory.ImportFacilitySkipped, XmlResources.Xml_SkippedFacility, messagingService,
                    id =>
                    {
                        // References to sites and location types that are neither stored nor imported are left out.
                        Guid? siteId = Guid.TryParse(facility.SiteId, out var parsedSiteId) && siteIds.Contains(parsedSiteId) ? parsedSiteId : null;
                        // An association entry that fails to parse becomes Guid.Empty and goes
                        // through the same known-ID filter as every other value, and Distinct
                        // removes repeats. Example: entries [A, A, B] with only A known give one
                        // association, to A.
                        var associations = (facility.LocationAssociation ?? Array.Empty<string>())
                            .Select(l => Guid.TryParse(l, out var locationTypeId) ? locationTypeId : Guid.Empty)
                            .Where(locationTypeIds.Contains)
                            .Distinct()
                            .Select(locationTypeId => new FacilityLocationTypeAssociation { FacilityId = id, LocationTypeId = locationTypeId })
                            .ToList();
                        // The facility and its associations are saved in one call, and IsSuccess
                        // of the result decides whether the ID is recorded.
                        return _saveFacilityService.AddFacility(new Facility
                        {
                            Id = id, SiteId = siteId, Name = facility.Name, Code = facility.Code, Description = facility.Description,
                            Created = facility.Created, Modified = facility.Modified
                        }, associations).IsSuccess;
                    });
            }

            // The tuple order is sites, facilities, location types, which differs from the import
            // order; the caller deconstructs it in this order.
            return (siteIds, facilityIds, locationTypeIds);
        }

        /// <summary>
        /// Adds one entry whose ID is valid and not yet known; every other entry, and a failed add,
        /// is reported as skipped.
        /// </summary>
        private void ImportOne(string id, HashSet<Guid> knownIds, XmlDataExchangeMessageCategory skippedCategory, string skippedText,
            IMessagingService<XmlDataExchangeMessageCategory> messagingService, Func<Guid, bool> add)
        {
            // Stays true unless the save succeeds, so every early return and every exception ends
            // in a skipped report from the finally block.
            var skipped = true;
            try
            {
                // An invalid ID is logged as an error before it is reported as skipped.
                if (!Guid.TryParse(id, out var entryId))
                {
                    _logger.Error($"Skipping entry with invalid internal ID '{id}'.");
                    return;
                }

                // A known ID, whether stored or added earlier in this call, is not saved again and
                // is reported as skipped.
                if (knownIds.Contains(entryId))
                {
                    return;
                }

                // A save that returns false is not logged here; it is only reported as skipped.
                if (add(entryId))
                {
                    knownIds.Add(entryId);
                    skipped = false;
                }
            }
            catch (Exception e)
            {
                // An exception is logged and reported as an error message before the skipped
                // report.
                _logger.Error(e, $"Failure while importing '{id}'.");
                messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
            }
            finally
            {
                if (skipped)
                {
                    // The warning names the category by its enum name, and a missing resource text
                    // falls back to the format "{0}", which reports only the ID.
                    _logger.Warning($"Skipped import of {skippedCategory} {id}");
                    messagingService.Add(skippedCategory, string.Format(skippedText ?? "{0}", id));
                }
            }
        }
    }
}
