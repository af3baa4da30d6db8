/*
 * Adds nursery types from an import that are not yet stored, never updating a stored one, and
 * returns the set of nursery type IDs known afterwards. The stored IDs are loaded once, and the
 * set grows with every successful add, so a later duplicate in the same import is not added twice.
 * Entries whose ID is not a GUID, entries already known, failed saves and exceptions are all
 * reported as skipped through the messaging service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.DataExchange.XML;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Model;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of nursery types from XML resource; like race types, a known nursery type is not updated.
    /// </summary>
    internal class XmlImportNurseryTypesService : IXmlImportNurseryTypesService
    {
        private readonly ILogger _logger;
        private readonly ILoadNurseryTypeService _loadNurseryTypeService;
        private readonly ISaveNurseryTypeService _saveNurseryTypeService;

        public XmlImportNurseryTypesService(ILogFactoryService logFactoryService,
            ILoadNurseryTypeService loadNurseryTypeService,
            ISaveNurseryTypeService saveNurseryTypeService)
        {
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _loadNurseryTypeService = loadNurseryTypeService ?? throw new ArgumentNullException(nameof(loadNurseryTypeService));
            _saveNurseryTypeService = saveNurseryTypeService ?? throw new ArgumentNullException(nameof(saveNurseryTypeService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public HashSet<Guid> Import(NurseryTypeType[] importNurseryTypes, IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            // Holds the stored IDs and grows with each saved nursery type.
            var nurseryTypeIds = new HashSet<Guid>(_loadNurseryTypeService.Load(null).Select(nt => nt.Id));
            foreach (var nurseryType in importNurseryTypes)
            {
                var skipped = true;
                var id = nurseryType.Id;
                try
                {
                    // An invalid ID is logged as an error and, through the finally block, also
                    // reported as skipped.
                    if (!Guid.TryParse(id, out var nurseryTypeId))
                    {
                        _logger.Error($"Skipping nursery type with invalid internal ID '{id}'.");
                        continue;
                    }

                    // A known ID leaves the entry with skipped still true, so stored nursery types
                    // found in the file are reported as skipped too.
                    if (nurseryTypeIds.Contains(nurseryTypeId))
                    {
                        continue;
                    }

                    // New nursery types are always active. The order number is text in the import:
                    // int.TryParse turns "3" into 3, and turns a null, empty or non-numeric value
                    // such as "3a" into null.
                    var model = new NurseryType
                    {
                        Id = nurseryTypeId,
                        Name = nurseryType.Name,
                        Code = nurseryType.Code,
                        OrderNumber = int.TryParse(nurseryType.OrderNumber, out var orderNumber) ? orderNumber : null,
                        IsActive = true,
                        Created = nurseryType.Created,
                        Modified = nurseryType.Modified
                    };

                    var result = _saveNurseryTypeService.Add(model);
                    if (result.IsOperationSuccessful)
                    {
                        // Adding the ID makes a later duplicate in this import count as known.
                        nurseryTypeIds.Add(nurseryTypeId);
                        skipped = false;
                    }
                    else
                    {
                        // A failed save is logged with its message ID, and the entry is then
                        // reported as skipped.
                        _logger.Error($"Could not save nursery type '{id}'. Error code: {result.MessageId}.");
                    }
                }
                catch (Exception e)
                {
                    // An exception is logged and reported as an error message, and the finally
                    // block adds the skipped report as well.
                    _logger.Error(e, $"Failure while importing nursery type '{id}'.");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
                }
                finally
                {
                    if (skipped)
                    {
                        _logger.Warning($"Skipped import of nursery type {id}");
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportNurseryTypeSkipped,
                            string.Format(XmlResources.Xml_SkippedNurseryType ?? "{0}", id));
                    }
                }
            }

            // The returned set contains stored IDs and the IDs added in this call.
            return nurseryTypeIds;
        }
    }
}
