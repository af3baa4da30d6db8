using QuareVel.SiteManagement.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;

namespace PATH.DataExchange.PRISARIA.England.Services.Database
{
    /// <summary>
    /// Represents the service used to load and save sites in the local data base.
    /// </summary>
    internal class LocalS4HSitesLoadingService : IProvideSiteManagementService
    {
        #region Fields

        // services
        private readonly ILoadSiteListService _loadSiteListService;
        /// <summary>
        /// The save service handles both adding new sites and updating existing ones.
        /// </summary>
        private readonly ISaveSiteService _saveSiteService;

        #endregion

        #region  Constructors and Destructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalS4HSitesLoadingService" /> class.
        /// </summary>
        /// <param name="loadSiteListService">The service providing sites loading.</param>
        /// <param name="saveSiteService">The service providing save changes on sites loading.</param>
        /// <exception cref="ArgumentNullException">
        /// When the parameter loadSiteListService is null.
        /// or
        /// When the parameter saveSiteService is null.
        /// </exception>
        public LocalS4HSitesLoadingService(ILoadSiteListService loadSiteListService, ISaveSiteService saveSiteService)
        {
            _loadSiteListService = loadSiteListService ?? throw new ArgumentNullException(nameof(loadSiteListService));
            _saveSiteService = saveSiteService ?? throw new ArgumentNullException(nameof(saveSiteService));
        }

        #endregion

        #region Implementation of IProvideSiteManagementService

        /// <summary>
        /// Load list of sites.
        /// </summary>
        /// <returns>
        /// List of loaded sites.
        /// </returns>
        public List<QuareVel.SiteManagement.Model.Site> LoadSites()
        {
            // false means inactive sites are included.
            var loadedSites = _loadSiteListService.Load(false);
            return loadedSites.ToList();
        }

        /// <summary>
        /// Gets list of site identifiers and codes.
        /// </summary>
        /// <returns>
        /// An  <see cref="IEnumerable{T1}" /> of <see cref="ValueTuple{T1,T2}" /> object.
        /// </returns>
        public IEnumerable<(Guid, string)> GetCodesFromActiveSites()
        {
            // The load passes withActiveOnly false, so inactive sites are yielded as well. Because
            // this is an iterator, the load runs on each enumeration.
            var loadedSites = _loadSiteListService.Load(false);
            foreach (var site in loadedSites.ToList())
            {
                // Null entries are skipped. Every other site is yielded as its id and code.
                if (site != null)
                {
                    yield return (site.Id, site.Code);
                }
            }
        }
        
        /// <summary>
        /// Start to save new site.
        /// </summary>
        /// <param name="site">New site.</param>
        /// <returns>
        /// A  <see cref="ValueTuple{T1,T2}" /> object.
        /// </returns>
        public (bool, Guid?) SaveNew(QuareVel.SiteManagement.Model.Site site)
        {
            // The result is passed through unchanged from AddSite: a success flag and a nullable
            // id.
            return _saveSiteService.AddSite(site);
        }

        /// <summary>
        /// Start to save changed site.
        /// </summary>
        /// <param name="site">Changed site.</param>
        /// <returns>
        /// A  <see cref="ValueTuple{T1,T2}" /> object.
        /// </returns>
        public (bool, Guid?) SaveChanged(QuareVel.SiteManagement.Model.Site site)
        {
            // The result is passed through unchanged from UpdateSite, in the same shape as
            // SaveNew.
            return _saveSiteService.UpdateSite(site);
        }
        #endregion
    }
}
