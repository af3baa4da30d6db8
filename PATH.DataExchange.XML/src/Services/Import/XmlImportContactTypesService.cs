/*
 * Adds contact types from an import that are not yet stored and returns the set of contact type
 * IDs known afterwards. The stored IDs are loaded once, and the set grows with every successful
 * add, so an ID repeated later in the import is not added again, just like a stored one. Each
 * entry needs both its own ID and its contact ID to parse as GUIDs. Entries that don't, that are
 * already known, that fail to save or that throw are reported as skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.ContactTypeManagement.Contracts.Services;
using QuareVel.DataExchange.XML;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of the contact types (the relation of an audiologist or physician contact) from XML resource.
    /// </summary>
    internal class XmlImportContactTypesService : IXmlImportContactTypesService
    {
        private readonly ILogger _logger;
        private readonly ILoadContactTypeService _loadContactTypeService;
        private readonly ISaveContactTypeService _saveContactTypeService;

        public XmlImportContactTypesService(ILogFactoryService logFactoryService,
            ILoadContactTypeService loadContactTypeService,
            ISaveContactTypeService saveContactTypeService)
        {
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _loadContactTypeService = loadContactTypeService ?? throw new ArgumentNullException(nameof(loadContactTypeService));
            _saveContactTypeService = saveContactTypeService ?? throw new ArgumentNullException(nameof(saveContactTypeService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public HashSet<Guid> Import(ContactTypeTableType[] importContactTypes, IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            // Holds the stored IDs and grows with each saved contact type.
            var loaded = _loadContactTypeService.Load(null);
            // When loading fails, the set starts empty, so every imported contact type with valid
            // IDs is treated as new and passed to Add.
            var contactTypeIds = new HashSet<Guid>(loaded.IsOperationSuccessful ? loaded.Entities.Select(ct => ct.Id) : Array.Empty<Guid>());
            foreach (var importContactType in importContactTypes)
            {
                var skipped = true;
                var id = importContactType.Id;
                try
                {
                    // Both GUIDs must parse; the logged text names only the contact type ID,
                    // whichever of the two failed.
                    if (!Guid.TryParse(id, out var contactTypeId) || !Guid.TryParse(importContactType.ContactId, out var contactId))
                    {
                        _logger.Error($"Skipping contact type with invalid internal ID '{id}'.");
                        continue;
                    }

                    // A known ID leaves skipped true, so stored and already imported contact types
                    // are reported as skipped as well.
                    if (contactTypeIds.Contains(contactTypeId))
                    {
                        continue;
                    }

                    // New contact types are always active, and the imported Type value is cast
                    // straight to the nullable relation enum.
                    var model = new QuareVel.PatientManagement.Model.ContactType
                    {
                        Id = contactTypeId,
                        ContactId = contactId,
                        Type = (ContactRelationType?)importContactType.Type,
                        Code = importContactType.Code,
                        OrderNumber = importContactType.OrderNumber,
                        IsActive = true,
                        Created = importContactType.Created,
                        Modified = importContactType.Modified
                    };

                    var result = _saveContactTypeService.Add(model);
                    if (result.IsOperationSuccessful)
                    {
                        // Adding the ID makes a later duplicate in this import count as known.
                        contactTypeIds.Add(contactTypeId);
                        skipped = false;
                    }
                    else
                    {
                        // A failed save is logged with its message ID, and the finally block then
                        // reports the entry as skipped.
                        _logger.Error($"Could not save contact type '{id}'. Error code: {result.MessageId}.");
                    }
                }
                catch (Exception e)
                {
                    // An exception is logged and reported as an error message before the skipped
                    // report is added.
                    _logger.Error(e, $"Failure while importing contact type '{id}'.");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
                }
                finally
                {
                    if (skipped)
                    {
                        _logger.Warning($"Skipped import of contact type {id}");
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportContactTypeSkipped,
                            string.Format(XmlResources.Xml_SkippedContactType ?? "{0}", id));
                    }
                }
            }

            // The returned set contains stored IDs and the IDs added in this call.
            return contactTypeIds;
        }
    }
}
