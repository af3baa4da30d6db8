/*
 * Brings the stored race types in line with a seed list chosen by provider ID and built for the
 * configured system language, inside a transaction started on the configuration data store.
 * SeedAsync resolves the seed provider and loads every current race type. It splits the IDs into
 * ones to add, ones to keep or reactivate, and ones to retire, then handles them in the order
 * retire, reactivate, add. Writes go through the race type save service; any exception clears a
 * flag so the finally block rolls back instead of committing, and the exception is logged and
 * rethrown.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.PatientManagement.Services.RaceType;

internal class SeedRaceTypesService : ISeedDataService
{
    #region Private Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadRaceTypeListService _loadRaceTypesService;
    private readonly ISaveRaceTypeService _saveRaceTypeService;

    #endregion

    #region Constructor

    public SeedRaceTypesService(
        QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadRaceTypeListService loadRaceTypesService,
        ISaveRaceTypeService saveRaceTypeService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadRaceTypesService = loadRaceTypesService ?? throw new ArgumentNullException(nameof(loadRaceTypesService));
        _saveRaceTypeService = saveRaceTypeService ?? throw new ArgumentNullException(nameof(saveRaceTypeService));

        _logger = logFactoryService.Create(QuareVel.Constants.LoggerName);
    }

    #endregion

    #region ISeedDataService Members

    public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStoreConfigurations);
        var isOperationSuccessfully = true;

        try
        {
            // An unknown provider ID ends the seed without writing any race types.
            if (!_typeResolverService.IsResolvable<IProvideRaceTypeSeedService>(seedProviderServiceId))
            {
                return;
            }

            databaseStoreService.StartTransaction();

            var seedServiceProvider = _typeResolverService.Resolve<IProvideRaceTypeSeedService>(seedProviderServiceId);
            var systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;
            // The system language must be a culture name that CultureInfo accepts; otherwise it
            // throws and the seed rolls back.
            var cultureInfo = new System.Globalization.CultureInfo(systemLanguage);

            // ToDictionary throws if the provider returns the same Id twice, which also rolls back
            // the whole seed.
            var raceTypeDictionary = seedServiceProvider.Get(cultureInfo).ToDictionary(x => x.Id, x => x.Name);

            var currentRaceTypes = (await _loadRaceTypesService.LoadAsync(isActive: null, cancellationToken)).ToList();
            var existingRaceTypeIds = currentRaceTypes.Where(r => r is not null).Select(rt => rt.Id).ToArray();

            // Example: seed IDs {A, B} and stored IDs {B, C} give new [A], reactivate [B] and
            // remove [C].
            var newRaceTypeIds = raceTypeDictionary.Keys.Except(existingRaceTypeIds).ToList();
            var reactivateRaceTypeIds = raceTypeDictionary.Keys.Intersect(existingRaceTypeIds).ToList();
            var removeRaceTypeIds = existingRaceTypeIds.Except(raceTypeDictionary.Keys).Except(reactivateRaceTypeIds).ToList();

            if (removeRaceTypeIds.Any())
            {
                foreach (var raceTypeId in removeRaceTypeIds)
                {
                    var raceType = currentRaceTypes.FirstOrDefault(rt => rt is not null && rt.Id == raceTypeId);
                    if (raceType is not null)
                    {
                        // Retired entries are kept with IsActive set to null rather than deleted.
                        raceType.IsActive = null;

                        // The tuple returned by the save service is not checked, so a failed
                        // result does not stop the loop or the commit; only exceptions do.
                        await _saveRaceTypeService.UpdateRaceTypeAsync(raceType, cancellationToken);
                    }
                }
            }

            if (reactivateRaceTypeIds.Any())
            {
                foreach (var raceTypeId in reactivateRaceTypeIds)
                {
                    var raceType = currentRaceTypes.FirstOrDefault(rt => rt is not null && rt.Id == raceTypeId);
                    if (raceType is not null)
                    {
                        // The indexer cannot miss because these IDs come from the dictionary's own
                        // keys.
                        var newRaceTypeName = raceTypeDictionary[raceTypeId];
                        var needsUpdate = false;

                        // IsActive of null or false both count as inactive and trigger an update.
                        if (raceType.IsActive != true)
                        {
                            raceType.IsActive = true;
                            needsUpdate = true;
                        }

                        // Ordinal comparison is case-sensitive, so a stored name "other" and a
                        // seed name "Other" differ and the name is overwritten.
                        if (string.CompareOrdinal(raceType.Name, newRaceTypeName) != 0)
                        {
                            raceType.Name = newRaceTypeName;
                            needsUpdate = true;
                        }

                        // An entry whose state and name already match the seed is not written at
                        // all.
                        if (needsUpdate)
                        {
                            await _saveRaceTypeService.UpdateRaceTypeAsync(raceType, cancellationToken);
                        }
                    }
                }
            }

            if (newRaceTypeIds.Any())
            {
                foreach (var raceTypeId in newRaceTypeIds)
                {
                    var newRaceTypeName = raceTypeDictionary[raceTypeId];

                    // New entries take the seed's Id as their key and start active.
                    var raceType = new QuareVel.PatientManagement.Model.RaceType
                    {
                        Id = raceTypeId,
                        IsActive = true,
                        Name = newRaceTypeName
                    };

                    await _saveRaceTypeService.AddRaceTypeAsync(raceType, cancellationToken);
                }
            }
        }
        catch (Exception ex)
        {
            isOperationSuccessfully = false;
            _logger.Error(ex, $"Failure while loading complete race type list async.");
            throw;
        }
        finally
        {
            // Commit or rollback depends only on the flag, which only the catch block clears.
            if (!isOperationSuccessfully)
            {
                databaseStoreService.Rollback();
            }
            else
            {
                databaseStoreService.Commit();
            }
        }
    }

    #endregion
}
