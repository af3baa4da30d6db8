/*
 * Builds the table definitions for users, user profiles, profile hierarchy levels and
 * profile-to-permission associations once, and stores each in the base class's table dictionary
 * under its entity type. The four definitions are built in a fixed order: User, then
 * UserProfileHierarchyLevel, then UserProfile, then ProfileAccessPermissionAssociation. That order
 * matters because UserProfile's foreign key takes the already built hierarchy level table, and the
 * association's foreign key takes the built profile table. Initialize guards the work with a
 * check, a lock and a second check.
 */
using System;
using System.Linq.Expressions;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.Schemas
{
    /// <summary>
    /// Provides user schema.
    /// </summary>
    internal class UserAndProfileSchemaInformationService : ProvideSchemaInformationServiceBase
    {
        /// <summary>
        /// One schema builder per entity; each builds the definition of its own table.
        /// </summary>
        private readonly ICreateDatabaseSchemaDefinitionService<User> _userSchemaDefinitionService;
        private readonly ICreateDatabaseSchemaDefinitionService<UserProfile> _profileSchemaDefinitionService;
        private readonly ICreateDatabaseSchemaDefinitionService<ProfileAccessPermissionAssociation> _profileAccessPermissionAssociationSchemaDefinitionService;
        private readonly ICreateDatabaseSchemaDefinitionService<UserProfileHierarchyLevel> _userProfileHierarchyLevelSchemaDefinitionService;

        /// <summary>
        /// Set to true only after all four tables have been added, inside the lock.
        /// </summary>
        private bool _isInitialized;
        private readonly object _isInitializedLocker = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAndProfileSchemaInformationService" /> class.
        /// </summary>
        /// <param name="userSchemaDefinitionService">The user schema definition service.</param>
        /// <param name="profileSchemaDefinitionService">The profile schema definition service.</param>
        /// <param name="profileAccessPermissionAssociationSchemaDefinitionService">The profile access permission association schema definition service.</param>
        /// <param name="userProfileHierarchyLevelSchemaDefinitionService">The user profile hierarchy level schema definition service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// userSchemaDefinitionService or profileSchemaDefinitionService or profileAccessPermissionAssociationSchemaDefinitionService or userProfileHierarchyLevelSchemaDefinitionService
        /// </exception>
        public UserAndProfileSchemaInformationService(ICreateDatabaseSchemaDefinitionService<User> userSchemaDefinitionService,
            ICreateDatabaseSchemaDefinitionService<UserProfile> profileSchemaDefinitionService,
            ICreateDatabaseSchemaDefinitionService<ProfileAccessPermissionAssociation> profileAccessPermissionAssociationSchemaDefinitionService,
            ICreateDatabaseSchemaDefinitionService<UserProfileHierarchyLevel> userProfileHierarchyLevelSchemaDefinitionService)
        {
            // Every builder is required; a null one fails construction rather than failing later
            // in Initialize.
            _userSchemaDefinitionService = userSchemaDefinitionService ?? throw new ArgumentNullException(nameof(userSchemaDefinitionService));
            _profileSchemaDefinitionService = profileSchemaDefinitionService ?? throw new ArgumentNullException(nameof(profileSchemaDefinitionService));
            _profileAccessPermissionAssociationSchemaDefinitionService = profileAccessPermissionAssociationSchemaDefinitionService ??
                                                                         throw new ArgumentNullException(nameof(profileAccessPermissionAssociationSchemaDefinitionService));
            _userProfileHierarchyLevelSchemaDefinitionService = userProfileHierarchyLevelSchemaDefinitionService ??
                                                                throw new ArgumentNullException(nameof(userProfileHierarchyLevelSchemaDefinitionService));
        }

        /// <summary>
        /// Initializes the needed database table definitions.
        /// </summary>
        protected override void Initialize()
        {
            // Fast path that skips the lock once all tables exist.
            if (_isInitialized) 
                return;

            lock (_isInitializedLocker)
            {
                // Re-checked under the lock, because another thread may have completed
                // initialization while this one waited. Without it, the Add calls would run again
                // for keys that already exist.
                if (_isInitialized)
                    return;

                // Create the table configuration for the "User" entity
                var userTable = _userSchemaDefinitionService
                    .CreateTableUsingPropertyNames("User")
                    .Ignore(u => u.FullName)
                    .Ignore(u => u.Flags)
                    .SetPrimaryKey("PK_User", x => x.Id)
                    .AddIndex("IX_User_LoginName", u => u.LoginName, false)
                    .MapColumnIsRequired(u => u.LoginName, true)
                    .MapColumnIsRequired(u => u.Password, true)
                    .MapColumnIsRequired(u => u.ProfileId, true)
                    .MapColumnDataLength(u => u.LoginName, 50)
                    .MapColumnDataLength(u => u.LoginId, 255)
                    .MapColumnDataLength(u => u.Forename, 50)
                    .MapColumnDataLength(u => u.Surname, 50)
                    .MapColumnDataLength(u => u.Password, 50)
                    .MapColumnDataLength(u => u.Language, 5)
                    .MapColumnDataLength(u => u.Email, 255)
                    .MapColumnDataLength(u => u.Phone, 255)
                    .MapColumnDataLength(u => u.Mobile, 255)
                    .MapColumnDataLength(u => u.Fax, 255)
                    .MapColumnDataLength(u => u.SettingsBlob, int.MaxValue)
                    .Get();

                // FullName and Flags are excluded from the User columns. LoginName, Password and
                // ProfileId are required, and LoginName also gets the IX_User_LoginName index.
                // SettingsBlob gets length int.MaxValue.
                DatabaseTablesDictionary.Value.Add(typeof(User), userTable);

                // Create the table configuration for the "UserProfileHierarchyLevel" entity
                var userProfileHierarchyLevelTable = _userProfileHierarchyLevelSchemaDefinitionService
                    .CreateTableUsingPropertyNames("UserProfileHierarchyLevel")
                    .SetPrimaryKey("PK_UserProfileHierarchyLevel", uh => uh.Id)
                    .MapColumnIsRequired(uh => uh.Name, true)
                    .MapColumnIsRequired(uh => uh.Level, true)
                    .MapColumnIsRequired(uh => uh.IsActive, true)

                    .MapColumnDataLength(uh => uh.Name, 50)
                    .MapColumnDataLength(uh => uh.Description, 255)
                    .Get();

                // This table must be built before the profile table, because the profile's foreign
                // key on UserProfileHierarchyLevelId takes this table object as its target.
                DatabaseTablesDictionary.Value.Add(typeof(UserProfileHierarchyLevel), userProfileHierarchyLevelTable);

                // Create the table configuration for the "UserProfile" entity
                var profileTable = _profileSchemaDefinitionService
                    .CreateTableUsingPropertyNames("UserProfile")
                    .SetPrimaryKey("PK_UserProfile", up => up.Id)
                    .AddForeignKey<UserProfileHierarchyLevel>("FK_UserProfile_UserProfileHierarchyLevel", up => up.UserProfileHierarchyLevelId, userProfileHierarchyLevelTable,
                        uh => uh.Id)
                    .MapColumnIsRequired(up => up.Name, true)
                    .MapColumnDataLength(up => up.Name, 50)
                    .MapColumnDataLength(up => up.Description, 255)
                    .Get();

                // The profile table must exist before the association table, because it is passed
                // as the target of the association's foreign key on ProfileId.
                DatabaseTablesDictionary.Value.Add(typeof(UserProfile), profileTable);

                // Create the table configuration for the "ProfileAccessPermissionAssociation" entity
                var profileAccessPermissionAssociationTable = _profileAccessPermissionAssociationSchemaDefinitionService
                    .CreateTableUsingPropertyNames("ProfileAccessPermissionAssociation")
                    .SetCombinedPrimaryKey("PK_ProfileAccessPermissionAssociation",
                        new Expression<Func<ProfileAccessPermissionAssociation, object>>[] { pa => pa.ProfileId, pa => pa.AccessPermissionId })
                    .AddForeignKey<UserProfile>("FK_Association_UserProfile", pa => pa.ProfileId, profileTable, f => f.Id)
                    .Get();

                // The association's key combines ProfileId and AccessPermissionId, so each profile
                // and permission pair can be stored once. Only ProfileId is given a foreign key
                // here.
                DatabaseTablesDictionary.Value.Add(typeof(ProfileAccessPermissionAssociation), profileAccessPermissionAssociationTable);

                // Mark as initialized
                _isInitialized = true;
            }
        }
    }
}
