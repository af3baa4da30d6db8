using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.XML.Contracts.Services.Import;
using PATH.DataExchange.XML.Model;
using PATH.DataExchange.XML.ResourceFiles;
using QuareVel.DataExchange.XML;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

namespace PATH.DataExchange.XML.Services.Import
{
    /// <summary>
    /// Handles import of risks from XML resource.
    /// </summary>
    public class XmlImportRisksService : IXmlImportRisksService
    {
        #region Private

        private readonly ILogger _logger;
        private readonly ILoadRiskIndicatorListService _loadRiskIndicatorListService;
        private readonly ISaveRiskIndicatorService _saveRiskIndicatorService;

        #endregion


        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlImportRisksService"/> class.
        /// </summary>
        public XmlImportRisksService(ILogFactoryService logFactoryService,
            ILoadRiskIndicatorListService loadRiskIndicatorListService,
            ISaveRiskIndicatorService saveRiskIndicatorService)
        {
            logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _loadRiskIndicatorListService = loadRiskIndicatorListService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorListService));
            _saveRiskIndicatorService = saveRiskIndicatorService ?? throw new ArgumentNullException(nameof(saveRiskIndicatorService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Imports risks.
        /// </summary>
        /// <param name="importRisks">The import risks.</param>
        /// <param name="messagingService">The messaging service</param>
        /// <returns>A list of risk IDs.</returns>
        public HashSet<Guid> Import(RiskFactorType[] importRisks,
            IMessagingService<XmlDataExchangeMessageCategory> messagingService)
        {
            // Risks already stored, keyed by ID, each with its translations keyed by culture.
            // Newly added risks are put here too, and its keys form the returned ID set.
            var currentRisks = new Dictionary<Guid, (RiskIndicator Risk, Translations Translations)>();
            var risks = _loadRiskIndicatorListService.Load(false);
            foreach (var dtoRiskIndicator in risks)
            {
                // Entries without a risk indicator are ignored and do not appear in the returned
                // set.
                if (dtoRiskIndicator.RiskIndicator is not { } risk)
                {
                    continue;
                }

                var nameTranslations = dtoRiskIndicator.NameTranslations 
                    ?? new Dictionary<string, string>();
                var descriptionTranslations = dtoRiskIndicator.DescriptionTranslations
                    ?? new Dictionary<string, string>();
                // The union of both key sets gives a culture that has only a name or only a
                // description its own entry, with the missing half null. For example, names {de,
                // en} and descriptions {en} give de → (name, null) and en → (name, description).
                var translationKeys = new HashSet<string>(nameTranslations.Keys);
                translationKeys.UnionWith(descriptionTranslations.Keys);
                var translations = new Translations();
                foreach (var key in translationKeys)
                {
                    // Translations is a Dictionary, which does not accept a null key.
                    if (key is null)
                    {
                        continue;
                    }
                    
                    nameTranslations.TryGetValue(key, out var name);
                    descriptionTranslations.TryGetValue(key, out var description);
                    translations[key] = new Tuple<string, string>(name, description);
                }

                // If two loaded entries share an ID, the later one wins.
                currentRisks[risk.Id] = (risk, translations);
            }

            foreach (var importRisk in importRisks)
            {
                var skipped = true;
                var id = importRisk.Id;
                try
                {
                    if (!Guid.TryParse(id, out var riskId))
                    {
                        continue;
                    }

                    // For an unknown ID, current is the default tuple with both parts null, so
                    // TransformRisk builds a new risk.
                    currentRisks.TryGetValue(riskId, out var current);
                    var (changeState, risk, translations) = TransformRisk(riskId, importRisk, current.Risk, current.Translations);
                    if (risk is null || translations is null)
                    {
                        continue;
                    }

                    // Starts true so that an unchanged risk counts as imported and is not reported
                    // as skipped.
                    var success = true;
                    switch (changeState)
                    {
                        case ChangeState.Changed:
                            // TransformRisk edits the stored Translations instance in place, so
                            // currentRisks already holds the new texts without being reassigned.
                            success = _saveRiskIndicatorService.UpdateRiskIndicator(risk, translations).Item1;
                            break;
                        case ChangeState.New:
                            success = _saveRiskIndicatorService.AddRiskIndicator(risk, translations).Item1;
                            if (success)
                            {
                                // Recording the new risk lets a later entry with the same ID be
                                // compared against it instead of being added again.
                                currentRisks[riskId] = (risk, translations);
                            }
                            break;
                    }

                    skipped = !success;
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Failure while importing risk {id}.");
                    messagingService.Add(XmlDataExchangeMessageCategory.Error, e.Message);
                }
                finally
                {
                    if (skipped)
                    {
                        _logger.Warning($"Skipped import of risk {id}");
                        messagingService.Add(XmlDataExchangeMessageCategory.ImportRiskSkipped,
                            string.Format(XmlResources.Xml_SkippedRisk ?? "{0}", id));
                    }
                }
            }

            // Contains every stored ID plus those added in this run. Invalid or failed entries are
            // not included.
            var existingRisks = new HashSet<Guid>(currentRisks.Keys);
            return existingRisks;
        }

        /// <summary>
        /// Transforms the import risk into a risk.
        /// </summary>
        /// <param name="riskId">The risk identifier.</param>
        /// <param name="importRisk">The import risk.</param>
        /// <param name="existingRisk">The existing risk</param>
        /// <param name="existingTranslations">The existing translations</param>
        /// <returns>A risk instance.</returns>
        private static (ChangeState, RiskIndicator, Translations) TransformRisk(Guid riskId,
            RiskFactorType importRisk,
            RiskIndicator existingRisk,
            Translations existingTranslations)
        {
            // An existing risk keeps all its stored fields. Only its translations are merged from
            // the import.
            var risk = existingRisk ?? new RiskIndicator
            {
                Id = riskId,
                NameLanguageId = importRisk.NameLanguageId,
                DescriptionLanguageId = importRisk.DescriptionLanguageId,
                Code = importRisk.Code,
                IsActive = importRisk.IsActive,
                PreventScreening = importRisk.PreventScreening,
                Created = importRisk.Created,
                Modified = importRisk.Modified
            };

            // For an existing risk, this is the same instance that is held in the caller's
            // dictionary, so changes below affect it directly.
            var translations = existingTranslations ?? new Translations();
            var translationsChanged = false;
            foreach (var resource in importRisk.Resource ?? Array.Empty<Resource>())
            {
                if (resource is null)
                {
                    continue;
                }
            
                var culture = resource.Culture;
                if (string.IsNullOrEmpty(culture))
                {
                    continue;
                }
            
                var localText = resource.ResourceText;
                var localDescription = resource.ResourceDescription;
                // A resource with neither text nor description leaves any existing translation for
                // that culture untouched.
                if (string.IsNullOrEmpty(localText) && string.IsNullOrEmpty(localDescription))
                {
                    continue;
                }

                var localTranslation = new Tuple<string, string>(localText, localDescription);
                // Tuple.Equals compares both strings by value, so ("A", "B") against a stored
                // ("A", "B") changes nothing and causes no update.
                if (!translations.TryGetValue(culture, out var existingTranslation)
                    || !localTranslation.Equals(existingTranslation))
                {
                    translations[culture] = localTranslation;
                    translationsChanged = true;
                }
            }

            // A new risk is always added, even when it brought no usable translations.
            var changeState = existingRisk is null
                ? ChangeState.New
                : translationsChanged 
                    ? ChangeState.Changed
                    : ChangeState.Unchanged;
            return (changeState, risk, translations);
        }

        #endregion
    }

    internal class Translations : Dictionary<string, Tuple<string, string>>
    {
    }
}
