/*
 * Brings the home site, the location types and the facilities in line with a received S4H
 * configuration response, using the site, facility and location services passed to the
 * constructor. ImportSiteFacilityAndLocationTypes runs three stages in a fixed order and stops at
 * the first failure. First it ensures the home site exists and is active, then it creates or
 * reactivates the location types the received facilities name, then it creates or updates the
 * facilities and links them to those types through the name-to-id map the second stage returns.
 * Each stage deactivates what the data no longer lists. Stages catch their own exceptions, log
 * them, post a message to the context's MessageService and return a failure flag instead of
 * throwing. Existing records are matched first by code or name and then by the Guid that
 * GenerateGuid returns for that code, and new records take that Guid as their Id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.Extensions;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.SiteManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Import
{
	/// <summary>
	/// Keeps no state between calls apart from the injected services; all working lists are loaded
	/// and built inside each import call.
	/// </summary>
	internal class S4HSiteDataImportService : S4HImportBase, IProvideS4HSiteDataImportService
	{
		#region Constructor

		/// <summary>
		/// The logging, date-time and MD5 hashing services go to the base class. Every other
		/// dependency is required and is checked for null here.
		/// </summary>
		public S4HSiteDataImportService(
			ILogFactoryService logFactoryService,
			IProvideSiteManagementService siteManagementService,
			IProvideFacilityManagementService facilitiesDatabaseServiceService,
			ILoadLocationListService loadLocationListService,
			ISaveFacilityService saveFacilityService,
			ISaveLocationService saveLocationService,
			QuareVel.Calendar.Contracts.Services.IProvideDateTimeInformation dateTimeInformationService,
			IProvideMd5HashComputationService md5HashService)
			: base(logFactoryService, dateTimeInformationService, md5HashService)
		{
			_provideSiteManagementService = siteManagementService ?? throw new ArgumentNullException(nameof(siteManagementService));
			_facilitiesDatabaseService = facilitiesDatabaseServiceService ?? throw new ArgumentNullException(nameof(facilitiesDatabaseServiceService));
			_loadLocationListService = loadLocationListService ?? throw new ArgumentNullException(nameof(loadLocationListService));
			_saveFacilityService = saveFacilityService ?? throw new ArgumentNullException(nameof(saveFacilityService));
			_saveLocationService = saveLocationService ?? throw new ArgumentNullException(nameof(saveLocationService));
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns success together with the home site Id, or (false, Guid.Empty) when any stage
		/// fails. The stage that failed has already posted its own message, so callers only need
		/// the flag.
		/// </summary>
		public (bool, Guid) ImportSiteFacilityAndLocationTypes(IS4HDataExchangeContext dataExchangeContext, espSyncAllResponse receivedS4HConfigurationData)
		{
			// This one failure tuple is returned from all three early exits, so a caller can't
			// tell which stage failed from the result alone.
			var failureResult = (success: false, Guid.Empty);
			var siteImportResult = ImportHomeSite(dataExchangeContext);
			if (!siteImportResult.success || !siteImportResult.homeSiteId.HasValue)
			{
				return failureResult;
			}

			// Null facility data is treated as an empty array. The location stage then returns an
			// empty active map, and the facility stage keeps every current facility active.
			var receivedS4HFacilities = receivedS4HConfigurationData.SiteFacilityData ?? Array.Empty<FacilityDetails>();
			var locationTypeImportResult = ImportLocationTypes(receivedS4HFacilities, dataExchangeContext);
			if (!locationTypeImportResult.success)
			{
				return failureResult;
			}

			// The home site Id has already been checked for a value, so .Value is safe here. A
			// null location map is replaced with an empty one, which means no facility gets any
			// location type association.
			var facilityImportResult = ImportFacilities(receivedS4HFacilities, siteImportResult.homeSiteId.Value, locationTypeImportResult.activeLocationTypes ?? new Dictionary<string, Guid>(), dataExchangeContext);
			if (!facilityImportResult)
			{
				return failureResult;
			}

			return (success: true, siteImportResult.homeSiteId.Value);
		}

		/// <summary>
		/// The returned homeSiteId is null only when the home site code is missing. On an exception
		/// the method returns Guid.Empty, so callers must check success first.
		/// </summary>
		private (bool success, Guid? homeSiteId) ImportHomeSite(IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			// The home site code comes from the preset settings, the same value ValidateSetting
			// checks.
			var homeSiteCode = dataExchangeContext.S4HDataExchangePresetSettings.HomeSite;
			if (string.IsNullOrEmpty(homeSiteCode))
			{
				dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.ConfigurationSiteMissing, EspResources.Esp_ConfigurationSiteMissing);
				return (success: false, null);
			}

			try
			{
				var allSites = _provideSiteManagementService.LoadSites();
				var hasChanges = false;
				var newSiteGuid = GenerateGuid(homeSiteCode);
				// The code match is ordinal, so it is case-sensitive: a site coded "abc" doesn't
				// match the setting "ABC".
				var site = allSites.FirstOrDefault(s => String.Compare(s.Code, homeSiteCode, StringComparison.Ordinal) == 0);
				if (site == null)
				{
					//deliberately want to find site by ID, app either has to remove site with that ID, or 
					//change the site code
					site = allSites.FirstOrDefault(s => s.Id == newSiteGuid);
					if (site != null)
					{
						// A site found only by the generated Id takes the configured code, so the
						// next run will match it by code.
						site.Code = homeSiteCode;
						hasChanges = true;
					}
				}

				Site currentSite;
				if (site == null)
				{
					// A new site uses the code as its name as well, and Created and Modified share
					// one timestamp.
					var now = DateTimeInformationService.Now;
					currentSite = new Site
					{
						Id = newSiteGuid,
						Name = homeSiteCode,
						Code = homeSiteCode,
						Created = now,
						Modified = now
					};

					// The save returns a tuple: Item1 is the success flag and Item2 is put into
					// the exception text. The exception is caught below and turned into a
					// SiteImportFailure message.
					var saveResult = _provideSiteManagementService.SaveNew(currentSite);
					if (!saveResult.Item1)
					{
						throw new DataExchangeException($"Error {saveResult.Item2}");
					}
				}
				else
				{
					currentSite = site;
					// A site that exists but is inactive is reactivated. It is saved only when it
					// was reactivated or its code was changed above.
					if (currentSite.Inactive != null)
					{
						currentSite.Inactive = null;
						hasChanges = true;
					}

					if (hasChanges)
					{
						var saveResult = _provideSiteManagementService.SaveChanged(currentSite);
						if (!saveResult.Item1)
						{
							throw new DataExchangeException($"Error {saveResult.Item2}");
						}
					}
				}

				var homeSiteId = currentSite.Id;
				// Every active site other than the home site is deactivated. For example, with
				// sites A (home), B (active) and C (already inactive), only B is listed here.
				var sitesToBeDeactivated = allSites.Where(s => s.Inactive == null && s.Id != homeSiteId).ToList();

				List<Facility> allFacilities = null;

				foreach (var siteToDeactivate in sitesToBeDeactivated)
				{
					if (siteToDeactivate == null)
					{
						continue;
					}

					// The facility list is loaded once, and only when there is at least one site
					// to deactivate.
					allFacilities ??= _facilitiesDatabaseService.GetAll();

					var now = DateTimeInformationService.Now;
					// One timestamp is used for the site and for every facility under it that gets
					// deactivated in this pass.
					siteToDeactivate.Inactive = now;

					var siteUpdateResult = _provideSiteManagementService.SaveChanged(siteToDeactivate);
					if (!siteUpdateResult.Item1)
					{
						throw new DataExchangeException($"Error: {siteUpdateResult.Item2}");
					}

					var assignedFacilities = allFacilities.Where(f => f.SiteId == siteToDeactivate.Id).ToList();
					foreach (var facility in assignedFacilities)
					{
						if (facility == null)
						{
							continue;
						}

						// The facility is saved, with an empty association list, when it still has
						// location types, when it is being deactivated now, or both. An already
						// inactive facility with no location types is left untouched.
						var hasLocationTypes = false;
						var currentLocationTypes = _facilitiesDatabaseService.CountLocationTypes(facility.Id);
						hasLocationTypes |= currentLocationTypes > 0;

						if (facility.Inactive == null)
						{
							facility.Inactive = now;
							hasLocationTypes = true;
						}

						if (hasLocationTypes)
						{
							// The save passes an empty association list for every facility of a
							// deactivated site.
							var updateFacilityResult = _saveFacilityService.UpdateFacility(facility, new List<FacilityLocationTypeAssociation>());
							if (!updateFacilityResult.Item1)
							{
								throw new DataExchangeException($"Error: {updateFacilityResult.Item2}");
							}
						}
					}
				}

				return (success: true, homeSiteId);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failure while creating / updating home site!");
				// The failure is logged and also reported as a SiteImportFailure message that
				// includes the exception text.
				dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.SiteImportFailure, FormatWithException(EspResources.Esp_SiteImportFailure, e));

				return (success: false, Guid.Empty);
			}
		}

		/// <summary>
		/// On success it returns a dictionary that maps each location type name to its Id. The
		/// facility stage uses this map to turn received type names into association targets.
		/// </summary>
		private (bool success, Dictionary<string, Guid> activeLocationTypes) ImportLocationTypes(FacilityDetails[] receivedFacilityData, IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			try
			{
				// Null entries are skipped and the type names are normalized. The set removes
				// duplicates, so a type shared by many facilities is handled once.
				var locationTypesFromIncomingEspFacilities = new HashSet<string>(
					receivedFacilityData
						.Where(f => f != null)
						.Select(f => S4HNormalize(f.FacilityType)));

				var currentLocationTypes = _loadLocationListService.Load(false).ToList();
				// The per-name import runs before deactivation, so types that were just created or
				// reactivated are already in the list and in the active Id set. That keeps them
				// from being deactivated below.
				var importResult = ImportLocationTypes(locationTypesFromIncomingEspFacilities, currentLocationTypes, dataExchangeContext.MessageService);
				if (!importResult.success)
				{
					return (false, null);
				}

				var activeLocationTypes = importResult.activeLocationTypes;
				if (activeLocationTypes == null)
				{
					activeLocationTypes = new Dictionary<string, Guid>();
				}

				// Only the Ids matter for deactivation. An empty set, for example when no
				// facilities were received, deactivates every currently active location type.
				var activeLocationTypesIds = new HashSet<Guid>(activeLocationTypes.Values);

				var deactivateSuccess = DeactivateInactiveLocationTypes(currentLocationTypes, activeLocationTypesIds, dataExchangeContext.MessageService);
				return !deactivateSuccess ? (success: false, null) : (success: true, activeLocationTypes);
			}
			catch (Exception e)
			{
				Logger.Error(e, "S4H location import failure");
				dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.LocationImportFailure, FormatWithException(EspResources.Esp_LocationImportFailure, e));

				return (success: false, null);
			}
		}

		/// <summary>
		/// Matches each name against the current location types, creating or reactivating as
		/// needed, and records name to Id in the returned map. An empty name set returns success
		/// with an empty map.
		/// </summary>
		private (bool success, Dictionary<string, Guid> activeLocationTypes) ImportLocationTypes(HashSet<string> espLocationTypeNames, List<LocationType> currentLocationTypes, IMessagingService<EspDataExchangeMessageCategory> messagingService)
		{
			var activeLocationTypes = new Dictionary<string, Guid>();

			if (!espLocationTypeNames.Any())
			{
				return (true, activeLocationTypes);
			}

			try
			{
				// After this step both "Outpatient" and "Home Visit" are handled as separate
				// location types, each with its own entry in the result map.
				if (ContainsOutpatient(espLocationTypeNames))
				{
					//override location type name for outpatient, backend always returns Outpatient, but we need Home Visit
					espLocationTypeNames.Add("Home Visit");
				}

				foreach (var locationName in espLocationTypeNames)
				{
					if (string.IsNullOrEmpty(locationName))
					{
						continue;
					}

					var newLocationTypeGuid = GenerateGuid(locationName);

					// The type is looked up by ordinal name match first and by the generated Id
					// second. Unlike the site and facility imports, a type found by Id keeps its
					// stored name.
					var locationType = currentLocationTypes.FirstOrDefault(f => String.Compare(f.Name, locationName, StringComparison.Ordinal) == 0) ?? currentLocationTypes.FirstOrDefault(lt => lt.Id == newLocationTypeGuid);
					LocationType currentLocationType;

					if (locationType == null)
					{
						var now = DateTimeInformationService.Now;
						currentLocationType = new LocationType	{ Id = newLocationTypeGuid, Name = locationName, Code = locationName, Created = now, Modified = now };
						// The new type is added to the shared current list so that
						// DeactivateInactiveLocationTypes sees it. Its Id is in the active set, so
						// it stays active.
						currentLocationTypes.Add(currentLocationType);

						var saveResult = _saveLocationService.AddLocation(currentLocationType);
						if (!saveResult.Item1)
						{
							throw new DataExchangeException($"Error: {saveResult.Item2}");
						}
					}
					else if (locationType.Inactive != null)
					{
						currentLocationType = locationType;
						// A type that exists but is inactive is reactivated and saved. An active
						// match needs no save.
						currentLocationType.Inactive = null;

						var updateLocationResult = _saveLocationService.UpdateLocation(currentLocationType);
						if (!updateLocationResult.Item1)
						{
							throw new DataExchangeException($"Error: {updateLocationResult.Item2}");
						}
					}
					else
					{
						currentLocationType = locationType;
					}

					// The map key is the received name, not the stored one. A type found by Id
					// under another stored name is still keyed by the received name.
					activeLocationTypes[locationName] = currentLocationType.Id;
				}

				return (true, activeLocationTypes);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failure while importing location types.");
				messagingService.Add(EspDataExchangeMessageCategory.LocationImportFailure, FormatWithException(EspResources.Esp_LocationImportFailure, e));

				return (false, null);
			}
		}

		/// <summary>
		/// The match ignores case, so "OUTPATIENT" or "outpatient" also counts.
		/// </summary>
		private static bool ContainsOutpatient(HashSet<string> locationTypeNames)
		{
			var containsOutpatient = locationTypeNames.Any(facilityType => string.Compare(facilityType, "Outpatient", StringComparison.OrdinalIgnoreCase) == 0);
			return containsOutpatient;
		}

		/// <summary>
		/// Deactivates each active location type whose Id isn't in the active set. Types that are
		/// already inactive are skipped, so they keep their original deactivation time.
		/// </summary>
		private bool DeactivateInactiveLocationTypes(List<LocationType> currentLocationTypes, HashSet<Guid> activeLocationTypeIds, IMessagingService<EspDataExchangeMessageCategory> messagingService)
		{
			var inactiveLocationTypes = currentLocationTypes.Where(lt => lt.Inactive == null && !activeLocationTypeIds.Contains(lt.Id)).ToList();
			try
			{
				foreach (var inactiveLocationType in inactiveLocationTypes)
				{
					if (inactiveLocationType == null)
					{
						continue;
					}

					var now = DateTimeInformationService.Now;
					// Each type gets its own timestamp as it is deactivated.
					inactiveLocationType.Inactive = now;

					var updateLocationResult = _saveLocationService.UpdateLocation(inactiveLocationType);
					if (!updateLocationResult.Item1)
					{
						throw new DataExchangeException($"Error: {updateLocationResult.Item2}");
					}
				}

				return true;
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failure while deactivating location types.");
				messagingService.Add(EspDataExchangeMessageCategory.LocationDeactivationFailure, FormatWithException(EspResources.Esp_LocationDeactivationFailure, e));

				return false;
			}
		}

		/// <summary>
		/// Sorts the received rows, loads the current facilities with their location type
		/// associations, imports the rows, and then deactivates every facility not marked active.
		/// </summary>
		private bool ImportFacilities(FacilityDetails[] facilityDetails, Guid homeSiteId, Dictionary<string, Guid> activeLocationTypes, IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			try
			{
				// Ordering by FacilityID fixes the processing order. Because duplicates are
				// skipped later, the first row for an ID supplies that facility's name.
				var orderedReceivedFacilityDetails = facilityDetails
					.Where(f => f != null)
					.OrderBy(f => f.FacilityID)
					.ToList();

				//facilites, while backwards compatible, could be modelled better
				//one facility type can have misc amount of facility locations
				var currentFacilities = _facilitiesDatabaseService.GetAll();

				// The association map is read before any facility is saved, so it holds the
				// associations as they stood before this import.
				var currentFacilityLocationTypesMap = _facilitiesDatabaseService.GetLocationTypesMap(currentFacilities);
				var facilityImportResult = ImportFacilities(currentFacilities, currentFacilityLocationTypesMap, orderedReceivedFacilityDetails, homeSiteId, activeLocationTypes, dataExchangeContext);
				if (!facilityImportResult.success)
				{
					return false;
				}

				// The same current list is passed on. It now includes facilities added during
				// import, and those are in the active set.
				var activeFacilities = facilityImportResult.activeFacilities ?? new HashSet<Guid>();
				var deactivationResult = DeactivateUnusedFacilities(currentFacilities, activeFacilities, dataExchangeContext);
				if (!deactivationResult.success)
				{
					return false;
				}

				// A null locationAdded, returned when nothing was received, is not equal to false,
				// so no "no changes" message is tracked in that case. The message appears only
				// when rows were processed without adds or modifications and nothing was
				// deactivated.
				if (facilityImportResult.locationAdded == false && deactivationResult.unusedFacilitiesDeactivated == false)
				{
					dataExchangeContext.TrackingService.TrackMessage(
						dataExchangeContext, 
						EspDataExchangeMessageCategory.FacilityNoRegistrationChanges);
				}

				return true;
			}
			catch (Exception e)
			{
				Logger.Error(e, "Facility import failure");
				dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.FacilityImportFailure, FormatWithException(EspResources.Esp_FacilityImportFailure, e));
				return false;
			}
		}

		/// <summary>
		/// Returns whether any facility was added or changed, along with the Ids of every facility
		/// that the received data keeps active.
		/// </summary>
		private (bool success, bool? locationAdded, HashSet<Guid> activeFacilities) ImportFacilities(List<Facility> currentFacilities, IReadOnlyDictionary<Guid, List<FacilityLocationTypeAssociation>> currentFacilityLocationTypesMap, List<FacilityDetails> receivedEspFacilities, Guid homeSiteId, Dictionary<string, Guid> activeLocationTypes, IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}
			
			var facilityAdded = false;
			var activeFacilities = new HashSet<Guid>();

			if (!receivedEspFacilities.Any())
			{
				//according to client we should not deactivate facilities when nothing comes back from backend (safetynet)
				return (success: true, locationAdded: null, activeFacilities: new HashSet<Guid>(currentFacilities.Where(f => f != null).Select(f => f.Id)));
			}

			try
			{
				// The culture affects only the case-insensitive "OUT OF AREA" suffix check.
				var cultureInfo = new CultureInfo("en-GB");

				var facilityIdsInSyncRequest = new HashSet<string>();
				// The map is keyed by the raw FacilityID and collects the types from every row
				// with that ID. This is why the first row for a code can set all of its
				// associations and later duplicates can be skipped.
				var locationTypesForFacilityIds = GetLocationTypesForFacilityIds(receivedEspFacilities);

				foreach (var receivedEspFacility in receivedEspFacilities)
				{
					if (receivedEspFacility == null)
					{
						continue;
					}

					var receivedFacilityId = receivedEspFacility.FacilityID;
					var receivedFacilityName = S4HNormalize(receivedEspFacility.FacilityName);

					var receivedFacilityCode = S4HNormalize(receivedFacilityId);
					// A row whose normalized ID is empty is skipped with a FacilitySkipped
					// message. Its facility is therefore not marked active and may be deactivated.
					if (string.IsNullOrEmpty(receivedFacilityCode))
					{
						Logger.Warning("Skipping import of facility named '" + receivedFacilityName + "' because FacilityID is empty.");
						dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.FacilitySkipped, string.Format(EspResources.Esp_FacilitySkipped ?? "0", receivedFacilityName));
						continue;
					}

					// The duplicate check uses the normalized code. Only rows that pass the checks
					// below are recorded in the set.
					if (facilityIdsInSyncRequest.Contains(receivedFacilityCode))
					{
						//ignore duplicates in returned list from backend
						continue;
					}

					// For example, a name like "Ward OUT OF AREA" or "ward out of area" is
					// skipped. Because it isn't added to the active set, a matching facility that
					// already exists will be deactivated later.
					var isOutOfAreaFacility = receivedFacilityName?.EndsWith(OutOfArea, true, cultureInfo) ?? false;
					if (isOutOfAreaFacility)
					{
						Logger.Info($"Skipping import of S4H facility '{receivedFacilityName}' since it is an '{OutOfArea}' facility.");
						continue;						
					}

					var hasBeenModified = false;
					// As with sites, the facility is matched by ordinal code first and by the
					// generated Id second. A facility found by Id takes the received code.
					var newFacilityId = GenerateGuid(receivedFacilityCode);

					var facility = currentFacilities.FirstOrDefault(f => String.Compare(f.Code, receivedFacilityCode, StringComparison.Ordinal) == 0);
					if (facility == null)
					{
						//see comment in import sites
						facility = currentFacilities.FirstOrDefault(f => f.Id == newFacilityId);
						if (facility != null)
						{
							SetCode(facility, receivedFacilityCode, ref hasBeenModified);
						}
					}

					Facility currentFacility;
					if (facility == null)
					{
						//new facility, add to list of current facilities
						var now = DateTimeInformationService.Now;
						currentFacility = new Facility
						{
							Id = newFacilityId,
							Name = receivedFacilityName,
							Code = receivedFacilityCode,
							SiteId = homeSiteId,
							Created = now,
							Modified = now
						};

						// The new facility is added to the shared list so that later rows and the
						// deactivation pass see it.
						currentFacilities.Add(currentFacility);
					}
					else
					{
						currentFacility = facility;
						// Each setter sets hasBeenModified only when it actually changes a value,
						// so an unchanged facility is not saved.
						SetActive(currentFacility, ref hasBeenModified);
						SetName(currentFacility, receivedFacilityName, dataExchangeContext, ref hasBeenModified);
						SetSiteId(currentFacility, homeSiteId, ref hasBeenModified);
					}

					facilityIdsInSyncRequest.Add(receivedFacilityCode);

					var facilityId = currentFacility.Id;
					activeFacilities.Add(facilityId);

					// The lookup uses the raw ID to match the map's keys. An ID with no entry gets
					// an empty set, which leads to an empty target association list.
					locationTypesForFacilityIds.TryGetValue(receivedFacilityId, out var receivedFacilityTypeCodes);
					if (receivedFacilityTypeCodes == null)
					{
						receivedFacilityTypeCodes = new HashSet<string>();
					}

					// This check is case-sensitive, unlike ContainsOutpatient. "Home Visit" is
					// then resolved through the active map like any other type name.
					if (receivedFacilityTypeCodes.Contains("Outpatient"))
					{
						//override location type name for outpatient, backend always returns Outpatient, but we need Home Visit
						receivedFacilityTypeCodes.Add("Home Visit");
					}

					//find location types which have to be assigned to facility
					var targetFacilityLocationTypeAssociations = GetTargetFacilityLocationTypeAssociations(currentFacilityLocationTypesMap, activeLocationTypes, facilityId, receivedFacilityTypeCodes, currentFacility, ref hasBeenModified, dataExchangeContext);

					var facilityUpdateSuccess = true;
					Guid? errorCode = null;

					//only issue the save when there is actual work e.g. facility not in database at all OR facility is there and not matching the received data
					if (facility == null)
					{
						(facilityUpdateSuccess, errorCode) = _saveFacilityService.AddFacility(currentFacility, targetFacilityLocationTypeAssociations);
						//track import
						((ITrackS4HDataExchangeService)dataExchangeContext.TrackingService).TrackImportSuccessfully<FacilityDetails, object>(
							dataExchangeContext,
							receivedEspFacility,
							null,
							EspDataExchangeMessageCategory.FacilityImportSuccessfully);

					}
					else if (hasBeenModified)
					{
						(facilityUpdateSuccess, errorCode) = _saveFacilityService.UpdateFacility(currentFacility, targetFacilityLocationTypeAssociations);
					}

					if (!facilityUpdateSuccess)
					{
						// Failure from either save becomes an exception, which is caught below as
						// a FacilityImportFailure.
						throw new DataExchangeException($"Error: {errorCode}");
					}

					if (!facilityAdded)
					{
						// Once true, the flag stays true for the rest of the loop.
						facilityAdded = (facility == null || hasBeenModified);
					}
				}

				return (success: true, locationAdded: facilityAdded, activeFacilities: activeFacilities);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failure while importing facilities");
				dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.FacilityImportFailure, FormatWithException(EspResources.Esp_FacilityImportFailure, e));

				return (success: false, locationAdded: (bool?)null, activeFacilities: null);
			}
		}

		/// <summary>
		/// Builds the full target association list for a facility. Existing association objects are
		/// reused where the location type matches, and new ones are created for the rest. It also
		/// marks the facility modified when the set differs.
		/// </summary>
		private List<FacilityLocationTypeAssociation> GetTargetFacilityLocationTypeAssociations(IReadOnlyDictionary<Guid, List<FacilityLocationTypeAssociation>> currentFacilityLocationTypesMap, IReadOnlyDictionary<string, Guid> activeLocationTypes, Guid facilityId, HashSet<string> receivedFacilityLocationTypeCodes, Facility facility, ref bool hasBeenModified, IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			currentFacilityLocationTypesMap.TryGetValue(facilityId, out var currentFacilityLocationTypeAssociations);
			if (currentFacilityLocationTypeAssociations == null)
			{
				currentFacilityLocationTypeAssociations = new List<FacilityLocationTypeAssociation>();
			}

			// The facility's code is passed only for the skip message.
			var targetLocationTypeIds = GetTargetLocationTypeIds(activeLocationTypes, receivedFacilityLocationTypeCodes, facility.Code, dataExchangeContext);

			//associate facility and location types
			var anyNewLocationType = false;

			var targetFacilityLocationTypeAssociations = new List<FacilityLocationTypeAssociation>();

			foreach (var targetLocationTypeId in targetLocationTypeIds)
			{
				// The null-conditional check tolerates null entries in the stored association
				// list.
				var currentFacilityLocationTypeAssociation = currentFacilityLocationTypeAssociations.FirstOrDefault(assoc => assoc?.LocationTypeId == targetLocationTypeId);
				if (currentFacilityLocationTypeAssociation == null)
				{
					anyNewLocationType = true;
					currentFacilityLocationTypeAssociation = new FacilityLocationTypeAssociation { FacilityId = facilityId, LocationTypeId = targetLocationTypeId };
				}

				targetFacilityLocationTypeAssociations.Add(currentFacilityLocationTypeAssociation);
			}

			// For example, current {A, B} and target {A} has no new type but the counts are 2 and
			// 1, so the facility is modified. Current {A, B} and target {A, B} is unchanged.
			// Current {A, B} and target {A, C} is modified because C is new.
			var facilityHasBeenModified = anyNewLocationType || !(currentFacilityLocationTypeAssociations.Count == targetLocationTypeIds.Count);
			hasBeenModified |= facilityHasBeenModified;

			return targetFacilityLocationTypeAssociations;
		}

		/// <summary>
		/// Resolves received type names to Ids through the active map. Empty names are skipped, and
		/// unknown names produce an error log and a LocationSkipped message.
		/// </summary>
		private HashSet<Guid> GetTargetLocationTypeIds(IReadOnlyDictionary<string, Guid> activeLocationTypes, HashSet<string> receivedFacilityLocationTypes, string facilityCode, IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			var targetLocationTypeIds = new HashSet<Guid>();

			//we don't have guids for the codes from the WSDL. They are created in OnImportFacility
			//The location types from the WSDL are assumed to be also an active location type
			foreach (var facilityType in receivedFacilityLocationTypes)
			{
				if (string.IsNullOrEmpty(facilityType))
				{
					continue;
				}

				// Keys in the active map come from the same normalization used when grouping the
				// received types, so equal type names resolve to the same key.
				if (!activeLocationTypes.TryGetValue(facilityType, out var matchingTargetLocationTypeId))
				{
					//happens when WSDL adds a new facility with locationTypes, but no locationTypes exist (see comment above), just skip in any case
					Logger.Error($"Can't assign location type '{facilityType}' to facility with code '{facilityCode}' since a matching location type does not exist!");
					dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.LocationSkipped, string.Format(EspResources.Esp_LocationSkipped ?? "'{0}' / '{1}'", facilityType, facilityCode));

					continue;
				}

				targetLocationTypeIds.Add(matchingTargetLocationTypeId);
			}

			return targetLocationTypeIds;
		}

		/// <summary>
		/// Groups the received rows by raw FacilityID into normalized type names. For example, rows
		/// (F1, Ward), (F1, Outpatient) and (F2, Ward) give F1 → {Ward, Outpatient} and F2 →
		/// {Ward}.
		/// </summary>
		private static Dictionary<string, HashSet<string>> GetLocationTypesForFacilityIds(List<FacilityDetails> receivedFacilities)
		{
			var groupingOfFacilityTypes = receivedFacilities
				.Where(f => f?.FacilityID != null)
				.GroupBy(f => f.FacilityID, f => S4HNormalize(f.FacilityType));

			var facilityLocationTypesMap = new Dictionary<string, HashSet<string>>();

			foreach (var facilityTypes in groupingOfFacilityTypes)
			{
				// ReSharper disable once PossibleNullReferenceException
				var key = facilityTypes?.Key;

				if (key != null)
				{
					var locationTypeCodes = new HashSet<string>(facilityTypes);
					facilityLocationTypesMap[key] = locationTypeCodes;
				}
			}

			return facilityLocationTypesMap;
		}

		/// <summary>
		/// Clears Inactive on a deactivated facility. An already active facility is left as is and
		/// not marked modified.
		/// </summary>
		private static void SetActive(Facility facility, ref bool hasBeenModified)
		{
			if (facility.Inactive == null)
			{
				return;
			}

			//wasn't active before, but is now -> set active and proceed
			facility.Inactive = null;
			hasBeenModified = true;
		}

		/// <summary>
		/// Renames only on an ordinal difference and tracks the change as "old -&gt; new".
		/// </summary>
		private static void SetName(Facility facility, string name, IS4HDataExchangeContext dataExchangeContext, ref bool hasBeenModified)
		{
			if (String.Compare(facility.Name, name, StringComparison.Ordinal) == 0)
			{
				return;
			}

			var oldName = facility.Name;
			facility.Name = name;
			hasBeenModified = true;

			dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.FacilityImportNameChanged, oldName + " -> " + facility.Name);
		}

		/// <summary>
		/// Used only when a facility was found by its generated Id rather than by code.
		/// </summary>
		private static void SetCode(Facility facility, string code, ref bool hasBeenModified)
		{
			if (String.Compare(facility.Code, code, StringComparison.Ordinal) == 0)
			{
				return;
			}

			facility.Code = code;
			hasBeenModified = true;
		}

		/// <summary>
		/// Moves a facility under the home site if it belongs to another site, for example one
		/// deactivated in the site stage.
		/// </summary>
		private static void SetSiteId(Facility facility, Guid siteId, ref bool hasBeenModified)
		{
			if (facility.SiteId == siteId)
			{
				return;
			}

			//force everything under the new site
			facility.SiteId = siteId;
			hasBeenModified = true;
		}

		/// <summary>
		/// Deactivates every active facility whose Id isn't in the active set. It reports whether
		/// any were deactivated so the caller can decide on the "no changes" message.
		/// </summary>
		private (bool success, bool? unusedFacilitiesDeactivated) DeactivateUnusedFacilities(List<Facility> currentFacilities, HashSet<Guid> activeFacilities, IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			try
			{
				// Already inactive facilities are excluded, so they keep their original
				// deactivation time.
				var facilityIdsToDeactivate = currentFacilities.Where(f => f != null && f.Inactive == null && !activeFacilities.Contains(f.Id)).ToList();
				foreach (var facilityToDeactivate in facilityIdsToDeactivate)
				{
					if (facilityToDeactivate == null)
					{
						continue;
					}

					var facilityToDeactivateId = facilityToDeactivate.Id;
					// Instrument associations are removed before the facility is marked inactive
					// and saved.
					_facilitiesDatabaseService.RemoveInstrumentAssociations(facilityToDeactivateId);

					var now = DateTimeInformationService.Now;

					facilityToDeactivate.Inactive = now;

					// The facility is saved with an empty association list.
					var facilitySaveResult = _saveFacilityService.UpdateFacility(facilityToDeactivate, new List<FacilityLocationTypeAssociation>());
					if (!facilitySaveResult.Item1)
					{
						throw new DataExchangeException($"Error: {facilitySaveResult.Item2}");
					}
				}

				// The flag is computed from the count of facilities selected, not from how many
				// were actually saved.
				return (success: true, unusedFacilitiesDeactivated: facilityIdsToDeactivate.Count > 0);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failure while deactivating facilities");
				dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.FacilityDeactivationFailure, FormatWithException(EspResources.Esp_FacilityDeactivationFailure, e));

				return (success: false, unusedFacilitiesDeactivated: null);
			}
		}

		/// <summary>
		/// Performs the same home site check that ImportHomeSite does first, posting the same
		/// message, but touches no data.
		/// </summary>
		public bool ValidateSetting(IS4HDataExchangeContext dataExchangeContext)
		{
			if (dataExchangeContext == null)
			{
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			if (string.IsNullOrEmpty(dataExchangeContext.S4HDataExchangePresetSettings.HomeSite))
			{
				dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.ConfigurationSiteMissing, EspResources.Esp_ConfigurationSiteMissing);
				return false;
			}

			return true;
		}

		#endregion

		#region Private members

		/// <summary>
		/// Matched as a case-insensitive suffix of the normalized facility name.
		/// </summary>
		private const string OutOfArea = "OUT OF AREA";

		private readonly IProvideSiteManagementService _provideSiteManagementService;
		private readonly IProvideFacilityManagementService _facilitiesDatabaseService;
		private readonly ILoadLocationListService _loadLocationListService;
		private readonly ISaveFacilityService _saveFacilityService;
		private readonly ISaveLocationService _saveLocationService;

		#endregion
	}
}
