/*
 * Adds and updates user profile hierarchy levels, each in its own data-store transaction. Every
 * public method rejects a null level, resolves the store service, starts a transaction and runs a
 * prerequisite check before writing through the add or change data-access service. The check lets
 * inactive levels through and, for active ones, asks the duplicate-verification service whether
 * the Level value is already taken, returning a duplicate-level error id if so. A failed check or
 * a data-store exception rolls back and returns false with a message id. The update methods also
 * map concurrency exceptions, and any other exception is rolled back, logged and rethrown.
 */
namespace QuareVel.ProfileManagement.Services
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using DataAccessLayer.Contracts.ProfileManagement.Services;
    using DataStore.Contracts.Model;
    using DataStore.Contracts.Services;
    using Logger.Contracts.Services;
    using Model;
    using Contracts.Services;
    using QuareVel.AuditTrail.Contracts.Model;

    /// <summary>
    /// Implements the user profile type hierarchy level service upon provided contracts responsible for adding and changing
    /// user profile hierarchy levels.
    /// </summary>
#pragma warning disable S2139

    internal class SaveUserProfileHierarchyLevelService : ISaveUserProfileHierarchyLevelService
#pragma warning restore S2139
    {
        /// <summary>
        /// Created in the constructor and written to only just before an unexpected exception is
        /// rethrown.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Asked at the start of each public method for the store service that owns that call's
        /// transaction.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Inserts a level; called by the two add methods only after the prerequisite check
        /// succeeds.
        /// </summary>
        private readonly IAddUserProfileHierarchyLevelDataAccessService _addUserProfileHierarchyLevelDataAccessService;

        /// <summary>
        /// Writes a changed level; called by the two update methods only after the prerequisite
        /// check succeeds.
        /// </summary>
        private readonly IChangeUserProfileHierarchyLevelDataAccessService _changeUserProfileHierarchyLevelDataAccessService;

        /// <summary>
        /// Consulted only for active levels, inside the open transaction and before any write.
        /// </summary>
        private readonly IVerifyDuplicateUserProfileHierarchyLevelDataAccessService _verifyDuplicateUserProfileHierarchyLevelDataAccessService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveUserProfileHierarchyLevelService"/> class.
        /// </summary>
        /// <param name="logFactoryService">Necessary for creating log instances.</param>
        /// <param name="dataStoreFactoryService">Provides access to the data store instance.</param>
        /// <param name="addUserProfileHierarchyLevelDataAccessService">The add hierarchy level data access service.</param>
        /// <param name="changeUserProfileHierarchyLevelDataAccessService">The change hierarchy level data access service.</param>
        /// <param name="verifyDuplicateUserProfileHierarchyLevelDataAccessService">The verify duplication hierarchy level data access service.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="logFactoryService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataStoreFactoryService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="addUserProfileHierarchyLevelDataAccessService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="changeUserProfileHierarchyLevelDataAccessService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="verifyDuplicateUserProfileHierarchyLevelDataAccessService" /> is <see langword="null" />.</para>
        /// </exception>
        public SaveUserProfileHierarchyLevelService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddUserProfileHierarchyLevelDataAccessService addUserProfileHierarchyLevelDataAccessService, IChangeUserProfileHierarchyLevelDataAccessService changeUserProfileHierarchyLevelDataAccessService, IVerifyDuplicateUserProfileHierarchyLevelDataAccessService verifyDuplicateUserProfileHierarchyLevelDataAccessService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addUserProfileHierarchyLevelDataAccessService = addUserProfileHierarchyLevelDataAccessService ?? throw new ArgumentNullException(nameof(addUserProfileHierarchyLevelDataAccessService));
            _changeUserProfileHierarchyLevelDataAccessService = changeUserProfileHierarchyLevelDataAccessService ?? throw new ArgumentNullException(nameof(changeUserProfileHierarchyLevelDataAccessService));
            _verifyDuplicateUserProfileHierarchyLevelDataAccessService = verifyDuplicateUserProfileHierarchyLevelDataAccessService ?? throw new ArgumentNullException(nameof(verifyDuplicateUserProfileHierarchyLevelDataAccessService));

            // The logger is created only after all five dependency checks have passed; the factory
            // itself is not kept.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public (bool Success, Guid? ErrorId) AddProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel)
        {
            // Null is rejected before a transaction is opened, so no rollback is needed.
            if (userProfileHierarchyLevel is null)
            {
                throw new ArgumentNullException(nameof(userProfileHierarchyLevel));
            }

            var provideDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Casting null to AuditTrailSession picks that StartTransaction overload, so the
                // transaction starts without an audit-trail session.
                provideDataStoreService.StartTransaction((AuditTrailSession)null);

                // The check runs inside the transaction and before the insert, so its read and the
                // write share one transaction.
                var (success, errorId) = VerifyStoreUserProfileHierarchyLevelPrerequisitesInDataStore(userProfileHierarchyLevel);
                if (!success)
                {
                    // Nothing has been written yet; the rollback only closes the transaction
                    // before the check's error id is returned.
                    provideDataStoreService.Rollback();

                    return (success, errorId);
                }

                // Reached only when the level is inactive or its Level value was not reported as a
                // duplicate.
                _addUserProfileHierarchyLevelDataAccessService.AddUserProfileHierarchyLevel(userProfileHierarchyLevel);

                provideDataStoreService.Commit();

                // default here is a null Guid?, meaning no error id.
                return (true, default);
            }
            catch (DataStoreException)
            {
                // Store failures are rolled back and returned as the general database failure id
                // without logging.
                provideDataStoreService.Rollback();

                return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // The add methods have no concurrency mapping, unlike the update methods;
                // exceptions other than DataStoreException are rolled back, logged and rethrown
                // with their stack trace.
                provideDataStoreService.Rollback();

                _logger.Error(exception, "Failure while adding user profile hierarchy level.");

                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool Success, Guid? ErrorId)> AddProfileHierarchyLevelAsync(UserProfileHierarchyLevel userProfileHierarchyLevel, CancellationToken cancellationToken)
        {
            // Same flow as AddProfileHierarchyLevel, awaiting the check and the insert with the
            // cancellation token while transaction control stays synchronous.
            if (userProfileHierarchyLevel is null)
            {
                throw new ArgumentNullException(nameof(userProfileHierarchyLevel));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction((AuditTrailSession)null);

                var (success, errorId) = await VerifyStoreUserProfileHierarchyLevelPrerequisitesInDataStoreAsync(userProfileHierarchyLevel, cancellationToken);
                if (!success)
                {
                    databaseStoreService.Rollback();

                    return (success, errorId);
                }

                await _addUserProfileHierarchyLevelDataAccessService.AddUserProfileHierarchyLevelAsync(userProfileHierarchyLevel, cancellationToken);

                databaseStoreService.Commit();

                return (true, default(Guid?));
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // A cancellation exception from an awaited call is not a DataStoreException, so it
                // also ends here: rolled back, logged and rethrown.
                databaseStoreService.Rollback();

                _logger.Error(exception, "Failure while adding user profile hierarchy level.");

                throw;
            }
        }

        /// <inheritdoc />
        public (bool Success, Guid? ErrorId) UpdateProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel)
        {
            if (userProfileHierarchyLevel is null)
            {
                throw new ArgumentNullException(nameof(userProfileHierarchyLevel));
            }

            var provideDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                provideDataStoreService.StartTransaction((AuditTrailSession)null);

                // Updates run the same check as adds, so an active level is refused whenever the
                // duplicate service reports its Level value as taken.
                var (success, errorId) = VerifyStoreUserProfileHierarchyLevelPrerequisitesInDataStore(userProfileHierarchyLevel);
                if (!success)
                {
                    provideDataStoreService.Rollback();

                    return (success, errorId);
                }

                // The change is written only after the check passes, inside the same transaction.
                _changeUserProfileHierarchyLevelDataAccessService.ChangeUserProfileHierarchyLevel(userProfileHierarchyLevel);

                provideDataStoreService.Commit();

                return (true, default);
            }
            catch (DataStoreException)
            {
                provideDataStoreService.Rollback();

                return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // Only the update methods turn a concurrency exception into the concurrency
                // failure id after rolling back.
                provideDataStoreService.Rollback();

                return (false, ProfileManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                provideDataStoreService.Rollback();

                _logger.Error(exception, "Failure while updating user profile hierarchy level.");

                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool Success, Guid? ErrorId)> UpdateProfileHierarchyLevelAsync(UserProfileHierarchyLevel userProfileHierarchyLevel, CancellationToken cancellationToken)
        {
            // Async twin of UpdateProfileHierarchyLevel: the check and the change are awaited with
            // the cancellation token, and the same three handlers map store, concurrency and other
            // failures.
            if (userProfileHierarchyLevel is null)
            {
                throw new ArgumentNullException(nameof(userProfileHierarchyLevel));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction((AuditTrailSession)null);

                var (success, errorId) = await VerifyStoreUserProfileHierarchyLevelPrerequisitesInDataStoreAsync(userProfileHierarchyLevel, cancellationToken);
                if (!success)
                {
                    databaseStoreService.Rollback();

                    return (success, errorId);
                }

                await _changeUserProfileHierarchyLevelDataAccessService.ChangeUserProfileHierarchyLevelAsync(userProfileHierarchyLevel, cancellationToken);

                databaseStoreService.Commit();

                return (true, default(Guid?));
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                databaseStoreService.Rollback();

                return (false, ProfileManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, "Failure while updating user profile hierarchy level.");

                throw;
            }
        }

        /// <summary>
        /// Decides whether a level may be written. Inactive levels pass without a query; for an
        /// active level the duplicate service decides from its Level value. Example: an inactive
        /// level with Level 3 passes even if 3 is taken, while an active one with Level 3 that the
        /// service reports as duplicate gets the duplicate-level error id.
        /// </summary>
        private (bool Success, Guid? ErrorId) VerifyStoreUserProfileHierarchyLevelPrerequisitesInDataStore(UserProfileHierarchyLevel profileHierarchyLevel)
        {
            if (profileHierarchyLevel is null)
            {
                throw new ArgumentNullException(nameof(profileHierarchyLevel));
            }

            // Returning success here skips the duplicate query entirely, so inactive levels are
            // written without any uniqueness check.
            if (!profileHierarchyLevel.IsActive)
            {
                return (true, default);
            }

            // Only the Level value is sent to the duplicate service, not the whole level object.
            var isDuplicated = _verifyDuplicateUserProfileHierarchyLevelDataAccessService.IsUserProfileHierarchyLevelDuplicate(profileHierarchyLevel.Level);
            if (isDuplicated)
            {
                return (false, ProfileManagementMessageIds.UserProfileHierarchyLevelSaveFailedLevelDuplicated);
            }

            return (true, default);
        }

        /// <summary>
        /// Async version of the check above, awaiting the duplicate query with the cancellation
        /// token; the order of checks and the results returned are the same.
        /// </summary>
        private async Task<(bool Success, Guid? ErrorId)> VerifyStoreUserProfileHierarchyLevelPrerequisitesInDataStoreAsync(UserProfileHierarchyLevel profileHierarchyLevel, CancellationToken cancellationToken)
        {
            if (profileHierarchyLevel is null)
            {
                throw new ArgumentNullException(nameof(profileHierarchyLevel));
            }

            if (!profileHierarchyLevel.IsActive)
            {
                return (true, default);
            }

            var isDuplicated = await _verifyDuplicateUserProfileHierarchyLevelDataAccessService.IsUserProfileHierarchyLevelDuplicateAsync(profileHierarchyLevel.Level, cancellationToken);
            if (isDuplicated)
            {
                return (false, ProfileManagementMessageIds.UserProfileHierarchyLevelSaveFailedLevelDuplicated);
            }

            return (true, default);
        }
    }
}
