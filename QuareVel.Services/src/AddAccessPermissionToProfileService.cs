/*
 * Adds access-permission associations to an existing profile inside one data-store unit of work,
 * in a blocking and an awaitable form. Each call first checks its arguments. It then gets the
 * data-store service from the factory, starts it, and confirms the profile id is among the known
 * profile ids. It loads that profile's current associations and saves a new enabled association
 * only for each requested permission not already present. A local success flag, set just before
 * the successful return, decides in the finally block whether the work is committed or rolled
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;

namespace QuareVel
{
    namespace ProfileManagement.Services.ProfileAccessPermissions
    {
        /// <summary>
        /// Defines the <see cref="AddAccessPermissionToProfileService" />.
        /// </summary>
        internal class AddAccessPermissionToProfileService : IAddAccessPermissionToProfileService
        {
            #region Fields

            /// <summary>
            /// Defines the _logger.
            /// </summary>
            private readonly ILogger _logger;

            /// <summary>
            /// Defines the _dataStoreFactoryService.
            /// </summary>
            private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

            /// <summary>
            /// Defines the _profileExistenceVerificationService.
            /// </summary>
            private readonly IVerifyUserProfileExistenceDataAccessService _profileExistenceVerificationService;

            /// <summary>
            /// Defines the _loadProfileAccessPermissionService.
            /// </summary>
            private readonly ILoadProfileAccessPermissionAssociationListService _loadProfileAccessPermissionService;

            /// <summary>
            /// Defines the _saveProfileAccessPermissionService.
            /// </summary>
            private readonly ISaveProfileAccessPermissionAssociationService _saveProfileAccessPermissionService;

            #endregion

            #region Ctors

            /// <summary>
            /// Initializes a new instance of the <see cref="AddAccessPermissionToProfileService"/> class.
            /// </summary>
            /// <param name="logFactoryService">The logFactoryService<see cref="ILogFactoryService"/>.</param>
            /// <param name="dataStoreFactoryService">The dataStoreFactoryService<see cref="IProvideDataStoreFactoryService"/>.</param>
            /// <param name="profileExistenceVerificationService">The profileExistenceVerificationService<see cref="IVerifyUserProfileExistenceDataAccessService"/>.</param>
            /// <param name="loadProfileAccessPermissionService">The loadProfileAccessPermissionService<see cref="ILoadProfileAccessPermissionAssociationListService"/>.</param>
            /// <param name="saveProfileAccessPermissionService">The saveProfileAccessPermissionService<see cref="ISaveProfileAccessPermissionAssociationService"/>.</param>
            public AddAccessPermissionToProfileService(ILogFactoryService logFactoryService,
                IProvideDataStoreFactoryService dataStoreFactoryService,
                IVerifyUserProfileExistenceDataAccessService profileExistenceVerificationService,
                ILoadProfileAccessPermissionAssociationListService loadProfileAccessPermissionService,
                ISaveProfileAccessPermissionAssociationService saveProfileAccessPermissionService)
            {
                // The log factory is only needed to create the logger, so it is checked here and
                // not stored; the other dependencies are null-checked as they are assigned.
                if (logFactoryService is null)
                    throw new ArgumentNullException(nameof(logFactoryService));

                this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
                this._profileExistenceVerificationService = profileExistenceVerificationService ?? throw new ArgumentNullException(nameof(profileExistenceVerificationService));
                this._loadProfileAccessPermissionService = loadProfileAccessPermissionService ?? throw new ArgumentNullException(nameof(loadProfileAccessPermissionService));
                this._saveProfileAccessPermissionService = saveProfileAccessPermissionService ?? throw new ArgumentNullException(nameof(saveProfileAccessPermissionService));
                this._logger = logFactoryService.Create(Constants.LoggerName);
            }

            #endregion

            #region Members

            /// <summary>
            /// The Seed.
            /// </summary>
            /// <param name="profileId">The profileId<see cref="Guid"/>.</param>
            /// <param name="accessPermissions">The accessPermissions<see cref="IEnumerable{Guid}"/>.</param>
            /// <returns>The <see cref="DtoBusinessEntity"/>.</returns>
            public DtoBusinessEntity Seed(Guid profileId, IEnumerable<Guid> accessPermissions)
            {
                // An empty profile id is rejected as out of range rather than null, since a Guid
                // value cannot be null.
                if (profileId == Guid.Empty)
                {
                    throw new ArgumentOutOfRangeException(nameof(profileId));
                }

                if (accessPermissions is null)
                {
                    throw new ArgumentNullException(nameof(accessPermissions));
                }

                // The input is materialized once, so the emptiness check and the later loop see
                // the same items and a lazy sequence is not enumerated twice.
                var profileAccessPermissions = accessPermissions.ToList();

                // An empty list is rejected before any data-store work begins, so no unit of work
                // is opened for a call that could change nothing.
                if (!profileAccessPermissions.Any())
                {
                    throw new ArgumentOutOfRangeException(nameof(accessPermissions));
                }

                // A data-store service is obtained per call using the data-store configuration
                // key; its Start, Commit and Rollback calls bracket all reads and writes below.
                var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

                // Stays false until every requested association has been handled; the finally
                // block reads it to choose between commit and rollback.
                var isSeedingSuccessful = false;

                try
                {
                    databaseStoreService.Start();

                    var profileIds = this._profileExistenceVerificationService.GetProfileIds();

                    // An unknown profile yields a failed result without an exception; because the
                    // flag is still false at this return, the finally block rolls back the started
                    // work.
                    if (!profileIds.Contains(profileId))
                    {
                        return new DtoBusinessEntity(false);
                    }

                    // Loaded once before the loop, so associations saved during this call are not
                    // in this list; an id repeated in the input passes the check each time and is
                    // saved once per occurrence.
                    var existingProfileAccessdPermissionAssociations =
                        this._loadProfileAccessPermissionService.Load(profileId).ToList();

                    foreach (var accessPermission in profileAccessPermissions)
                    {
                        // Existing associations are matched by permission id only, whatever their
                        // flag, and null entries are skipped by the null-conditional access. For
                        // example, with existing {A} and input {A, B}, A is skipped and only B is
                        // saved.
                        if (existingProfileAccessdPermissionAssociations
                            .Any(assoc => assoc?.AccessPermissionId == accessPermission))
                        {
                            continue;
                        }

                        // New associations are always created with the flag set to true.
                        var profileAccessPermission = new ProfileAccessPermissionAssociation
                        {
                            AccessPermissionId = accessPermission,
                            ProfileId = profileId,
                            AccessPermissionFlag = true
                        };

                        this._saveProfileAccessPermissionService.AddProfileAccessPermissionAssociation(profileAccessPermission);
                    }

                    // Set only after the loop finishes, so a failure on any save leaves it false
                    // and the finally block rolls back every association added earlier in the same
                    // call.
                    isSeedingSuccessful = true;

                    // The blocking form reports success without a message id, also when every
                    // requested permission already existed and nothing was saved.
                    return new DtoBusinessEntity(true);
                }
                catch (Exception e)
                {
                    // The exception is logged and rethrown unchanged; the rollback itself happens
                    // afterwards in the finally block.
                    isSeedingSuccessful = false;
                    this._logger.Error(e, "Failure while seeding access permissions to profiles.");
                    throw;
                }
                finally
                {
                    // Runs on every exit from the try block, including the early return for an
                    // unknown profile and a failure in Start itself, so each started unit of work
                    // is ended by either Commit or Rollback.
                    if (isSeedingSuccessful)
                    {
                        databaseStoreService.Commit();
                    }
                    else
                    {
                        databaseStoreService.Rollback();
                    }
                }
            }

            /// <summary>
            /// The SeedAsync.
            /// </summary>
            /// <param name="profileId">The profileId<see cref="Guid"/>.</param>
            /// <param name="accessPermissions">The accessPermissions<see cref="IEnumerable{Guid}"/>.</param>
            /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/>.</param>
            /// <returns>The <see cref="Task{DtoBusinessEntity}"/>.</returns>
            public async Task<DtoBusinessEntity> SeedAsync(Guid profileId, IEnumerable<Guid> accessPermissions, CancellationToken cancellationToken)
            {

                // Validation mirrors the blocking form: an empty id or an empty list is out of
                // range, a null list is a null argument, and all of these are thrown before any
                // data-store work.
                if (profileId == Guid.Empty)
                {
                    throw new ArgumentOutOfRangeException(nameof(profileId));
                }

                if (accessPermissions is null)
                {
                    throw new ArgumentNullException(nameof(accessPermissions));
                }

                var profileAccessPermissions = accessPermissions.ToList();

                if (!profileAccessPermissions.Any())
                {
                    throw new ArgumentOutOfRangeException(nameof(accessPermissions));
                }

                var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

                var isSeedingSuccessful = false;

                try
                {
                    databaseStoreService.Start();

                    // The cancellation token is passed to each awaited data-access call; if one of
                    // them throws, the catch and finally blocks handle it like any other failure,
                    // logging, rethrowing and rolling back.
                    var profileIds = await this._profileExistenceVerificationService.GetProfileIdsAsync(cancellationToken);

                    if (!profileIds.Contains(profileId))
                    {
                        return new DtoBusinessEntity(false);
                    }

                    var existingProfileAccessdPermissionAssociations =
                        (await this._loadProfileAccessPermissionService.LoadAsync(profileId, cancellationToken)).ToList();


                    // Records whether at least one association was actually saved, so the result
                    // can tell a changed profile from one that already held every requested
                    // permission.
                    var isSeedingReallyPerformed = false;

                    foreach (var accessPermission in profileAccessPermissions)
                    {
                        if (existingProfileAccessdPermissionAssociations
                            .Any(assoc => assoc?.AccessPermissionId == accessPermission))
                        {
                            continue;
                        }

                        var profileAccessPermission = new ProfileAccessPermissionAssociation
                        {
                            AccessPermissionId = accessPermission,
                            ProfileId = profileId,
                            AccessPermissionFlag = true
                        };

                        await this._saveProfileAccessPermissionService
                            .AddProfileAccessPermissionAssociationAsync(profileAccessPermission, cancellationToken);

                        isSeedingReallyPerformed = true;
                    }

                    isSeedingSuccessful = true;

                    // Unlike the blocking form, the result carries the profile-modified message id
                    // only when something was saved; for existing {A} and input {A} it is success
                    // with a null message id, for input {A, B} it carries the id.
                    return new DtoBusinessEntity(true, isSeedingReallyPerformed ? ProfileManagementMessageIds.ProfileModified : null);

                }
                catch (Exception e)
                {
                    isSeedingSuccessful = false;
                    this._logger.Error(e, "Failure while seeding access permissions to profiles (async).");
                    throw;
                }
                finally
                {
                    if (isSeedingSuccessful)
                    {
                        databaseStoreService.Commit();
                    }
                    else
                    {
                        databaseStoreService.Rollback();
                    }
                }
            }

            #endregion
        }
    }
}
