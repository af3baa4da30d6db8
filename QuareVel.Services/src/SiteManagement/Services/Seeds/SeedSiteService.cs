/*
 * Adds seed sites to the configurations data store when it holds none, taking them from a provider
 * resolved by the id the caller passes. The check and the inserts run in one transaction. A flag
 * cleared only in the catch blocks decides in the finally block whether to commit or roll back.
 * Each seed needs a non-empty id and a non-blank name before AddSiteAsync is called for it.
 */
namespace QuareVel.SiteManagement.Services.Seeds
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using SiteManagement.Contracts.Services;
    using DataStore.Contracts.Model;
    using DataStore.Contracts.Services;
    using IoC.Contracts.Services;
    using Logger.Contracts.Services;
    using Model;
    using ApplicationManagement.Contracts.Services;

    internal class SeedSiteService : ISeedDataService
    {
        private readonly ILogger _logger;

        private readonly ITypeResolverService _typeResolverService;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        private readonly ILoadSiteListService _loadSitesService;

        private readonly ISaveSiteService _saveSiteService;

        public SeedSiteService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadSiteListService loadSitesService, ISaveSiteService saveSiteService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadSitesService = loadSitesService ?? throw new ArgumentNullException(nameof(loadSitesService));
            _saveSiteService = saveSiteService ?? throw new ArgumentNullException(nameof(saveSiteService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Seeds the sites when none are stored yet.
        /// </summary>
        /// <param name="seedProviderServiceId">The seed provider service identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
        {
            // The store is obtained outside the try, so a failure here propagates with no commit
            // or rollback.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            var isSeedingSuccessfully = true;

            try
            {
                databaseStoreService.StartTransaction(null);

                // The list is materialised once, so the emptiness test and the later lookups use
                // the same snapshot.
                var currentSites = (await _loadSitesService.LoadAsync(false, cancellationToken)).ToList();
                // Any stored site ends seeding, and the finally block still commits the
                // transaction opened above.
                if (currentSites.Any()) return;

                var sitesSeedsServiceResolvable = _typeResolverService.IsResolvable<IProvideSiteSeedsService>(seedProviderServiceId);
                // A missing provider for this id is not an error: the method returns and the empty
                // transaction is committed.
                if (!sitesSeedsServiceResolvable) return;

                var sitesSeedsService = _typeResolverService.Resolve<IProvideSiteSeedsService>(seedProviderServiceId);
                var seedIds = new List<Guid>();
                // The seed list is materialised so the lookup by id below does not call Get again.
                var seeding = sitesSeedsService.Get().ToList();
                foreach (var seed in seeding)
                    if (seed != null && currentSites.FirstOrDefault(s => s?.Id == seed.Id) == null)
                        seedIds.Add(seed.Id);
                if (seedIds.Any())
                {
                    foreach (var siteId in seedIds)
                    {
                        var newSite = seeding.FirstOrDefault(x => x?.Id == siteId);
                        // Example: seeds named "Main" and "  " both enter seedIds, but only "Main"
                        // is saved. A seed whose id is Guid.Empty is skipped the same way.
                        if (newSite != null && newSite.Id != Guid.Empty && !string.IsNullOrWhiteSpace(newSite.Name))
                            if (currentSites.FirstOrDefault(s => string.CompareOrdinal(s?.Code, newSite.Code) == 0) == null)
                                await _saveSiteService.AddSiteAsync(newSite, cancellationToken);
                    }
                    return;
                }
            }
            catch (DataStoreException dataStoreException)
            {
                _logger.Error(dataStoreException, "Data store failure while seeding sites.");
                // Clearing the flag makes the finally block roll back instead of commit; the
                // exception is then rethrown unchanged.
                isSeedingSuccessfully = false;
                throw;
            }
            catch (Exception systemEx)
            {
                // This catches everything else, including OperationCanceledException from the
                // async calls, with the same rollback and rethrow.
                _logger.Error(systemEx, "Failure while seeding sites");
                isSeedingSuccessfully = false;
                throw;
            }
            finally
            {
                // This runs on every exit from the try, including the early returns, so each path
                // through it ends in either Commit or Rollback.
                if (isSeedingSuccessfully)
                    databaseStoreService.Commit();
                else
                    databaseStoreService.Rollback();
            }
        }
    }
}
