/*
 * Synchronizes the stored risk indicators with the risk factors in an incoming sync response. The
 * public ImportRiskIndicators loads every existing indicator and builds a name map for the system
 * language and an id map. It then walks the incoming factors in order and matches each one by
 * code, then by name, then by a Guid derived from its normalized name. Matched indicators get
 * their order number, name and active flag updated, and unmatched factors become new indicators.
 * Every handled id is collected, and any other active indicator from the loaded list is then
 * deactivated. Problems are logged and tracked on the context, and the import reports false
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Culture.Contracts.Services;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Import {
	internal class S4HRiskIndicatorsImportService : S4HImportBase, IImportS4HRiskIndicatorsService {
		/// <summary>
		/// Empty translation set passed to UpdateRiskIndicator when no name changes; this class
		/// never adds to it, so one instance is shared by all calls.
		/// </summary>
		private readonly Dictionary<string, Tuple<string, string>> _noNeedForTranslations = new();

		private readonly ILoadRiskIndicatorListService _loadRiskIndicatorService;

		private readonly ISaveRiskIndicatorService _saveRiskIndicatorService;

		private readonly ICultureAwareDictionaryService _cultureAwareDictionaryService;

		private readonly Lazy<CommonSystemConfiguration> _lazyCommonSystemConfiguration;
		private CommonSystemConfiguration CommonSystemConfiguration => _lazyCommonSystemConfiguration.Value;

		public S4HRiskIndicatorsImportService(
			ILogFactoryService logFactoryService,
			ILoadRiskIndicatorListService loadRiskIndicatorService,
			ISaveRiskIndicatorService saveRiskIndicatorService,
			ILoadConfigurationService<CommonSystemConfiguration> loadSystemConfigurationService,
			ICultureAwareDictionaryService cultureAwareDictionaryService,
			IProvideDateTimeInformation dateTimeInformationService,
			QuareVel.Hashing.Md5.Contracts.Services.IProvideMd5HashComputationService md5HashService) : base(logFactoryService, dateTimeInformationService, md5HashService) {
			_loadRiskIndicatorService = loadRiskIndicatorService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorService));
			_saveRiskIndicatorService = saveRiskIndicatorService ?? throw new ArgumentNullException(nameof(saveRiskIndicatorService));
			_cultureAwareDictionaryService = cultureAwareDictionaryService ?? throw new ArgumentNullException(nameof(cultureAwareDictionaryService));
			// The configuration is loaded on the first read of CommonSystemConfiguration, during
			// the first import, not when the service is built.
			_lazyCommonSystemConfiguration = new Lazy<CommonSystemConfiguration>(loadSystemConfigurationService.Load);
		}

		/// <summary>
		/// Returns true only after all factors were processed and the deactivation pass ran. Any
		/// exception, including one from a null newConfiguration, is caught, logged, tracked and
		/// turned into false.
		/// </summary>
		public bool ImportRiskIndicators(
			IS4HDataExchangeContext dataExchangeContext,
			espSyncAllResponse newConfiguration) {
			if( dataExchangeContext is null ) {
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			try {
				// A null factor list counts as empty, so nothing is kept and every active
				// indicator is deactivated.
				var riskFactors = newConfiguration.RiskFactors ?? [];

				var (keepGoing, riskIndicatorsOriginal, doNotTouchTheseRiskIndicatorIds) = ImportRiskIndicators(riskFactors, dataExchangeContext);
				if( !keepGoing ) {
					return false;
				}

				if( riskIndicatorsOriginal is null || doNotTouchTheseRiskIndicatorIds is null ) {
					Logger.Error("Risk import: internal lists are null");
					dataExchangeContext.TrackingService.TrackMessage(
						dataExchangeContext,
						EspDataExchangeMessageCategory.RiskImportInternalError,
						EspResources.Esp_RiskImportInternalError);
					return false;
				}
				// Runs only after the loop has finished, because the set of ids to keep must be
				// complete before anything is deactivated.
				DeactivateActiveRiskIndicators(riskIndicatorsOriginal, doNotTouchTheseRiskIndicatorIds);

				return true;
			}
			catch( Exception ex ) {
				Logger.Error(ex, "Failure while importing S4H risk factors.");
				dataExchangeContext.TrackingService.TrackMessage(
					dataExchangeContext,
					EspDataExchangeMessageCategory.RiskImportFailure,
					S4HImportBase.FormatWithException(EspResources.Esp_RiskIndicatorImportFailure, ex));
				return false;
			}
		}

		/// <summary>
		/// Loads all indicators and returns three views of them: name in cultureName to indicator,
		/// id to indicator, and the loaded list itself. Indicators without a non-empty translation
		/// in that culture appear only in the id map and the list.
		/// </summary>
		private (Dictionary<string, RiskIndicator> riskIndicatorsMap, Dictionary<Guid, RiskIndicator> keepThemActiveRiskIndicatorMap, List<RiskIndicator> riskIndicatorsOriginal) GenerateRiskStuff(string cultureName) {
			// Predicate handed to the culture lookup; it returns false for null or empty names.
			bool AcceptNonEmpty(string by) => !string.IsNullOrEmpty(by);

			var riskIndicatorsMap = new Dictionary<string, RiskIndicator>();
			var keepThemActiveRiskIndicatorMap = new Dictionary<Guid, RiskIndicator>();
			var riskIndicatorsOriginal = new List<RiskIndicator>();
			var riskIndicatorDtos = _loadRiskIndicatorService.Load(false).ToList();
			foreach( var dto in riskIndicatorDtos ) {
				var riskIndicator = dto?.RiskIndicator;
				if( riskIndicator is not null ) {
					riskIndicatorsOriginal.Add(riskIndicator);
					var id = riskIndicator.Id;
					keepThemActiveRiskIndicatorMap[id] = riskIndicator;

					var translations = dto.NameTranslations;
					if( translations is not null && _cultureAwareDictionaryService.TryGetValue(translations!, cultureName, out string name, null, AcceptNonEmpty) ) {
						// When two indicators share a translated name, the first one keeps the
						// entry and later ones are logged and left out of the name map, though
						// they stay in the id map.
						if( riskIndicatorsMap.TryGetValue(name, out var previous) && previous is not null ) {
							Logger.Error($"Found multiple risk indicators with name '{name}' ({previous.Id}, {riskIndicator.Id}). Skipping ...");
						}
						else {
							riskIndicatorsMap[name] = riskIndicator;
						}
					}
				}
			}

			return (riskIndicatorsMap, keepThemActiveRiskIndicatorMap, riskIndicatorsOriginal);
		}

		private (bool keepGoing, List<RiskIndicator>? riskIndicatorsOriginal, HashSet<Guid>? doNotDeactivateTheseRiskIndicatorIds) ImportRiskIndicators(
			RiskFactor[] riskFactors,
			IS4HDataExchangeContext dataExchangeContext) {
			if( dataExchangeContext is null ) {
				throw new ArgumentNullException(nameof(dataExchangeContext));
			}

			var cultureName = CommonSystemConfiguration?.SystemLanguage;
			if( string.IsNullOrEmpty(cultureName) ) {
				dataExchangeContext.TrackingService.TrackMessage(
					dataExchangeContext,
					EspDataExchangeMessageCategory.RiskImportNoLanguage,
					EspResources.Esp_NoSystemLanguage);
				// Falls back to "en" after tracking that no system language is configured.
				cultureName = "en";
			}

			var doNotTouchTheseRiskIndicatorIds = new HashSet<Guid>();
			var (riskIndicatorsMap, keepThemActiveRiskIndicatorMap, riskIndicatorsOriginal) = GenerateRiskStuff(cultureName);
			if( riskIndicatorsMap is null || keepThemActiveRiskIndicatorMap is null || riskIndicatorsOriginal is null ) {
				Logger.Error("Risk import failed: Internal mapping error.");
				dataExchangeContext.TrackingService.TrackMessage(
					dataExchangeContext,
					EspDataExchangeMessageCategory.RiskImportInternalError,
					EspResources.Esp_RiskImportInternalError);
				return (false, null, null);
			}

			// Normalized names accepted in this run, so a later factor with the same name is
			// skipped.
			var encounteredRiskNames = new HashSet<string>();
			// Advances only for accepted factors, so skipped ones leave no gaps: factors A, an
			// empty value, and B get order numbers 0 and 1.
			var orderNumber = 0;
			foreach( var risk in riskFactors ) {
				if( risk is null ) {
					continue;
				}

				var riskName = S4HImportBase.S4HNormalize(risk.RiskFactorValue);
				if( string.IsNullOrEmpty(riskName) ) {
					Logger.Warning("Skipping risk with empty value (id '" + risk.RiskFactorId + "').");
					dataExchangeContext.TrackingService.TrackMessage(
						dataExchangeContext,
						EspDataExchangeMessageCategory.RiskSkippedEmptyValue,
						string.Format(EspResources.Esp_RiskSkippedEmptyValue ?? "{0}", risk.RiskFactorId));
					continue;
				}
				// This Guid becomes the id of a newly added indicator and is the fallback key into
				// the id map.
				var guid = GenerateGuid(riskName);
				if( guid == Guid.Empty ) {
					Logger.Warning($"Skipping risk with empty internal Id ('{riskName}'/'{risk.RiskFactorId}').");
					dataExchangeContext.TrackingService.TrackMessage(
						dataExchangeContext,
						EspDataExchangeMessageCategory.RiskSkippedEmptyId,
						string.Format(EspResources.Esp_RiskSkippedEmptyValue ?? "'{0}' / '{1}'", riskName, risk.RiskFactorId));
					continue;
				}
				if( encounteredRiskNames.Contains(riskName) ) {
					Logger.Warning("Skipping risk with duplicate value '" + riskName + "'.");
					dataExchangeContext.TrackingService.TrackMessage(
						dataExchangeContext,
						EspDataExchangeMessageCategory.RiskSkippedDuplicateName,
						string.Format(EspResources.Esp_RiskSkippedDuplicateName ?? "{0}", riskName));
					continue;
				}

				// We look up by code first. We discard duplicates ...
				RiskIndicator? riskIndicator;
				// A code match takes priority over a name match. Only indicators in the name map
				// are searched, so one without a translated name cannot be found by code. If two
				// of them share the code, the factor is skipped entirely, its indicators are not
				// kept, and they are deactivated if active.
				if( riskIndicatorsMap.Any(kvp => kvp.Value.Code == risk.RiskFactorId) ) {
					if( riskIndicatorsMap.Count(kvp => kvp.Value.Code == risk.RiskFactorId) > 1 ) {
						dataExchangeContext.TrackingService.TrackMessage(
							dataExchangeContext,
							EspDataExchangeMessageCategory.RiskSkippedDuplicateCode,
							string.Format(EspResources.Esp_RiskSkippedDuplicateCode ?? "{0}", risk.RiskFactorId));
						continue;
					}

					var kvp = riskIndicatorsMap.FirstOrDefault(kvp => kvp.Value.Code == risk.RiskFactorId);
					riskIndicator = kvp.Value;
					if( riskIndicator is not null ) {
						var changes = false;
						if( riskIndicator.OrderNumber != orderNumber ) {
							riskIndicator.OrderNumber = orderNumber;
							changes = true;
						}
						// kvp.Key is the indicator's current name. A difference only in case is
						// not a rename: "Diabetes" against "DIABETES" saves nothing. "Diabetes"
						// against "Diabetes Type 2" saves a new translation for cultureName and
						// tracks "Diabetes -> Diabetes Type 2".
						var name = kvp.Key;
						var translations = _noNeedForTranslations;
						if( string.Compare(name, riskName, StringComparison.InvariantCultureIgnoreCase) != 0 ) {
							// The incoming name is stored as both items of the translation tuple.
							translations = new Dictionary<string, Tuple<string, string>> { { cultureName, new(riskName, riskName) } };
							dataExchangeContext.TrackingService.TrackMessage(
								dataExchangeContext,
								EspDataExchangeMessageCategory.RiskImportNameChanged,
								name + " -> " + riskName);
							changes = true;
						}
						if( changes ) {
							_saveRiskIndicatorService.UpdateRiskIndicator(riskIndicator, translations);
						}
					}
					// Not found ...
					else {
						keepThemActiveRiskIndicatorMap.TryGetValue(guid, out riskIndicator);
					}
				}
				else if( riskIndicatorsMap.TryGetValue(riskName, out riskIndicator) && riskIndicator is not null ) {
					if( riskIndicator.OrderNumber != orderNumber ) {
						riskIndicator.OrderNumber = orderNumber;
						_saveRiskIndicatorService.UpdateRiskIndicator(riskIndicator, _noNeedForTranslations);
					}
				}
				else {
					// Last resort: the derived Guid also finds an indicator that has neither the
					// code nor a translated name in this culture.
					keepThemActiveRiskIndicatorMap.TryGetValue(guid, out riskIndicator);
				}

				// Found it ...
				if( riskIndicator is not null ) {
					var r = riskIndicator;
					bool changes = false;
					// Only an explicit false is reactivated; an indicator whose IsActive is null
					// is left as it is. This save is separate from any order or name update saved
					// above.
					if( r.IsActive == false ) {
						r.IsActive = true;
						changes = true;
						dataExchangeContext.TrackingService.TrackMessage(
							dataExchangeContext,
							EspDataExchangeMessageCategory.RiskImportActiveChanged,
							riskName ?? "");
					}
					if( changes ) {
						_saveRiskIndicatorService.UpdateRiskIndicator(r, _noNeedForTranslations);
					}
				}
				// Not found => add it
				else {
					// The language ids are new random upper-case Guid strings, while the indicator
					// id itself is the name-derived Guid.
					var nameGuid = GenerateLanguageIdGuid();
					var descriptionGuid = GenerateLanguageIdGuid();
					var currentDateTime = DateTimeInformationService.Now;
					riskIndicator = new RiskIndicator {
						Id = guid,
						PreventScreening = false,
						IsActive = true,
						NameLanguageId = nameGuid,
						DescriptionLanguageId = descriptionGuid,
						OrderNumber = orderNumber,
						Code = risk.RiskFactorId,
						Created = currentDateTime,
						Modified = currentDateTime
					};
					var translations = new Dictionary<string, Tuple<string, string>> { { cultureName, new(riskName, riskName) } };
					_saveRiskIndicatorService.AddRiskIndicator(riskIndicator, translations);
					// Registered in both maps so that a later factor with the same code finds this
					// indicator instead of adding another one.
					keepThemActiveRiskIndicatorMap[guid] = riskIndicator;
					riskIndicatorsMap[riskName] = riskIndicator;
					((ITrackS4HDataExchangeService)dataExchangeContext.TrackingService).TrackImportSuccessfully<RiskFactor, object>(
						dataExchangeContext,
						risk,
						null,
						EspDataExchangeMessageCategory.RiskImportSuccessfully);
				}
				// Every accepted factor marks its indicator as kept, which shields it from the
				// deactivation pass.
				doNotTouchTheseRiskIndicatorIds.Add(riskIndicator.Id);
				encounteredRiskNames.Add(riskName);
				++orderNumber;
			}

			return (true, riskIndicatorsOriginal, doNotTouchTheseRiskIndicatorIds);
		}

		private static string GenerateLanguageIdGuid() {
			return System.Guid.NewGuid().ToString().ToUpperInvariant();
		}

		/// <summary>
		/// Only indicators from the originally loaded list are considered; new ones are in the keep
		/// set anyway. Each one that is active and not kept is set inactive and given
		/// Int32.MaxValue as its order number, which puts it after every imported indicator.
		/// </summary>
		private void DeactivateActiveRiskIndicators(List<RiskIndicator> currentRiskIndicators, HashSet<Guid> doNotTouchTheseRiskIndicatorIds) {
			var riskIndicatorsToDeactivate = currentRiskIndicators.Where(r => r is not null && IsActive(r) && !doNotTouchTheseRiskIndicatorIds.Contains(r.Id)).ToList();
			foreach( var riskIndicator in riskIndicatorsToDeactivate ) {
				if( riskIndicator is not null ) {
					riskIndicator.IsActive = false;
					riskIndicator.OrderNumber = Int32.MaxValue;
					_saveRiskIndicatorService.UpdateRiskIndicator(riskIndicator, _noNeedForTranslations);
				}
			}
		}

		private static bool IsActive(RiskIndicator riskIndicator) {
			// A null active flag counts as inactive, so such indicators are never deactivated
			// here.
			return riskIndicator.IsActive ?? false;
		}
	}
}
