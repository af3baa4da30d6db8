using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.DataExchange.XML;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Model;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of race types from XML resource.
    /// </summary>
    public class XmlImportRaceTypesService : IXmlImportRaceTypesService
    {
        #region Private read-only properties

        private readonly ILogger _logger;
        private readonly ILoadRaceTypeListService _loadRaceTypeListService;
        private readonly ISaveRaceTypeService _saveRaceTypeService;

        #endregion


        #region Public constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">Service to provide a logger instance.</param>
        /// <param name="loadRaceTypeListService">Service for loading race type list.</param>
        /// <param name="saveRaceTypeService">Service for saving races.</param>
        public XmlImportRaceTypesService(ILogFactoryService logFactoryService,
            ILoadRaceTypeListService loadRaceTypeListService,
            ISaveRaceTypeService saveRaceTypeService)
        {
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _loadRaceTypeListService = loadRaceTypeListService ?? throw new ArgumentNullException(nameof(loadRaceTypeListService));
            _saveRaceTypeService = saveRaceTypeService ?? throw new ArgumentNullException(nameof(saveRaceTypeService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion


        #region Contract implementation of 'IXmlImportRaceTypesService'

        /// <inheritdoc />
        public HashSet<Guid> Import(RaceTypeType[] importRaceTypes,
            IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            var existingRaceTypes = _loadRaceTypeListService.Load(null)
                .Select(rt => rt.Id)
                .ToList();

            // Seeded with the IDs already stored, so race types already in the database and
            // repeats within the same import are both skipped. The returned set holds the existing
            // IDs plus the newly added ones.
            var raceTypeIds = new HashSet<Guid>(existingRaceTypes);
            foreach (var raceType in importRaceTypes)
            {
                // Starts true so that every early exit (invalid ID, already known, failed save,
                // exception) is reported by the finally block. Only a successful save clears it.
                var skipped = true;
                var id = raceType.Id;
                try
                {
                    if (!Guid.TryParse(id, out var raceTypeId))
                    {
                        _logger.Error($"Skipping race type with invalid internal ID '{id}'.");
                        continue;
                    }

                    // A known ID is not saved again and is still reported to the user as skipped.
                    if (raceTypeIds.Contains(raceTypeId))
                    {
                        continue;
                    }

                    // A missing or non-numeric order number is stored as null instead of rejecting
                    // the entry.
                    int? orderNumber = int.TryParse(raceType.OrderNumber, out var orderNumberParsed)
                        ? orderNumberParsed
                        : null;

                    var model = new RaceType
                    {
                        Id = raceTypeId,
                        Name = raceType.Name,
                        Code = raceType.Code,
                        OrderNumber = orderNumber,
                        Created = raceType.Created,
                        Modified = raceType.Modified
                    };

                    // unlike for patient classification, there is no update mechanism needed here in case the race type already existed in the DB;
                    // because race type list can easily be completed prior to importing patients from XML.
                    var (saveSucceeded, resultCode) = _saveRaceTypeService.AddRaceType(model);
                    if (saveSucceeded)
                    {
                        // Recording the ID here makes a later entry with the same ID in this
                        // import take the skip path above.
                        raceTypeIds.Add(raceTypeId);
                        skipped = false;
                    }
                    else
                    {
                        _logger.Error($"Could not save race type '{id}'. Error code: {resultCode}.");
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Failure while importing race type '{id}'.");
                    // The exception is not rethrown, so the next race type is still processed and
                    // the finally block reports this one as skipped.
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
                }
                finally
                {
                    if (skipped)
                    {
                        _logger.Warning($"Skipped import of race type {id}");
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportRaceTypeSkipped,
                            string.Format(XmlResources.Xml_SkippedRaceType ?? "{0}", id));
                    }
                }
            }
            
            return raceTypeIds;
        }

        #endregion
    }
}
