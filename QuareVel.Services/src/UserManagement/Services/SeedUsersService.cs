using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Implements a seeding service for users.
    /// </summary>
    internal class SeedUsersService : ISeedDataService
    {
        #region Private Fields

        /// <summary>
        /// The reference to the logger service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The type resolver service.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// The data store factory service used for accessing the database.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Reference to the service providing access to the common system configuration.
        /// </summary>
        private readonly ILoadConfigurationService<CommonSystemConfiguration> _commonSystemConfigurationLoadingService;

        /// <summary>
        /// Reference to the user load service.
        /// </summary>
        private readonly ILoadUserListService _loadUserService;

        /// <summary>
        /// Reference to the user save service.
        /// </summary>
        private readonly ISaveUserService _saveUserService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeedUsersService"/> class.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="logFactoryService" /> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="typeResolverService" /> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="dataStoreFactoryService" /> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="commonSystemConfigurationLoadingService" /> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="loadUserService" /> is null.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="saveUserService" /> is null.</exception>
        public SeedUsersService(ILogFactoryService logFactoryService,
                                ITypeResolverService typeResolverService,
                                IProvideDataStoreFactoryService dataStoreFactoryService,
                                ILoadConfigurationService<CommonSystemConfiguration> commonSystemConfigurationLoadingService,
                                ILoadUserListService loadUserService,
                                ISaveUserService saveUserService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _commonSystemConfigurationLoadingService = commonSystemConfigurationLoadingService ??
                                                       throw new ArgumentNullException(nameof(commonSystemConfigurationLoadingService));

            _loadUserService = loadUserService ?? throw new ArgumentNullException(nameof(loadUserService));

            _saveUserService = saveUserService ?? throw new ArgumentNullException(nameof(saveUserService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region ISeedDataService Members

        /// <summary>
        /// Seeds the user instances provided by the user seed provider service resolvable using the specified seed provider service identifier if required.
        /// </summary>
        /// <param name="seedProviderServiceId">The seed provider service identifier.</param>
        /// <param name="cancellationToken">The cancellationToken that may be used for handling the cancellation.</param>
        public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
        {
            // Stays true unless a catch block clears it, so the finally block commits on every
            // normal exit, including the early returns when no provider is registered or the seed
            // list is empty.
            var isSeedingSuccessfully = true;

            // Access the database store service
            var databaseStoreService = _dataStoreFactoryService
                .Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // The transaction is opened before the provider checks, so even an early return
                // ends in a commit of an empty transaction rather than leaving it open.
                databaseStoreService.StartTransaction();

                // Get seed instances from user seed provider instance
                if (!_typeResolverService.IsResolvable<IProvideUserSeedService>(seedProviderServiceId))
                {
                    // Nothing to do if no seed provider service is registered
                    return;
                }

                var userSeedProvider = _typeResolverService.Resolve<IProvideUserSeedService>(seedProviderServiceId);

                // The seed language comes from the common system configuration; an unknown or
                // malformed language name makes the CultureInfo constructor throw, which rolls
                // back and rethrows.
                var systemLanguage = _commonSystemConfigurationLoadingService.Load().SystemLanguage;
                var culture = new CultureInfo(systemLanguage);

                // Materialized once, because the list is enumerated again for every id selected
                // below; a lazy provider would otherwise build new user instances each time.
                var seeding = userSeedProvider.Get(culture).ToList();
                if (!seeding.Any())
                {
                    // Nothing to seed
                    return;
                }

                var userIdsToAdd = new System.Collections.Generic.List<Guid>();

                // The false argument is passed through as it stands to the load service.
                var loadedUserDtos = (await _loadUserService
                        .LoadAsync(false, cancellationToken))
                        .ToList();

                foreach (var userSeed in seeding)
                {
                    // Null entries in the seed list are skipped rather than treated as errors.
                    if (userSeed == null)
                    {
                        continue;
                    }

                    // A seed is added only when no loaded user has the same Id, so running the
                    // seeding again never duplicates users and never overwrites existing ones,
                    // even when their data differs from the seed.
                    var isToSeed = !loadedUserDtos.Any(up => up != null && up.Id == userSeed.Id);

                    if (isToSeed)
                    {
                        userIdsToAdd.Add(userSeed.Id);
                    }
                }

                if (userIdsToAdd.Any())
                {
                    foreach (var newUserid in userIdsToAdd)
                    {
                        // If the seed list holds two entries with the same Id, only the first one
                        // is saved.
                        var user = seeding.FirstOrDefault(u => u?.Id == newUserid);
                        if (user != null)
                        {
                            await _saveUserService.AddUserAsync(user, false, cancellationToken);
                        }
                    }
                }
            }
            catch (DataStoreException dse)
            {
                // Data store failures are logged separately from other failures; both mark the run
                // as failed, so the finally block rolls back before the exception propagates.
                _logger.Error(dse, "Data store failure while seeding users.");
                isSeedingSuccessfully = false;
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while seeding users.");
                isSeedingSuccessfully = false;
                throw;
            }
            finally
            {
                // Commit or rollback is decided in one place, so every exit path ends the
                // transaction exactly once.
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

        #endregion
    }
}
