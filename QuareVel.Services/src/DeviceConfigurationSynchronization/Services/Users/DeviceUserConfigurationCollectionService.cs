/*
 * Chooses which users are sent to a device and loads them, in a synchronous and an asynchronous
 * form that follow the same steps. Both return an empty list when the device accepts no users or
 * when user management or user transfer is switched off. Otherwise high-priority users are always
 * added, and they use up slots first. The remaining slots come from the first source that yields
 * any ids: the instrument's own user associations, then the instrument's users at its site, then
 * random users. The collected ids are then resolved to User entities in a single load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers;
using QuareVel.Dto;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.DeviceConfigurationSynchronization.Services.Users
{
    internal class DeviceUserConfigurationCollectionService : ICollectDeviceUserConfigurationService
    {
        private readonly ILoadHighPriorityUsersDataAccessService _loadHighPriorityUsersDataAccessService;
        /// <summary>
        /// Supplies the per-instrument user associations that are tried first for the remaining
        /// slots.
        /// </summary>
        private readonly ILoadInstrumentUserAssociationListDataAccessService _loadIndividualInstrumentUsersService;
        private readonly ILoadDeviceUsersByIdsDataAccessService _loadDeviceUsersByIdsDataAccessService;
        private readonly ILoadInstrumentSiteUsersDataAccessService _loadInstrumentSiteUsersDataAccessService;
        private readonly ILoadConfigurationService<SiteFacilityManagementConfiguration> _siteFacilityManagementConfigurationService;
        private readonly ILoadConfigurationService<UserManagementConfiguration> _userManagementConfigurationService;
        private readonly ILoadRandomUsersDataAccessService _loadRandomUsersDataAccessService;
        private readonly IEnumerableExtensionsService _enumerableService;

        /// <summary>
        /// All eight dependencies are required, and a null one throws ArgumentNullException naming
        /// that parameter.
        /// </summary>
        public DeviceUserConfigurationCollectionService(
            ILoadHighPriorityUsersDataAccessService loadHighPriorityUsersDataAccessService,
            ILoadInstrumentUserAssociationListDataAccessService loadIndividualInstrumentUsersService,
            ILoadInstrumentSiteUsersDataAccessService loadInstrumentSiteUsersDataAccessService,
            ILoadRandomUsersDataAccessService loadRandomUsersDataAccessService,
            ILoadDeviceUsersByIdsDataAccessService loadDeviceUsersByIdsDataAccessService,
            ILoadConfigurationService<SiteFacilityManagementConfiguration> siteFacilityManagementConfigurationService,
            ILoadConfigurationService<UserManagementConfiguration> userManagementConfigurationService,
            IEnumerableExtensionsService enumerableService)
        {
            _loadHighPriorityUsersDataAccessService = loadHighPriorityUsersDataAccessService 
                ?? throw new ArgumentNullException(nameof(loadHighPriorityUsersDataAccessService));
            _loadIndividualInstrumentUsersService = loadIndividualInstrumentUsersService 
                ?? throw new ArgumentNullException(nameof(loadIndividualInstrumentUsersService));
            _loadInstrumentSiteUsersDataAccessService = loadInstrumentSiteUsersDataAccessService 
                ?? throw new ArgumentNullException(nameof(loadInstrumentSiteUsersDataAccessService));
            _loadRandomUsersDataAccessService = loadRandomUsersDataAccessService 
                ?? throw new ArgumentNullException(nameof(loadRandomUsersDataAccessService));
            _loadDeviceUsersByIdsDataAccessService = loadDeviceUsersByIdsDataAccessService
                ?? throw new ArgumentNullException(nameof(loadDeviceUsersByIdsDataAccessService));
            _siteFacilityManagementConfigurationService = siteFacilityManagementConfigurationService
                 ?? throw new ArgumentNullException(nameof(siteFacilityManagementConfigurationService));
            _userManagementConfigurationService = userManagementConfigurationService
                ?? throw new ArgumentNullException(nameof(userManagementConfigurationService));
            _enumerableService = enumerableService
                ?? throw new ArgumentNullException(nameof(enumerableService));
        }

        #region ICollectDeviceUserConfigurationService Members

        /// <summary>
        /// A null instrumentId is allowed and skips both the association and site lookups, so only
        /// random and high-priority users are sent. A null site information or capabilities object
        /// throws.
        /// </summary>
        public DtoBusinessResultEntities<User> Get(Guid? instrumentId, IProvideSiteInformation deviceSiteInformation, IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities)
        {
            if (deviceSiteInformation == null) { throw new ArgumentNullException(nameof(deviceSiteInformation)); }
            if (deviceConfigurationCapabilities == null) { throw new ArgumentNullException(nameof(deviceConfigurationCapabilities)); }

            // Starts as an empty list so that every early return gives an empty, successful result
            // rather than null.
            IEnumerable<User> userList = new List<User>();

            // Returns before any configuration or data access when the device accepts zero or a
            // negative number of users.
            if (deviceConfigurationCapabilities.MaxUsers < 1) { return new DtoBusinessResultEntities<User>(true, userList); }

            var maxNumberOfUsersOnDevice = deviceConfigurationCapabilities.MaxUsers;
            UserManagementConfiguration userManagementConfiguration = _userManagementConfigurationService.Load();
            if (!userManagementConfiguration.IsUserManagementActive
                || !userManagementConfiguration.TransferUsersAndPermissionsToDevice)
            {
                return new DtoBusinessResultEntities<User>(true, userList);
            }

            // High-priority users are taken before any other source. For example, MaxUsers 10 with
            // 3 high-priority users leaves 7 slots for the rest. If there are 10 or more, the
            // remaining count drops to zero or below.
            List<Guid> highPriorityUserIds = _loadHighPriorityUsersDataAccessService.GetUserIds().ToList();
            if (highPriorityUserIds.Any()) { maxNumberOfUsersOnDevice -= highPriorityUserIds.Count; }

            var userIds = new HashSet<Guid>();
            // Skips the association lookup when there is no instrument or no slot is left.
            if (instrumentId.HasValue && maxNumberOfUsersOnDevice > 0)
            {
                // Associations without a UserId are dropped and duplicates are removed. The
                // resulting set is not cut down to the remaining slot count.
                userIds = _enumerableService.ToHashSet(_loadIndividualInstrumentUsersService.LoadInstrumentUserAssociationsByInstrumentIds(new List<Guid> { instrumentId.Value })
                    .Where(iua => iua.UserId.HasValue).Select(iua => iua.UserId.Value).Distinct());
            }

            // The fallbacks run only when the instrument associations yielded nothing.
            if (!userIds.Any())
            {
                if (instrumentId.HasValue)
                {
                    // The site facility configuration is loaded only on this path.
                    var siteFacilityManagment = _siteFacilityManagementConfigurationService.Load();
                    if (!userIds.Any())
                    {
                        if (deviceSiteInformation.SiteId.HasValue)
                        {
                            // The site lookup needs a non-empty site id, at least one free slot
                            // and active site facility management. Otherwise the method falls
                            // through to random users.
                            if (deviceSiteInformation.SiteId.Value != Guid.Empty 
                                && maxNumberOfUsersOnDevice > 0
                                && siteFacilityManagment.IsSiteFacilityManagementActive)
                            {
                                // The remaining slot count is passed as the limit for site users.
                                userIds = _loadInstrumentSiteUsersDataAccessService.LoadInstrumentUsersBySiteId(instrumentId.Value,
                                                                                                                deviceSiteInformation.SiteId.Value,
                                                                                                                maxNumberOfUsersOnDevice);
                            }
                        }
                    }
                }
                // Also reached when instrumentId is null. The count passed on is the reduced one
                // and may be zero or negative once high-priority users fill the device.
                if (!userIds.Any()) { userIds = _loadRandomUsersDataAccessService.Get(maxNumberOfUsersOnDevice); }
            }

            // Union removes overlap. For example, associations {A, B} plus high-priority {B, C, D}
            // give {A, B, C, D}, so the four users sent fit inside the 10 slots.
            userIds.UnionWith(highPriorityUserIds);

            // Skips the entity load when no id was collected, so the result stays the empty list.
            if (userIds.Any()) { userList = _loadDeviceUsersByIdsDataAccessService.Get(userIds); }

            return new DtoBusinessResultEntities<User>(true, userList);
        }

        /// <summary>
        /// Mirrors Get step for step and passes the token to every data-access call, but not to the
        /// two configuration loads. Unlike Get, it also skips association entries that are
        /// themselves null.
        /// </summary>
        public async Task<DtoBusinessResultEntities<User>> GetAsync(Guid? instrumentId, IProvideSiteInformation deviceSiteInformation, IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities, CancellationToken cancellationToken)
        {
            if (deviceSiteInformation == null) { throw new ArgumentNullException(nameof(deviceSiteInformation)); }
            if (deviceConfigurationCapabilities == null) { throw new ArgumentNullException(nameof(deviceConfigurationCapabilities)); }

            IEnumerable<User> userList = new List<User>();

            if (deviceConfigurationCapabilities.MaxUsers < 1) { return new DtoBusinessResultEntities<User>(true, userList); }

            var maxNumberOfUsersOnDevice = deviceConfigurationCapabilities.MaxUsers;
            UserManagementConfiguration userManagementConfiguration = _userManagementConfigurationService.Load();
            if (!userManagementConfiguration.IsUserManagementActive
                || !userManagementConfiguration.TransferUsersAndPermissionsToDevice)
            {
                return new DtoBusinessResultEntities<User>(true, userList);
            }

            // The high-priority ids are materialized once so that their count and the later union
            // use the same snapshot.
            List<Guid> highPriorityUserIds = (await _loadHighPriorityUsersDataAccessService.GetUserIdsAsync(cancellationToken)).ToList();
            if (highPriorityUserIds.Any()) { maxNumberOfUsersOnDevice -= highPriorityUserIds.Count; }

            var userIds = new HashSet<Guid>();
            if (instrumentId.HasValue && maxNumberOfUsersOnDevice > 0)
            {
                var individualInstrumentUsers = await _loadIndividualInstrumentUsersService.LoadInstrumentUserAssociationsByInstrumentIdsAsync(new List<Guid> { instrumentId.Value }, cancellationToken);
                userIds = _enumerableService.ToHashSet(individualInstrumentUsers.Where(iua => iua != null && iua.UserId.HasValue).Select(iua => iua.UserId.Value).Distinct());
            }

            // Combines Get's two outer checks into one. The random fallback below then applies
            // whether or not an instrument was given.
            if (!userIds.Any() && instrumentId.HasValue)
            {
                var siteFacilityManagment = _siteFacilityManagementConfigurationService.Load();
                if (!userIds.Any())
                {
                    if (deviceSiteInformation.SiteId.HasValue)
                    {
                        if (deviceSiteInformation.SiteId.Value != Guid.Empty
                            && maxNumberOfUsersOnDevice > 0
                            && siteFacilityManagment.IsSiteFacilityManagementActive)
                        {
                            // The awaited site lookup replaces the empty set with the site users,
                            // capped at the remaining slots.
                            userIds = await _loadInstrumentSiteUsersDataAccessService.LoadInstrumentUsersBySiteIdAsync(instrumentId.Value,
                                                                                                                       deviceSiteInformation.SiteId.Value,
                                                                                                                       maxNumberOfUsersOnDevice,
                                                                                                                       cancellationToken);
                        }
                    }
                }
            }
            // Random users are requested only when neither instrument source produced ids, using
            // the reduced slot count.
            if (!userIds.Any()) { userIds = await _loadRandomUsersDataAccessService.GetAsync(maxNumberOfUsersOnDevice, cancellationToken); }

            // High-priority ids are merged last so they are sent even when every other source
            // returned nothing.
            userIds.UnionWith(highPriorityUserIds);

            if (userIds.Any()) { userList = await _loadDeviceUsersByIdsDataAccessService.GetAsync(userIds, cancellationToken); }

            // The success flag is true on every path. Argument errors and data-access failures
            // surface only as exceptions.
            return new DtoBusinessResultEntities<User>(true, userList);
        }
        #endregion

    }
}
