/*
 * Adds and updates a user profile together with its access-permission associations, each call as
 * one data-store transaction. Every public method resolves the store service from the factory and
 * starts a transaction. It then writes the profile through the add or change data-access service
 * and saves each association through the association service, committing only when every step
 * succeeds. A failed association result or a data-store exception rolls back and becomes a false
 * result with a message id; any other exception is rolled back, logged and rethrown. Updates first
 * load the profile's stored associations so each incoming one is either updated or added, and the
 * async methods keep the same order with awaited calls.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ProfileManagement.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using DataAccessLayer.Contracts.ProfileManagement.Services;
    using DataStore.Contracts.Model;
    using DataStore.Contracts.Services;
    using Logger.Contracts.Services;
    using Model;
    using Contracts.Services;
    using Contracts.Services.ProfileAccessPermissions;

    /// <summary>
    /// Implements the profile service upon provided contracts responsible for adding and changing profiles.
    /// </summary>
#pragma warning disable S2139

    internal class SaveProfileService : ISaveProfileService
#pragma warning restore S2139
    {
        /// <summary>
        /// Created in the constructor from the log factory and written to only when an unexpected
        /// exception is about to be rethrown.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Asked at the start of each public method for the store service whose transaction wraps
        /// every write of that call.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Writes the new profile; used by the two add methods only.
        /// </summary>
        private readonly IAddProfileDataAccessService _addProfileDataAccessService;

        /// <summary>
        /// Writes the changed profile; used by the two update methods only.
        /// </summary>
        private readonly IChangeProfileDataAccessService _changeProfileDataAccessService;

        /// <summary>
        /// Reads the associations already stored for a profile, so the update methods can tell
        /// which incoming associations to update and which to add.
        /// </summary>
        private readonly ILoadProfileAccessPermissionAssociationListService _loadProfileAccessPermissionAssociationListService;

        /// <summary>
        /// Adds or updates single associations and reports a success flag with an optional error
        /// id, which the callers pass straight back when it fails.
        /// </summary>
        private readonly ISaveProfileAccessPermissionAssociationService _saveProfileAccessPermissionAssociationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveProfileService"/> class.
        /// </summary>
        /// <param name="logFactoryService">Necessary for creating log instances.</param>
        /// <param name="dataStoreFactoryService">Provides access to the data store instance.</param>
        /// <param name="addProfileDataAccessService">The add profile data access service.</param>
        /// <param name="changeProfileDataAccessService">The change profile data access service.</param>
        /// <param name="loadProfileAccessPermissionAssociationListService">The load profile access permission association list service.</param>
        /// <param name="saveProfileAccessPermissionAssociationService">The save profile access group association service.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="logFactoryService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataStoreFactoryService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="addProfileDataAccessService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="changeProfileDataAccessService" /> is <see langword="null" />.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para><paramref name="loadProfileAccessPermissionAssociationListService" /> is <see langword="null" />.</para>
        /// <para>- or -</para>
        /// <para><paramref name="saveProfileAccessPermissionAssociationService" /> is <see langword="null" />.</para>
        /// </exception>
        public SaveProfileService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddProfileDataAccessService addProfileDataAccessService, IChangeProfileDataAccessService changeProfileDataAccessService, ILoadProfileAccessPermissionAssociationListService loadProfileAccessPermissionAssociationListService, ISaveProfileAccessPermissionAssociationService saveProfileAccessPermissionAssociationService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addProfileDataAccessService = addProfileDataAccessService ?? throw new ArgumentNullException(nameof(addProfileDataAccessService));
            _changeProfileDataAccessService = changeProfileDataAccessService ?? throw new ArgumentNullException(nameof(changeProfileDataAccessService));
            _loadProfileAccessPermissionAssociationListService = loadProfileAccessPermissionAssociationListService ?? throw new ArgumentException(nameof(loadProfileAccessPermissionAssociationListService));
            _saveProfileAccessPermissionAssociationService = saveProfileAccessPermissionAssociationService ?? throw new ArgumentException(nameof(saveProfileAccessPermissionAssociationService));

            // The logger is created only after every dependency check has passed; the factory
            // itself is not kept.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public (bool Success, Guid? ErrorId) AddProfile(UserProfile profile, IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations)
        {
            // A null profile is rejected before any store service is resolved or transaction
            // started, so nothing needs rolling back. The association sequence is not checked
            // here: a null sequence fails inside the try block and goes through the general
            // handler below.
            if (profile is null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            var provideDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // The cast binds the null to the StartTransaction overload taking an
                // AuditTrailSession, so the transaction starts without an audit-trail session.
                provideDataStoreService.StartTransaction((AuditTrailSession)null);

                // The profile is written before its associations, inside the same transaction, so
                // a later failure also undoes it.
                _addProfileDataAccessService.AddProfile(profile);

                foreach (var profileAccessPermissionAssociation in profileAccessPermissionAssociations)
                {
                    var (success, errorId) = _saveProfileAccessPermissionAssociationService.AddProfileAccessPermissionAssociation(profileAccessPermissionAssociation);
                    // The first failing association stops the loop; rolling back undoes the
                    // profile and every association already added, and the association service's
                    // error id is returned.
                    if (!success)
                    {
                        provideDataStoreService.Rollback();

                        return (false, errorId);
                    }
                }

                // Commit is reached only when the profile and every association were written; an
                // empty association sequence commits the profile alone.
                provideDataStoreService.Commit();

                // default here is a null Guid?, meaning no error id.
                return (true, default);
            }
            catch (DataStoreException)
            {
                // Store failures are not logged; after rollback they become a false result with
                // the general database failure id.
                provideDataStoreService.Rollback();

                return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // Any other exception is rolled back and logged, and throw; rethrows it with its
                // original stack trace.
                provideDataStoreService.Rollback();

                _logger.Error(exception, "Failure while adding profile.");

                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool Success, Guid? ErrorId)> AddProfileAsync(UserProfile profile, IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations, CancellationToken cancellationToken)
        {
            // Same flow as AddProfile, with the profile and association writes awaited and given
            // the cancellation token, while starting, committing and rolling back the transaction
            // stay synchronous.
            if (profile is null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction((AuditTrailSession)null);

                await _addProfileDataAccessService.AddProfileAsync(profile, cancellationToken);

                foreach (var profileAccessPermissionAssociation in profileAccessPermissionAssociations)
                {
                    var (success, errorId) = await _saveProfileAccessPermissionAssociationService.AddProfileAccessPermissionAssociationAsync(profileAccessPermissionAssociation, cancellationToken);
                    if (!success)
                    {
                        databaseStoreService.Rollback();

                        return (false, errorId);
                    }
                }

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
                databaseStoreService.Rollback();

                // An OperationCanceledException thrown by an awaited call is not a
                // DataStoreException, so it is rolled back, logged and rethrown here like any
                // other unexpected failure.
                _logger.Error(exception, "Failure while adding profile async.");

                throw;
            }
        }

        /// <inheritdoc />
        public (bool Success, Guid? ErrorId) UpdateProfile(UserProfile profile, IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations)
        {
            if (profile is null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            var provideDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                provideDataStoreService.StartTransaction((AuditTrailSession)null);

                // The profile is changed first; a DataStoreConcurrencyException from this or a
                // later write is mapped to the concurrency failure id instead of propagating.
                _changeProfileDataAccessService.ChangeProfile(profile);

                // Stored associations are loaded once and held in a list, so the per-item lookup
                // below does not reload them.
                var associationRecords = _loadProfileAccessPermissionAssociationListService.Load(profile.Id).ToList();

                // An array argument is reused as is; any other sequence is copied once into an
                // array before the loop.
                profileAccessPermissionAssociations = profileAccessPermissionAssociations as ProfileAccessPermissionAssociation[] ?? profileAccessPermissionAssociations.ToArray();

                foreach (var association in profileAccessPermissionAssociations)
                {
                    // Null entries are skipped rather than passed to the association service.
                    if (association is null)
                    {
                        continue;
                    }

                    (bool success, Guid? errorId) result;

                    // Matching is by AccessPermissionId only, and null stored records are passed
                    // over by the ?. check. For stored ids A and B and incoming A and C, A is
                    // updated, C is added and B is left as it is, since nothing here removes
                    // associations.
                    if (associationRecords.Any(d => d?.AccessPermissionId == association.AccessPermissionId))
                    {
                        result = _saveProfileAccessPermissionAssociationService.UpdateProfileAccessPermissionAssociation(association);
                    }
                    else
                    {
                        result = _saveProfileAccessPermissionAssociationService.AddProfileAccessPermissionAssociation(association);
                    }

                    // The failing result is returned unchanged after rollback, so the caller gets
                    // the association service's own error id.
                    if (!result.success)
                    {
                        provideDataStoreService.Rollback();

                        return result;
                    }
                }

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
                // Concurrency conflicts are rolled back and reported with their own message id,
                // distinct from the general database failure id.
                provideDataStoreService.Rollback();

                return (false, ProfileManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                provideDataStoreService.Rollback();

                _logger.Error(exception, "Failure while updating profile.");

                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool Success, Guid? ErrorId)> UpdateProfileAsync(UserProfile profile, IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations, CancellationToken cancellationToken)
        {
            // Mirrors UpdateProfile step for step, awaiting the profile change, the association
            // load and each add or update with the cancellation token.
            if (profile is null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction((AuditTrailSession)null);

                await _changeProfileDataAccessService.ChangeProfileAsync(profile, cancellationToken);

                // The awaited result is materialized with ToList, so the Any check below runs
                // against an in-memory list.
                var associationRecords = (await _loadProfileAccessPermissionAssociationListService.LoadAsync(profile.Id, cancellationToken)).ToList();

                profileAccessPermissionAssociations = profileAccessPermissionAssociations as ProfileAccessPermissionAssociation[] ?? profileAccessPermissionAssociations.ToArray();

                foreach (var association in profileAccessPermissionAssociations)
                {
                    if (association is null)
                    {
                        continue;
                    }

                    (bool success, Guid? errorId) result;

                    if (associationRecords.Any(d => d?.AccessPermissionId == association.AccessPermissionId))
                    {
                        result = await _saveProfileAccessPermissionAssociationService.UpdateProfileAccessPermissionAssociationAsync(association, cancellationToken);
                    }
                    else
                    {
                        result = await _saveProfileAccessPermissionAssociationService.AddProfileAccessPermissionAssociationAsync(association, cancellationToken);
                    }

                    if (!result.success)
                    {
                        databaseStoreService.Rollback();

                        return result;
                    }
                }

                databaseStoreService.Commit();

                return (true, default);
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

                _logger.Error(exception, "Failure while updating profile async.");

                throw;
            }
        }
    }
}
