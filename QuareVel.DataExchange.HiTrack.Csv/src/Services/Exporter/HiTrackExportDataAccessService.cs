using QuareVel.ContactTypeManagement.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.Culture.Contracts.Services;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Database;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.Dto;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using System;
using System.Collections.Generic;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Exporter
{
    /// <summary>
    /// Class for accessing the database for export requests.
    /// </summary>
    /// <seealso cref="QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Database.IHiTrackExportDataAccessService"/>
    /// <seealso cref="IHiTrackDataAccessService"/>
    internal class HiTrackExportDataAccessService : IHiTrackExportDataAccessService
    {
        #region Private fields

        /// <summary>
        /// Logger for logging information, warnings and errors.
        /// </summary>
        /// <remarks>
        /// Depends on the parameters passed to the constructor, cannot be null.
        /// </remarks>
        private readonly ILogger _logger;

        /// <summary>
        /// The service for loading facilities.
        /// </summary>
        private readonly ILoadFacilityListService _loadFacilityListService;

        /// <summary>
        /// The service for loading location types.
        /// </summary>
        private readonly ILoadLocationListService _loadLocationListService;

        /// <summary>
        /// The service for loading user types.
        /// </summary>
        private readonly ILoadUserListService _loadUserListService;

        /// <summary>
        /// The service for loading nursery types.
        /// </summary>
        private readonly ILoadNurseryTypeService _loadNurseryTypeService;

        /// <summary>
        /// The service for loading race types.
        /// </summary>
        private readonly ILoadRaceTypeListService _loadRaceTypeListService;

        /// <summary>
        /// The service for loading contacts via their types.
        /// </summary>
        private readonly ILoadContactTypeService _loadContactTypeService;

        /// <summary>
        /// The service for loading risk indicators.
        /// </summary>
        private readonly ILoadRiskIndicatorListService _loadRiskIndicatorService;

        /// <summary>
        /// The service for loading pre-defined comments.
        /// </summary>
        private readonly ILoadPredefinedCommentListService _loadPredefinedCommentListService;

        /// <summary>
        /// The service for resolving culture-specific dictionaries.
        /// </summary>
        private readonly ICultureAwareDictionaryService _cultureAwareDictionaryService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="HiTrackExportDataAccessService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The service for creating loggers.</param>
        /// <exception cref="ArgumentNullException"><paramref name="logFactoryService"/> is <see langword="null"/>.</exception>
        /// <param name="loadFacilityListService">The service for loading facilities.</param>
        /// <param name="loadLocationListService">The service for loading locations.</param>
        /// <param name="loadUserListService">The service for loading users.</param>
        /// <param name="loadNurseryTypeService">The service for loading nursery types.</param>
        /// <param name="loadRaceTypeListService">The service for loading race types.</param>
        /// <param name="loadContactTypeService">The service for loading contact types.</param>
        /// <param name="loadRiskIndicatorService">The service for loading risk indicators.</param>
        /// <param name="loadPredefinedCommentListService">The service for loading pre-defined comments.</param>
        /// <param name="cultureAwareDictionaryService">The service for resolving culture-specific dictionaries.</param>
        public HiTrackExportDataAccessService(
            ILogFactoryService logFactoryService,
            ILoadFacilityListService loadFacilityListService,
            ILoadLocationListService loadLocationListService,
            ILoadUserListService loadUserListService,
            ILoadNurseryTypeService loadNurseryTypeService,
            ILoadRaceTypeListService loadRaceTypeListService,
            ILoadContactTypeService loadContactTypeService,
            ILoadRiskIndicatorListService loadRiskIndicatorService,
            ILoadPredefinedCommentListService loadPredefinedCommentListService,
            ICultureAwareDictionaryService cultureAwareDictionaryService)
        {
            // The factory is checked first but used last, after every other dependency has been
            // validated.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // Every dependency is required; a null one throws ArgumentNullException naming that
            // parameter.
            _loadFacilityListService = loadFacilityListService ?? throw new ArgumentNullException(nameof(loadFacilityListService));
            _loadLocationListService = loadLocationListService ?? throw new ArgumentNullException(nameof(loadLocationListService));
            _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
            _loadNurseryTypeService = loadNurseryTypeService ?? throw new ArgumentNullException(nameof(loadNurseryTypeService));
            _loadRaceTypeListService = loadRaceTypeListService ?? throw new ArgumentNullException(nameof(loadRaceTypeListService));
            _loadContactTypeService = loadContactTypeService ?? throw new ArgumentNullException(nameof(loadContactTypeService));
            _loadRiskIndicatorService = loadRiskIndicatorService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorService));
            _loadPredefinedCommentListService = loadPredefinedCommentListService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentListService));
            _cultureAwareDictionaryService = cultureAwareDictionaryService ?? throw new ArgumentNullException(nameof(cultureAwareDictionaryService));

            // The logger is created only after all arguments are checked, so a null argument
            // throws before any logger exists.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Interface IHiTrackDataAccessService (not to be used for exports)

        /// <summary>
        /// Retrieves a mapping from facility id to facility code.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The facility map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveFacilityMap(
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService) =>
                RetrieveMap<Facility>(HiTrackExportPart.Hospital,
                    retrieveFromDatabase: () => _loadFacilityListService.Load(false),
                    getId: facility => facility.Id,
                    getCode: facility => facility.Code,
                    messagingService);

        /// <summary>
        /// Retrieves a mapping from location type id to location type code.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The location type map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveLocationTypeMap(
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService) =>
                RetrieveMap<LocationType>(HiTrackExportPart.LocationType,
                    retrieveFromDatabase: () => _loadLocationListService.Load(false),
                    getId: locationType => locationType.Id,
                    getCode: locationType => locationType.Code,
                    messagingService);

        /// <summary>
        /// Retrieves a mapping from user id to user login id.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The user map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveUserMap(
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService) =>
                RetrieveMap<User>(HiTrackExportPart.Screener,
                    retrieveFromDatabase: () => _loadUserListService.Load(false),
                    getId: user => user.Id,
                    getCode: user => user.LoginId,
                    messagingService);

        /// <summary>
        /// Retrieves a mapping from risk id to risk code.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The risk map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveRiskMap(
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            Dictionary<Guid, string> riskMap = new Dictionary<Guid, string>();

            try
            {
                // Here the loader is called with true, while RetrieveRiskTranslations calls it
                // with false; the two maps may therefore be built from different sets of risk
                // indicators.
                foreach (Dto.RiskIndicatorManagement.DtoRiskIndicatorTranslations nextRiskIndicatorTranslations in _loadRiskIndicatorService.Load(true))
                {
                    // process next element

                    RiskIndicatorManagement.Model.RiskIndicator nextRiskIndicator = nextRiskIndicatorTranslations.RiskIndicator;
                    if (nextRiskIndicator != null && IsActive(nextRiskIndicator))
                    {
                        // Only the normalised code is stored; a code that normalises to null,
                        // empty or whitespace leaves the risk out of the map.
                        string riskCode = HiTrackHelper.NormalizeRiskCode(nextRiskIndicator.Code);
                        if (!string.IsNullOrWhiteSpace(riskCode))
                        {
                            // Duplicate ids keep the last normalised code.
                            riskMap[nextRiskIndicator.Id] = riskCode;
                        }
                    }
                }

                // O.K.
                return (true, riskMap);
            }
            catch (Exception e)
            {
                // failure

                _logger.Error(e, "Failed to convert existing elements of type {0} to map (for HiTrack).", HiTrackExportPart.Risk);
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportConversionFailure,
                                     FormatWithException(ResourceFiles.Resources.HiTrack_DataConversionFailure, HiTrackExportPart.Risk, e));
                // A partial map may be returned with false; entries added before the exception
                // remain in it.
                return (false, riskMap);
            }
        }

        /// <summary>
        /// Retrieves translation mapping for risks in the specified culture.
        /// </summary>
        /// <param name="cultureCode">The culture code to retrieve translations for.</param>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The risk translation map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveRiskTranslations(
            string cultureCode,
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            var translationMap = new Dictionary<Guid, string>();

            try
            {
                foreach (var riskWithTranslations in _loadRiskIndicatorService.Load(false))
                {
                    var riskIndicator = riskWithTranslations.RiskIndicator;
                    // Null or inactive indicators are skipped; IsActive treats a null flag as
                    // inactive.
                    if (riskIndicator == null || !IsActive(riskIndicator))
                    {
                        continue;
                    }

                    // A null translation set becomes an empty dictionary so the culture lookup
                    // runs without a null argument; the call passes it by ref, so the service may
                    // replace the local variable.
                    var dictionary = riskWithTranslations.NameTranslations ?? new Dictionary<string, string>();
                    // Translations that are missing or empty for the culture are left out, so a
                    // lookup miss in the map means "no translation", not "inactive".
                    if (_cultureAwareDictionaryService.TryGetValue(ref dictionary, cultureCode, out string translation)
                        && !string.IsNullOrEmpty(translation))
                    {
                        translationMap[riskIndicator.Id] = translation;
                    }
                }

                return (true, translationMap);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to convert existing elements of type {0} to map (for HiTrack).", HiTrackExportPart.Risk);
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportConversionFailure,
                                     FormatWithException(ResourceFiles.Resources.HiTrack_DataConversionFailure, HiTrackExportPart.Risk, e));
                return (false, translationMap);
            }
        }

        /// <summary>
        /// Retrieves translation mapping for pre-defined comments in the specified culture.
        /// </summary>
        /// <param name="cultureCode">The culture code to retrieve translations for.</param>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The pre-defined comment translation map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrievePredefinedCommentTranslations(
            string cultureCode,
            IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            var translationMap = new Dictionary<Guid, string>();

            try
            {
                foreach (var commentWithTranslations in _loadPredefinedCommentListService.Load(false))
                {
                    var predefinedComment = commentWithTranslations.PredefinedComment;
                    if (predefinedComment == null)
                    {
                        continue;
                    }

                    // A null IsActive counts as inactive, the same rule that IsActive applies to
                    // risk indicators.
                    if (predefinedComment.IsActive == true)
                    {
                        // A null translation set is replaced by an empty dictionary before the
                        // lookup.
                        var dictionary = commentWithTranslations.Translations ?? new Dictionary<string, string>();
                        if (_cultureAwareDictionaryService.TryGetValue(ref dictionary, cultureCode, out string translation)
                            && !string.IsNullOrEmpty(translation))
                        {
                            // Duplicate comment ids keep the last translation found.
                            translationMap[predefinedComment.Id] = translation;
                        }
                    }
                }

                return (true, translationMap);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to convert existing elements of type {0} to map (for HiTrack).", HiTrackExportPart.PredefinedComments);
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportConversionFailure,
                                     FormatWithException(ResourceFiles.Resources.HiTrack_DataConversionFailure, HiTrackExportPart.PredefinedComments, e));
                return (false, translationMap);
            }
        }

        #endregion

        #region Further interface methods

        #region Interface IHiTrackExportDataAccessService

        /// <summary>
        /// Retrieves a mapping from nursery type id to nursery type code.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The nursery type map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveNurseryTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService) =>
            RetrieveMap<NurseryType>(HiTrackExportPart.NurseryType,
                retrieveFromDatabase: () => _loadNurseryTypeService.Load(null),
                getId: nurseryType => nurseryType.Id,
                getCode: nurseryType => nurseryType.Code,
                messagingService);

        /// <summary>
        /// Retrieves a mapping from race type id to race type code.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The race type map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveRaceTypeMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService) =>
            RetrieveMap<RaceType>(HiTrackExportPart.RaceType,
                retrieveFromDatabase: () => _loadRaceTypeListService.Load(null),
                getId: raceType => raceType.Id,
                getCode: raceType => raceType.Code,
                messagingService);

        /// <summary>
        /// Retrieves a mapping from audiologist id to audiologist code.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The audiologist map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveAudiologistMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService) =>
            RetrieveContactMap(true, messagingService);

        /// <summary>
        /// Retrieves a mapping from pediatrician id to pediatrician code.
        /// </summary>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The pediatrician map if retrieval was successful.</returns>
        public (bool success, IReadOnlyDictionary<Guid, string> map) RetrievePediatricianMap(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService) =>
            RetrieveContactMap(false, messagingService);

        #endregion

        #endregion

        #region Internal methods

        /// <summary>
        /// Retrieves a mapping using the specified functions.
        /// </summary>
        /// <typeparam name="T">The type of elements to retrieve and map a code for.</typeparam>
        /// <param name="part">The part of the HiTrack file to be mapped.</param>
        /// <param name="retrieveFromDatabase">The function for retrieving the elements from the database (if any).</param>
        /// <param name="getId">The function to retrieve the key of an element in the map.</param>
        /// <param name="getCode">The function to retrieve the corresponding code for an element in the map.</param>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The mapping if retrieval was successful.</returns>
        protected (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveMap<T>(HiTrackExportPart part,
                                                                                           Func<IEnumerable<T>> retrieveFromDatabase,
                                                                                           Func<T, Guid> getId,
                                                                                           Func<T, string> getCode,
                                                                                           IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
            where T : class
        {
            Dictionary<Guid, string> map = new Dictionary<Guid, string>();

            IEnumerable<T> fromDatabase;
            try
            {
                // Lazy queries may defer the database work until enumeration, so a load failure
                // can surface in the loop below and be reported as a conversion failure instead of
                // a collection failure.
                fromDatabase = retrieveFromDatabase();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to receive elements of type {0} from database (for HiTrack).", part);
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportDataCollectionFailure, FormatWithException(ResourceFiles.Resources.HiTrack_DataCollectionFailure, part, e));
                // Failed loads return false together with an empty map; callers must check the
                // flag before trusting the map.
                return (false, map);
            }

            try
            {
                // A null sequence from the loader counts as empty, so the result is success with
                // an empty map rather than a conversion failure.
                foreach (T nextElement in fromDatabase ?? new List<T>())
                {
                    if (nextElement != null)
                    {
                        // Any exception thrown by getId or getCode, for example from a null
                        // member, aborts the whole map and returns failure with the partial map.
                        Guid id = getId.Invoke(nextElement);
                        string code = getCode.Invoke(nextElement);
                        // The indexer overwrites, so duplicate ids keep the last code seen instead
                        // of throwing; null or empty codes are stored as they are, unlike the risk
                        // and contact maps which skip them.
                        map[id] = code;
                    }
                }

                // O.K.

                return (true, map);
            }
            catch (Exception e)
            {
                // failure

                _logger.Error(e, "Failed to convert existing elements of type {0} to map (for HiTrack).", part);
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportConversionFailure, FormatWithException(ResourceFiles.Resources.HiTrack_DataConversionFailure, part, e));
                return (false, map);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Retrieves a mapping of contact ids to custom codes based on the requested contact search.
        /// </summary>
        /// <param name="searchAudiologists">
        /// <list type="bullet">
        /// <item><c>true</c>, if searching for audiologists.</item>
        /// <item><c>false</c>, if searching for paediatricians (or possibly other doctors - but are there any?).</item>
        /// </list>
        /// </param>
        /// <param name="messagingService">Interface for both reading the status of messages and adding new messages.</param>
        /// <returns>The doctor map if retrieval was successful.</returns>
        private (bool success, IReadOnlyDictionary<Guid, string> map) RetrieveContactMap(bool searchAudiologists,
                                                                                         IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
        {
            // One method serves both doctor maps; the flag picks both the report part and the
            // relation type, so the two choices always stay paired.
            HiTrackExportPart part = searchAudiologists ? HiTrackExportPart.Audiologist : HiTrackExportPart.Pediatrician;
            ContactRelationType contactRelationType = searchAudiologists ? ContactRelationType.Audiologist : ContactRelationType.Pediatrician;
            Dictionary<Guid, string> map = new Dictionary<Guid, string>();

            try
            {
                // The second argument passes true to the loader, which has the same form as the
                // flag given to the risk loader.
                DtoBusinessResultEntities<ContactType> result = _loadContactTypeService.LoadByRelationType(contactRelationType, true);
                // An unsuccessful result has no exception, so the message gets "-" in place of the
                // exception text.
                if (!result.IsOperationSuccessful)
                {
                    _logger.Error("Failed to receive elements of type {0} from database (for HiTrack).", part);
                    messagingService.Add(HiTrackDataExchangeMessageCategory.ExportDataCollectionFailure,
                                         FormatWithoutException(ResourceFiles.Resources.HiTrack_DataCollectionFailure, part));
                    return (false, map);
                }

                // process result

                foreach (ContactType nextContactType in result.Entities)
                {
                    string code = nextContactType.Code;
                    // Contacts without a code are left out of the map.
                    if (!string.IsNullOrEmpty(code))
                    {
                        // The key is the contact id, not the id of the contact type, so several
                        // type rows for one contact overwrite each other and the last one wins.
                        Guid contactId = nextContactType.ContactId;
                        map[contactId] = code;
                    }
                }

                // O.K.
                return (true, map);
            }
            catch (Exception e)
            {
                // failure

                _logger.Error(e, "Failed to convert existing elements of type {0} to map (for HiTrack).", part);
                messagingService.Add(HiTrackDataExchangeMessageCategory.ExportConversionFailure, FormatWithException(ResourceFiles.Resources.HiTrack_DataConversionFailure, part, e));
                return (false, map);
            }
        }

        /// <summary>
        /// Formats specified string using the message of the exception.
        /// </summary>
        /// <param name="message">The format string. Must contain exactly one string placeholder.</param>
        /// <param name="e">The exception to include.</param>
        /// <returns>The formatted string.</returns>
        internal static string FormatWithException(string message, Exception e) => string.Format(message ?? "{0}", e.Message);

        /// <summary>
        /// Formats specified string using both extra arguments.
        /// </summary>
        /// <param name="message">The format string. Must contain exactly two string placeholders.</param>
        /// <param name="part">The part of HiTrack to encode.</param>
        /// <returns>The formatted string.</returns>
        internal static string FormatWithoutException(string message, HiTrackExportPart part) => FormatWithText(message, part, "-");

        /// <summary>
        /// Formats specified string using both extra arguments.
        /// </summary>
        /// <param name="message">The format string. Must contain exactly two string placeholders.</param>
        /// <param name="part">The part of HiTrack to encode.</param>
        /// <param name="e">The exception to include.</param>
        /// <returns>The formatted string.</returns>
        private string FormatWithException(string message, HiTrackExportPart part, Exception e) => FormatWithText(message, part, e.Message);

        /// <summary>
        /// Formats specified string using both extra arguments.
        /// </summary>
        /// <param name="message">The format string. Must contain exactly two string placeholders.</param>
        /// <param name="part">The part of HiTrack to encode.</param>
        /// <param name="text">The text to include.</param>
        /// <returns>The formatted string.</returns>
        private static string FormatWithText(string message, HiTrackExportPart part, string text)
        {
            // partName goes to {0} and text to {1}; with a null resource the fallback reads "Risk:
            // <text>" or, for an unknown part, "??? <part>: <text>".
            string partName = GetPartName(part);
            // The resource strings from ResourceFiles.Resources must hold exactly {0} and {1}; a
            // resource holding {2} or more would make string.Format throw a FormatException inside
            // a catch block, and that exception would escape to the caller.
            return string.Format(message ??
#pragma warning disable CA1865
                                        "{0}: {1}", partName, text);
#pragma warning restore CA1865
        }

        /// <summary>
        /// Retrieves the part name for the specified part of HiTrack export.
        /// </summary>
        /// <param name="part">The part of HiTrack to encode.</param>
        /// <returns>The part name.</returns>
        public static string GetPartName(HiTrackExportPart part) => part switch
        {
            HiTrackExportPart.Risk => ResourceFiles.Resources.HiTrackExporter_Risk ?? string.Empty,
            HiTrackExportPart.LocationType => ResourceFiles.Resources.HiTrackExporter_LocationType ?? string.Empty,
            HiTrackExportPart.PredefinedComments => ResourceFiles.Resources.HiTrackExporter_PredefinedComments ?? string.Empty,
            HiTrackExportPart.RaceType => HiTrackHelper.GetTypeName(HiTrackImportKind.RaceTypes),
            HiTrackExportPart.NurseryType => HiTrackHelper.GetTypeName(HiTrackImportKind.NurseryTypes),
            HiTrackExportPart.Hospital => HiTrackHelper.GetTypeName(HiTrackImportKind.Hospitals),
            HiTrackExportPart.Pediatrician => HiTrackHelper.GetTypeName(HiTrackImportKind.Pediatricians),
            HiTrackExportPart.Audiologist => HiTrackHelper.GetTypeName(HiTrackImportKind.Audiologists),
            HiTrackExportPart.Screener => HiTrackHelper.GetTypeName(HiTrackImportKind.Screeners),
            _ => $"??? {part}",
        };

        #region Model checks

        /// <summary>
        /// Whether the specified element is <c>active</c>.
        /// </summary>
        /// <remarks>
        /// Treats missing value (=<see langword="null"/>)
        /// as <c>inactive</c>.
        /// </remarks>
        /// <param name="riskIndicator">The risk indicator to check.</param>
        /// <returns>See summary.</returns>
        private static bool IsActive(RiskIndicatorManagement.Model.RiskIndicator riskIndicator) => riskIndicator.IsActive == true;

        #endregion

        #endregion
    }
}
