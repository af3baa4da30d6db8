/*
 * Imports race types from a HiTrack CSV file into the race-type store. ImportRaceTypes passes the
 * shared base import routine several pieces: the existing-entity loader (RetrieveRaceTypes),
 * selectors for the row code and full name, the per-row transformer, and a deactivation callback.
 * TransformRaceType reuses a matched RaceType or creates one keyed by the row code. It then copies
 * name, order and visibility, and saves only when the entity is new or changed. DeactivateRaceType
 * switches off an active race type whose Id is missing from the given set, which TransformRaceType
 * fills with each Id it handles. Save failures are logged and reported to the messaging service,
 * not thrown.
 */
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Extensions;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using DataExchangeModel = QuareVel.DataExchange.Model;
using QuareVel.Calendar.Contracts.Services;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer
{
    class ImportHiTrackRaceTypesService : HiTrackImportBase, IImportHiTrackRaceTypesService
    {
        readonly ILoadRaceTypeListService _loadRaceTypeListService;
        readonly ISaveRaceTypeService _saveRaceTypeService;

        public ImportHiTrackRaceTypesService(ILogFactoryService logFactoryService,
                                             ILoadRaceTypeListService loadRaceTypeListService,
                                             ISaveRaceTypeService saveRaceTypeService, 
                                             IProvideEntityInformationService entityInformationProviderService,
                                             IProvideFileSystemOperationsService fileSystemOperationsService,
                                             IProvideDateTimeInformation dateTimeInformationService)
            : base(logFactoryService, entityInformationProviderService, fileSystemOperationsService, dateTimeInformationService)
        {
            _loadRaceTypeListService = loadRaceTypeListService ?? throw new ArgumentNullException(nameof(loadRaceTypeListService));
            _saveRaceTypeService = saveRaceTypeService ?? throw new ArgumentNullException(nameof(saveRaceTypeService));
        }

        /// <summary>
        /// Any exception from the import is logged with the file name and rethrown with `throw;`,
        /// so callers still receive it with its original stack trace.
        /// </summary>
        public Dictionary<string, RaceType> ImportRaceTypes(string fileName, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            try
            {
                return ImportFromFile<HiTrackRaceType, RaceType>(HiTrackImportKind.RaceTypes,
                                      fileName,
                                      RetrieveRaceTypes,
                                      (hrt) => hrt.Code,
                                      TransformRaceType,
                                      (hiTrackRaceType) => hiTrackRaceType.Fullname,
                                      messagingService,
                                      DeactivateRaceType);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure while importing HiTrack race types from {0}.", fileName);
                throw;
            }
        }

        /// <summary>
        /// Loads the full race-type list by calling Load with a null argument. It then uses the
        /// base helper to return that list together with a map keyed by each race type's Code.
        /// </summary>
        public (List<RaceType>, Dictionary<string, RaceType>) RetrieveRaceTypes(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            return RetrieveElementsAndBuildNormalizedMap(HiTrackImportKind.RaceTypes,
                                                         () => _loadRaceTypeListService.Load(null).ToList(),
                                                         rt => rt.Code, 
                                                         messagingService);
        }

        /// <summary>
        /// A null existingRaceType means nothing matched raceCode, so a new entity is built. The
        /// notUsed list is not read here. Returns null when a save fails, so that row yields no
        /// entity.
        /// </summary>
        RaceType TransformRaceType(HiTrackRaceType hiTrackRaceType,
                                   string raceCode,
                                   RaceType? existingRaceType,
                                   ISet<Guid> raceTypeIds,
                                   List<RaceType> notUsed,
                                   IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            // The timestamp comes from the injected date-time service and is used only as the
            // Created value of a new entity.
            var now = DateTimeInformationService.Now;
            var newEntity = false;
            var updatedEntity = false;

            var raceType = existingRaceType ?? new RaceType()
            {
                Id = Guid.NewGuid(),
                Code = raceCode,
                Created = now
            };

            if (existingRaceType == null)
            {
                newEntity = true;
            }

            var raceTypeId = raceType.Id;
            // The Id is added before any save, so it stays in the set even when the save below
            // fails.
            raceTypeIds.Add(raceTypeId);

            // The ref flag lets UpdateField mark the entity as changed, which decides below
            // whether an existing race type is written.
            raceType.Name = UpdateField(raceType.Name, hiTrackRaceType.Fullname, ref updatedEntity);
            // A missing order number becomes short.MaxValue (32767), so unnumbered rows come last
            // in an ascending order.
            raceType.OrderNumber = UpdateField(raceType.OrderNumber, hiTrackRaceType.OrderNumber ?? short.MaxValue, ref updatedEntity);

            // The row is active only when Show matches "Y" under the HasValue extension; any other
            // value makes it inactive.
            var newIsActiveValue = hiTrackRaceType.Show.HasValue("Y");
            if (raceType.IsActive != newIsActiveValue)
            {
                raceType.IsActive = newIsActiveValue;
                updatedEntity = true;
            }

            // A new entity is always added, whatever updatedEntity says. An existing one is
            // written only when a field changed, so an unchanged row causes no save call.
            if (newEntity == true)
            {
                var (addSuccess, raceTypeId1) = _saveRaceTypeService.AddRaceType(raceType);

                if (addSuccess == false)
                {
                    var raceTypeCode = raceType.Code;
                    var raceTypeName = raceType.Name;
                    // The second tuple element is reported as the error value in both the log and
                    // the message.
                    this.Logger.Error($"Error {raceTypeId1} occurred when saving race type '{raceTypeName}' with code '{raceTypeCode}'.");

                    // If the resource string is null, the fallback format gives "code / error",
                    // for example "ABC / 5".
                    var messageString = String.Format(Resources.HiTrackPickListImporter_RaceTypeImportFailure ?? "{0} / {1}", raceTypeCode, raceTypeId1);

                    messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, messageString);

                    return null;
                }
            }
            else if (updatedEntity == true)
            {
                var (updateSuccess, raceTypeId1) = _saveRaceTypeService.UpdateRaceType(raceType);

                if (updateSuccess == false)
                {
                    var raceTypeName = raceType.Name;
                    this.Logger.Error($"Error {raceTypeId1} occurred when updating race type '{raceTypeName}' with import code '{raceCode}'.");

                    var messageString = String.Format(Resources.HiTrackPickListImporter_RaceTypeImportFailure ?? "{0} / {1}", raceCode, raceTypeId1);

                    messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, messageString);

                    return null;
                }
            }

            return raceType;
        }


        /// <summary>
        /// Inactive race types and those whose Id is in foundIds return early, so only active,
        /// unmatched ones are updated.
        /// </summary>
        void DeactivateRaceType(RaceType raceType, ISet<Guid> foundIds, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            if (raceType.IsActive == false)
            {
                return;
            }

            if (foundIds.Contains(raceType.Id))
            {
                return;
            }

            // The flag is changed on the passed object before saving and is not restored if the
            // save fails.
            raceType.IsActive = false;

            var (updateSuccess, raceTypeId) = _saveRaceTypeService.UpdateRaceType(raceType);

            if (updateSuccess == false)
            {
                var raceTypeName = raceType.Name;
                string raceTypeCode = raceType.Code;
                this.Logger.Error($"Error {raceTypeId} occurred when deactivating race type '{raceTypeName}' with code '{raceTypeCode}'.");

                // The deactivation message uses the race type's name rather than its code, unlike
                // the import failure messages.
                var messageString = String.Format(Resources.HiTrackPickListImporter_RaceTypeDeactivationFailure ?? "{0} / {1}", raceTypeName, raceTypeId);

                messagingService.Add(HiTrackDataExchangeMessageCategory.SingleDeactivationFailure, messageString);
            }
        }
    }
}
