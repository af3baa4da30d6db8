/*
 * Brings the stored risk indicators into line with a seed list that comes from a provider resolved
 * by a service id. In one transaction, seed ids missing from the loaded indicators are created
 * with translated names and descriptions, loaded indicators that are not active are switched back
 * on, and active indicators that are absent from the seed list are switched off. The cultures used
 * for translations come from a provider resolved by application system at construction time, and
 * the system language comes from the common configuration. Any exception is logged and rethrown
 * after a rollback. Otherwise the transaction commits, including when no seed provider is
 * registered for the id.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using System.Globalization;
using ISeedDataService = QuareVel.ApplicationManagement.Contracts.Services.ISeedDataService;

namespace QuareVel.RiskIndicatorManagement.Services.Seeds;

internal class SeedRiskIndicatorService : ISeedDataService
{
    /// <summary>
    /// Created under Constants.LoggerName. Failures to save a single indicator are logged here but
    /// do not stop the run.
    /// </summary>
    private readonly ILogger _logger;

    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;

    /// <summary>
    /// Resolved once in the constructor, so the supported cultures follow the application system
    /// that was reported at construction time.
    /// </summary>
    private readonly IProvideApplicationCultureInformationService _applicationCultureInformationProviderService;

    private readonly ILoadRiskIndicatorListService _loadRiskIndicatorsService;
    private readonly ISaveRiskIndicatorService _saveRiskIndicatorService;
    private readonly ISaveDtoRiskIndicatorTranslationsService _saveDtoRiskIndicatorService;

    public SeedRiskIndicatorService(ILogFactoryService logFactoryService,
                                    ITypeResolverService typeResolverService,
                                    IProvideDataStoreFactoryService dataStoreFactoryService,
                                    ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
                                    ILoadRiskIndicatorListService loadRiskIndicatorsService,
                                    ISaveRiskIndicatorService saveRiskIndicatorService,
                                    ISaveDtoRiskIndicatorTranslationsService saveDtoRiskIndicatorService,
                                    IApplicationSystemInformationService applicationSystemInformationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));

        _loadRiskIndicatorsService = loadRiskIndicatorsService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorsService));
        _saveRiskIndicatorService = saveRiskIndicatorService ?? throw new ArgumentNullException(nameof(saveRiskIndicatorService));
        _saveDtoRiskIndicatorService = saveDtoRiskIndicatorService ?? throw new ArgumentNullException(nameof(saveDtoRiskIndicatorService));

        _logger = logFactoryService.Create(Constants.LoggerName);
        // The ApplicationSystem value chooses which culture-information implementation the type
        // resolver returns.
        _applicationCultureInformationProviderService = typeResolverService.Resolve<IProvideApplicationCultureInformationService>(applicationSystemInformationService.Get().ApplicationSystem);
    }

    /// <summary>
    /// The whole run shares one transaction. It commits in the finally block unless an
    /// exception was caught; it is logged and rethrown after rollback.
    /// </summary>
    public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
    {
        // Uses the same data store key as the other services, and the loads and saves below are
        // expected to share this transaction.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var isSeedingSuccessfully = true; // Initially, it's assumed everything will run smoothly.

        try
        {
            databaseStoreService.StartTransaction();

            // The seed provider is looked up by the given id, and an id with no registration ends
            // the run early.
            var isResolvable = _typeResolverService.IsResolvable<IProvideRiskIndicatorSeedsService>(seedProviderServiceId);

            if (!isResolvable)
            {
                // The flag is still true here, so the finally block commits the empty transaction
                // and no data changes.
                return;
            }

            var riskIndicatorProviderService = _typeResolverService.Resolve<IProvideRiskIndicatorSeedsService>(seedProviderServiceId);

            // The classification loop fills these two lists, which then drive the reactivation and
            // add passes below.
            var riskIndicatorsToReactivate = new List<Guid>();
            var riskIndicatorsToAdd = new List<Guid>();

            // Retrieve the current risk indicators
            var currentRiskIndicators = (await _loadRiskIndicatorsService
                                                                   .LoadAsync(loadActiveRisksOnly: true, cancellationToken))
                                                                   .ToList();

            // Materialised once because the seed ids are read both by the classification loop and
            // by the deactivation filter.
            var riskIndicatorSeedIds = riskIndicatorProviderService.Get().ToList();
            
            // Check for inactive risk indicators that need reactivation and mark them
            foreach (var requiredRiskIndicatorId in riskIndicatorSeedIds)
            {
                // Matches by Id. Null entries and entries without a RiskIndicator never match, so
                // a seed id with only such entries counts as missing.
                var existingRiskIndicator = currentRiskIndicators.FirstOrDefault(x => x?.RiskIndicator?.Id == requiredRiskIndicatorId);

                // Example: for seeds {A, B, C}, with A loaded as active and B loaded with IsActive
                // null or false, C is added to the add list, B to the reactivate list, and A is
                // left unchanged.
                if (existingRiskIndicator == null)
                {
                    // Risk indicator is missing and needs to be added
                    riskIndicatorsToAdd.Add(requiredRiskIndicatorId);
                }
                else if (existingRiskIndicator.RiskIndicator is null || existingRiskIndicator.RiskIndicator.IsActive != true)
                {
                    // Risk indicator exists but is inactive, mark it for reactivation
                    riskIndicatorsToReactivate.Add(requiredRiskIndicatorId);
                }
            }

            // Reactivate risk indicators that are inactive but needed
            if (currentRiskIndicators.Any() && riskIndicatorsToReactivate.Any())
            {
                // Uses the loaded objects themselves. Once they are set active they are in the
                // seed list, so the deactivation filter later skips them.
                var riskIndicatorsToReactive = currentRiskIndicators.Where(r => r?.RiskIndicator != null && riskIndicatorsToReactivate.Contains(r.RiskIndicator.Id)).Select(r => r.RiskIndicator).ToList();
                
                if (riskIndicatorsToReactive.Any())
                {
                    foreach(var riskToReactive in riskIndicatorsToReactive)
                    {
                        if (riskToReactive is not null)
                        {
                            // The flag is set before the update so that the saved record carries
                            // the active state.
                            riskToReactive.IsActive = true;

                            var updateRiskTuple = await _saveRiskIndicatorService.UpdateRiskIndicatorAsync(riskToReactive, cancellationToken);
                            // A failed update is only logged. The loop goes on and the run can
                            // still commit.
                            if (!updateRiskTuple.Item1)
                            {
                                _logger.Error($"Seeding can't reactivate risk indicator with ID {riskToReactive.Id}");
                            }
                        }
                    }
                }
            }

            // Add missing risk indicators
            if (riskIndicatorsToAdd.Any())
            {
                // English is always stored first for each added indicator, and the ordinal
                // comparisons below match this exact string.
                const string fallBackLanguage = "en";
                var defaultSystemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;
                var supportedApplicationCultures = _applicationCultureInformationProviderService.Get().ToList();

                var fallBackCultureInfo = new CultureInfo(fallBackLanguage);
                // The configured language string is turned into a culture here, so a name that
                // .NET does not recognise throws CultureNotFoundException and the whole run rolls
                // back.
                var defaultCultureInfo = new CultureInfo(defaultSystemLanguage);

                foreach (var riskIndicatorToAdd in riskIndicatorsToAdd)
                {
                    var nameTranslations = new Dictionary<string, string>();
                    var descriptionTranslations = new Dictionary<string, string>();

                    var fallBackCultureName = riskIndicatorProviderService.GetNameTranslation(riskIndicatorToAdd, fallBackCultureInfo);
                    var fallBackCultureDescription = riskIndicatorProviderService.GetDescriptionTranslation(riskIndicatorToAdd, fallBackCultureInfo);
                    // Of the seed lookups, only the code is fetched without a culture.
                    var fallBackCultureCode = riskIndicatorProviderService.GetCode(riskIndicatorToAdd);
                    
                    // An indicator whose English name is blank is skipped entirely, with no log
                    // entry.
                    if (!string.IsNullOrWhiteSpace(fallBackCultureName))
                    {
                        // First ensure fallback language is added since it is needed by the system
                        nameTranslations.Add(fallBackLanguage, fallBackCultureName);
                        // The description is stored even when it is blank, because only the name
                        // is checked.
                        descriptionTranslations.Add(fallBackLanguage, fallBackCultureDescription);

                        // The comparison is ordinal. A system language of "de" adds a second
                        // entry, "en" adds nothing, and "en-US" differs from "en" and is added
                        // under its own key.
                        if (string.CompareOrdinal(fallBackLanguage, defaultSystemLanguage) != 0)
                        {
                            // Ensure default language is added to the collection since it is needed by the UI
                            var defaultCultureName = riskIndicatorProviderService.GetNameTranslation(riskIndicatorToAdd, defaultCultureInfo);
                            var defaultCultureDescription = riskIndicatorProviderService.GetDescriptionTranslation(riskIndicatorToAdd, defaultCultureInfo);
                            // The system-language entries are added even when the provider returns
                            // a blank name for that culture.
                            nameTranslations.Add(defaultSystemLanguage, defaultCultureName);
                            descriptionTranslations.Add(defaultSystemLanguage, defaultCultureDescription);
                        }

                        // Example: with supported cultures en, de and fr and system language de,
                        // en and de are already present, so only fr is looked up, and it is added
                        // only if its name is not blank.
                        foreach (var cultureInfo in supportedApplicationCultures)
                        {
                            // Skipping the two languages already added keeps Dictionary.Add from
                            // throwing on a duplicate key.
                            if (cultureInfo != null && (string.CompareOrdinal(cultureInfo.Name, fallBackLanguage) != 0) && (string.CompareOrdinal(cultureInfo.Name, defaultSystemLanguage) != 0))
                            {
                                var untranslatedCultureName = riskIndicatorProviderService.GetNameTranslation(riskIndicatorToAdd, cultureInfo);
                                var untranslatedCultureDescription = riskIndicatorProviderService.GetDescriptionTranslation(riskIndicatorToAdd, cultureInfo);

                                if (!string.IsNullOrWhiteSpace(untranslatedCultureName))
                                {
                                    nameTranslations.Add(cultureInfo.Name, untranslatedCultureName);
                                    descriptionTranslations.Add(cultureInfo.Name, untranslatedCultureDescription);
                                }
                            }
                        }

                        // Create and add the DTO for the new risk indicator
                        var dtoRiskIndicator = new DtoRiskIndicatorTranslations
                        {
                            RiskIndicator = new RiskIndicator
                            {
                                Id = riskIndicatorToAdd,
                                NameLanguageId = $"{Guid.NewGuid()}",
                                DescriptionLanguageId = $"{Guid.NewGuid()}",
                                IsActive = true,
                                Code = fallBackCultureCode
                            },
                            NameTranslations = nameTranslations,
                            DescriptionTranslations = descriptionTranslations
                        };

                        // The new indicator gets fresh Guid strings as its name and description
                        // language ids, is marked active and carries the culture-independent code.
                        // A false first item in the result is logged and the loop continues.
                        var tupleResult = await _saveDtoRiskIndicatorService.AddRiskIndicatorAsync(dtoRiskIndicator, cancellationToken);
                        if (tupleResult is { Item1: false })
                        {
                            _logger.Error($"Unable to seed risk {dtoRiskIndicator.RiskIndicator?.Id}");
                        }
                    }
                }
            }

            // Mark any additional risk indicators (e.g., custom or undesired) as inactive
            var riskIndicatorsToInActivate = currentRiskIndicators.Where(r =>
            {
                // Filters the list loaded before any adds, so newly created indicators are never
                // checked here. A null IsActive counts as inactive and is left as it is.
                if (r?.RiskIndicator != null)
                {
                    var isActive = r.RiskIndicator.IsActive ?? false;
                    return isActive && !riskIndicatorSeedIds.Contains(r.RiskIndicator.Id);
                }
                return false;
            }).ToList();

            if (riskIndicatorsToInActivate.Any())
            {
                foreach (var dto in riskIndicatorsToInActivate)
                {
                    if (dto?.RiskIndicator != null)
                    {
                        // Set on the loaded instance and then saved. The result of the update is
                        // not checked.
                        dto.RiskIndicator.IsActive = false;
                        await _saveRiskIndicatorService.UpdateRiskIndicatorAsync(dto.RiskIndicator, cancellationToken);
                    }
                }
            }
        }
        catch (DataStoreException e)
        {
            // Both catch blocks log, clear the flag and rethrow. They differ only in the log text.
            _logger.Error(e, "Data store failure while seeding risk indicator.");
            isSeedingSuccessfully = false;

            throw;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while seeding risk indicators");
            isSeedingSuccessfully = false;

            throw;
        }
        finally
        {
            // The flag is false only after a caught exception. A normal finish and the early
            // return both lead to Commit.
            if (!isSeedingSuccessfully)
            {
                databaseStoreService.Rollback();
            }
            else
            {
                databaseStoreService.Commit();
            }
        }
    }
}
