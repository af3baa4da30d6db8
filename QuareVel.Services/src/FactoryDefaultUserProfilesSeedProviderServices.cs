/*
 * Builds the factory-default user profiles and their access-permission associations for a
 * requested culture, without storing anything. It reads the application branding and capabilities,
 * then collects the distinct ids of every non-null permission offered by that branding's
 * permission categories. From these it defines an administrator profile holding all of them except
 * three specific permissions. It also defines a standard screener profile holding a fixed list of
 * permissions, filtered to what is available. Display texts come from the model resources with
 * fallbacks, and hierarchy levels are set only when the system supports hierarchical profiles.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Dto;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Resources;
using QuareVel.PatientManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using System.Resources;
using System.Globalization;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.InstrumentManagement.Model.Platform.Algo;

namespace QuareVel
{
    namespace ProfileManagement.Services.Seeds
    {
        /// <summary>
        /// Defines the <see cref="FactoryDefaultUserProfilesSeedProviderServices" />.
        /// </summary>
        internal class FactoryDefaultUserProfilesSeedProviderServices : IProvideUserProfileSeedsService
        {
            #region Fields

            /// <summary>
            /// Defines the _logger.
            /// </summary>
            private readonly ILogger _logger;

            /// <summary>
            /// Defines the _provideProfilePermissionCategoriesService.
            /// </summary>
            private readonly IProvideProfilePermissionCategoriesService<ApplicationBranding> _provideProfilePermissionCategoriesService;

            /// <summary>
            /// Defines the _applicationInformationService.
            /// </summary>
            private readonly IApplicationSystemInformationService _applicationInformationService;

            /// <summary>
            /// Defines the _enumerableService.
            /// </summary>
            private readonly IEnumerableExtensionsService _enumerableService;

            /// <summary>
            /// Defines the _lazyModelResourceManager.
            /// </summary>
            private readonly Lazy<ResourceManager> _lazyModelResourceManager;

            #endregion

            #region Ctors

            /// <summary>
            /// Initializes a new instance of the <see cref="FactoryDefaultUserProfilesSeedProviderServices"/> class.
            /// </summary>
            /// <param name="logFactoryService">The logFactoryService<see cref="ILogFactoryService"/>.</param>
            /// <param name="applicationInformationService">The applicationInformationService<see cref="IApplicationSystemInformationService"/>.</param>
            /// <param name="provideProfilePermissionCategoriesService">The provideProfilePermissionCategoriesService<see cref="IProvideProfilePermissionCategoriesService{ApplicationBranding}"/>.</param>
            /// <param name="enumerableService">The enumerableService<see cref="IEnumerableExtensionsService"/>.</param>
            public FactoryDefaultUserProfilesSeedProviderServices(ILogFactoryService logFactoryService, IApplicationSystemInformationService applicationInformationService, IProvideProfilePermissionCategoriesService<ApplicationBranding> provideProfilePermissionCategoriesService, IEnumerableExtensionsService enumerableService)
            {
                if (logFactoryService is null)
                    throw new ArgumentNullException(nameof(logFactoryService));

                this._applicationInformationService = applicationInformationService ?? throw new ArgumentNullException(nameof(applicationInformationService));
                this._provideProfilePermissionCategoriesService = provideProfilePermissionCategoriesService ??
                    throw new ArgumentNullException(nameof(provideProfilePermissionCategoriesService));

                this._enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));

                this._logger = logFactoryService.Create(Constants.LoggerName);
                // The resource manager is wrapped in Lazy, so the resource class is first touched
                // at the first string lookup in GetSeed rather than at construction.
                this._lazyModelResourceManager = new Lazy<ResourceManager>(() => ModelResources.ResourceManager);
            }

            #endregion

            #region Members

            /// <summary>
            /// The GetSeed.
            /// </summary>
            /// <param name="cultureInfo">The cultureInfo<see cref="CultureInfo"/>.</param>
            /// <returns>The <see cref="(IEnumerable{UserProfile}, IEnumerable{ProfileAccessPermissionAssociation})"/>.</returns>
            public (IEnumerable<UserProfile>, IEnumerable<ProfileAccessPermissionAssociation>) GetSeed(CultureInfo cultureInfo)
            {
                // Both lists are filled inside the try block; if anything fails, the exception
                // propagates and these partly filled lists are never returned.
                var userProfiles = new List<UserProfile>();
                var userProfileAccessPermissions = new List<ProfileAccessPermissionAssociation>();

                try
                {

                    var applicationInformation = this._applicationInformationService.Get();

                    // Only permission ids offered by the categories for the current branding can
                    // end up in either profile, so the seed differs between brandings.
                    var permissionCategories = this._provideProfilePermissionCategoriesService.GetPermissionCategories(applicationInformation.ApplicationBranding);

                    // Null permissions are dropped and ids deduplicated; this set is what every
                    // later IfAvailable helper checks against. For example, two categories that
                    // both list the same permission contribute its id once.
                    var availablePermissions = this._enumerableService.ToHashSet(permissionCategories
                        .SelectMany(pc => pc.Permissions)
                        .Where(p => p is not null)
                        .Select(p => p.Id)
                        .Distinct()
                        );

                    // Missing capability information counts as no hierarchy support, which leaves
                    // the hierarchy level id of both profiles null.
                    var supportsHierarchicalUserProfile = applicationInformation.SystemConfigurationCapabilities?.SupportsHierarchicalUserProfile ?? false;

                    var administrator = new UserProfile { Id = Signatures.AdministrativeProfileId };

                    // Each text is looked up first in the requested culture, then in the "en"
                    // culture, and a fixed English literal is used only when both lookups return
                    // null, so the name is never null.
                    administrator.Name = this._lazyModelResourceManager.Value.GetString("UserProfile_Administrator_Name", cultureInfo)
                        ?? this._lazyModelResourceManager.Value.GetString("UserProfile_Administrator_Name", new CultureInfo("en"))
                        ?? "Administrator";
                    administrator.Description = this._lazyModelResourceManager.Value.GetString("UserProfile_Administrator_Description", cultureInfo)
                        ?? this._lazyModelResourceManager.Value.GetString("UserProfile_Administrator_Description", new CultureInfo("en"))
                        ?? "Profile with administrative permissions";

                    administrator.UserProfileHierarchyLevelId = supportsHierarchicalUserProfile ? Signatures.AdminUserProfileHierarchyLevelId : null;

                    var adminAssociations = new List<ProfileAccessPermissionAssociation>();

                    // Clears the list and adds an enabled association for every available
                    // permission; the three removals below then take specific permissions out, and
                    // removing one the branding does not offer leaves the list unchanged.
                    adminAssociations.AddAllProfileAccessPermissionsIfAvailable(availablePermissions, administrator.Id);

                    adminAssociations.RemoveProfileAccessPermissionIfAvailable(PatientManagementPermissions.EditPatientDemographicsLayout);

                    adminAssociations.RemoveProfileAccessPermissionIfAvailable(SystemConfigurationPermissions.EditConfigurationLayout);

                    adminAssociations.RemoveProfileAccessPermissionIfAvailable(QScreenPermissions.QScreenUseSimplifiedTestViewer);

                    // The administrator is added before the standard user, so callers receive the
                    // profiles in that order.
                    userProfiles.Add(administrator);

                    userProfileAccessPermissions.AddRange(adminAssociations);

                    var standardUser = new UserProfile { Id = Signatures.StandardUserProfileId };

                    standardUser.Name = this._lazyModelResourceManager.Value.GetString("UserProfile_Screener_Name", cultureInfo)
                        ?? this._lazyModelResourceManager.Value.GetString("UserProfile_Screener_Name", new CultureInfo("en"))
                        ?? "Screener";
                    standardUser.Description = this._lazyModelResourceManager.Value.GetString("UserProfile_Screener_Description", cultureInfo)
                        ?? this._lazyModelResourceManager.Value.GetString("UserProfile_Screener_Description", new CultureInfo("en"))
                        ?? "Profile with permission for daily work to screen babies.";

                    standardUser.UserProfileHierarchyLevelId = supportsHierarchicalUserProfile ? Signatures.ScreenerUserProfileHierarchyLevelId : null;

                    // The standard user gets only the permissions listed below, each added only if
                    // the branding offers it. For a branding offering just ViewPatients and
                    // QScreenAddPatients from this list, the profile gets exactly those two
                    // enabled associations.
                    var stdUserPermissions = new List<ProfileAccessPermissionAssociation>();

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, PatientManagementPermissions.ViewPatients);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, PatientManagementPermissions.AddPatients);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, PatientManagementPermissions.EditPatients);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, PatientManagementPermissions.MaintainRiskIndicators);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, PatientManagementPermissions.MaintainComments);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, UserProfileManagementPermissions.ViewUsers);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, QScreenPermissions.QScreenAddPatients);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, QScreenPermissions.QScreenEditPatients);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, QScreenPermissions.QScreenEditToDoList);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, QScreenPermissions.QScreenUsePhotoCamera);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, QScreenPermissions.QScreenUseQrAndBarcodeScanner);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, SentieroPermissions.SentieroAddPatients);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, SentieroPermissions.SentieroEditPatients);
                    
                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, SentieroPermissions.SentieroEditPatientStatus);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, Algo7iPermissions.Algo7iEditPatients);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, Algo7iPermissions.Algo7iEditTodoList);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, Algo7iPermissions.Algo7iEnableSpeedScreen);

                    stdUserPermissions.AddProfileAccessPermissionIfAvailable(availablePermissions, standardUser.Id, Algo7iPermissions.Algo7iSelectProtocol);

                    userProfiles.Add(standardUser);

                    // Associations of both profiles share one flat list and are told apart by
                    // their ProfileId values.
                    userProfileAccessPermissions.AddRange(stdUserPermissions);

                }
                catch (Exception e)
                {
                    // The exception is logged with a seed-specific message and rethrown unchanged,
                    // so callers never receive a partial seed.
                    this._logger.Error(e, "Failure while providing seed for profiles and access permissions.");
                    throw;
                }

                // Reached only when both profiles were built; the tuple holds the profile list
                // first and the association list second.
                return (userProfiles, userProfileAccessPermissions);
            }

            #endregion
        }
    }
}
