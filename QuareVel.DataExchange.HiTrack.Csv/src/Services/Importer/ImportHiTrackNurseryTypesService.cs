/*
 * Imports nursery types from a HiTrack CSV file into patient management, adding, updating or
 * deactivating stored NurseryType records. ImportNurseryTypes passes the shared ImportFromFile
 * routine a loader for stored types (RetrieveNurseryTypes), a code selector, a per-row transform,
 * a name selector and a deactivation callback. TransformNurseryType creates or updates one type
 * from a row and records its id in a set. DeactivateNurseryType switches off active types whose
 * ids are not in a set of found ids. Save failures are logged and posted to the messaging service,
 * not thrown.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer;

internal class ImportHiTrackNurseryTypesService : HiTrackImportBase, IImportHiTrackNurseryTypesService
{
    private readonly ILoadNurseryTypeService _loadNurseryTypeService;
    private readonly ISaveNurseryTypeService _saveNurseryTypeService;

    public ImportHiTrackNurseryTypesService(ILogFactoryService logFactoryService, ILoadNurseryTypeService loadNurseryTypeService,
        ISaveNurseryTypeService saveNurseryTypeService, IProvideEntityInformationService entityInformationProviderService,
        IProvideFileSystemOperationsService fileSystemOperationsService, IProvideDateTimeInformation dateTimeInformationService) :
        base(logFactoryService, entityInformationProviderService, fileSystemOperationsService, dateTimeInformationService)
    {
        // Both dependencies are checked at construction, so later save and load calls never meet a
        // null service.
        _loadNurseryTypeService = loadNurseryTypeService ?? throw new ArgumentNullException(nameof(loadNurseryTypeService));
        _saveNurseryTypeService = saveNurseryTypeService ?? throw new ArgumentNullException(nameof(saveNurseryTypeService));
    }

    public Dictionary<string, NurseryType> ImportNurseryTypes(string fileName,
        IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        try
        {
            // Rows and stored types are matched on Code; the null-conditional selectors give a
            // null key instead of throwing when an element is null.
            return ImportFromFile<HiTrackNurseryType, NurseryType>(HiTrackImportKind.NurseryTypes, fileName, RetrieveNurseryTypes,
                hnt => hnt?.Code, TransformNurseryType, hiTrackNurseryType => hiTrackNurseryType?.Fullname, messagingService, DeactivateNurseryType);
        }
        catch (Exception e)
        {
            Logger.Error(e, "Failure while importing HiTrack nursery types from {0}.", fileName);
            // A bare throw rethrows after logging and keeps the original stack trace.
            throw;
        }
    }

    /// <summary>
    /// Returns the stored types as a list together with a map keyed on Code, both built by the base
    /// helper from the load result.
    /// </summary>
    public (List<NurseryType>, Dictionary<string, NurseryType>) RetrieveNurseryTypes(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        return RetrieveElementsAndBuildNormalizedMap(HiTrackImportKind.NurseryTypes,
            () => _loadNurseryTypeService.Load(null).ToList(), nurseryType => nurseryType?.Code, messagingService);
    }

    /// <summary>
    /// Returns the saved or unchanged type, or null when the add or update fails.
    /// </summary>
    private NurseryType TransformNurseryType(HiTrackNurseryType hiTrackNurseryType, string nurseryCode,
        NurseryType existingNurseryType, ISet<Guid> nurseryTypeIds, List<NurseryType> notUsed,
        IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        DateTime now = DateTimeInformationService.Now;
        bool isNewNurseryType = false;
        bool isUpdateNecessary = false;

        // A new type gets a fresh Guid and creation time here; its Name, OrderNumber and IsActive
        // are filled in below like those of an existing type.
        NurseryType nurseryType = existingNurseryType ?? new NurseryType
        {
            Id = Guid.NewGuid(),
            Code = nurseryCode,
            Created = now
        };
        
        if (existingNurseryType == null)
        {
            isNewNurseryType = true;
        }

        // The id is added before any save, so a type whose save then fails is still in the set.
        nurseryTypeIds.Add(nurseryType.Id);

        // UpdateField sets isUpdateNecessary when a value changes, so an unchanged existing type
        // causes no save.
        nurseryType.Name = UpdateField(nurseryType.Name, hiTrackNurseryType.Fullname, ref isUpdateNecessary);
        // A row without an order number gets Int16.MaxValue, 32767, so re-importing such a row
        // gives the same value and no update.
        nurseryType.OrderNumber = UpdateField(nurseryType.OrderNumber, hiTrackNurseryType.OrderNumber ?? Int16.MaxValue, ref isUpdateNecessary);

        // The active flag follows the row's Show column via HasValue with "Y".
        bool hiTrackNurseryTypeShown = hiTrackNurseryType.Show.HasValue("Y");

        if (nurseryType.IsActive != hiTrackNurseryTypeShown)
        {
            nurseryType.IsActive = hiTrackNurseryTypeShown;
            isUpdateNecessary = true;
        }

        if (isNewNurseryType)
        {
            // New types are always added, whether or not a field changed.
            var dtoBusinessEntity = _saveNurseryTypeService.Add(nurseryType);

            if (!dtoBusinessEntity.IsOperationSuccessful)
            {
                string nurseryTypeCode = nurseryType.Code;
                string nurseryTypeName = nurseryType.Name;
                Guid? messageId = dtoBusinessEntity.MessageId;

                Logger.Error($"Error {messageId} occurred when saving nursery type '{nurseryTypeName}' with code '{nurseryTypeCode}'.");

                // If the resource string is null, the fallback format gives, for example, "ABC /
                // <message id>".
                string message =
                    string.Format(Resources.HiTrackPickListImporter_NurseryTypeImportFailure ?? "{0} / {1}", nurseryTypeCode, messageId);

                messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, message);
                return null;
            }
        }
        else if (isUpdateNecessary)
        {
            // Existing types are only written back when a field or the active flag changed.
            var dtoBusinessEntity = _saveNurseryTypeService.Update(nurseryType);

            if (!dtoBusinessEntity.IsOperationSuccessful)
            {
                string nurseryTypeName = nurseryType.Name;
                Guid? messageId = dtoBusinessEntity.MessageId;

                Logger.Error($"Error {messageId} occurred when updating nursery type '{nurseryTypeName}' with import code '{nurseryCode}'.");

                string message =
                    string.Format(Resources.HiTrackPickListImporter_NurseryTypeImportFailure ?? "{0} / {1}", nurseryCode, messageId);

                messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, message);
                return null;
            }
        }

        return nurseryType;
    }

    private void DeactivateNurseryType(NurseryType nurseryType, ISet<Guid> foundIds, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        // Inactive types are left alone, so repeated imports do not re-save them.
        if (nurseryType.IsActive == false)
        {
            return;
        }
        
        // A type with an id in foundIds was matched by a row in this import and stays active.
        if (foundIds.Contains(nurseryType.Id))
        {
            return;
        }

        // The flag is cleared before Update and is not restored if the update fails.
        nurseryType.IsActive = false;

        var dtoBusinessEntity = _saveNurseryTypeService.Update(nurseryType);

        if (!dtoBusinessEntity.IsOperationSuccessful)
        {
            string nurseryTypeName= nurseryType.Name;
            string nurseryTypeCode = nurseryType.Code;
            Guid? messageId = dtoBusinessEntity.MessageId;

            Logger.Error($"Error {messageId} occurred when deactivating nursery type '{nurseryTypeName}' with code '{nurseryTypeCode}'.");

            // Unlike the import failure messages, this message names the type by Name rather than
            // Code.
            string message =
                string.Format(Resources.HiTrackPickListImporter_NurseryTypeDeactivationFailure ?? "{0} / {1}", nurseryTypeName, messageId);

            messagingService.Add(HiTrackDataExchangeMessageCategory.SingleDeactivationFailure, message);
        }
    }
}
