/*
 * Builds the application's hamburger menu and bottom bar, maps module names to the view contracts
 * they open, and creates navigation items for connected devices. GetMenuItems checks the
 * access-permission service for each entry, reads the feature configuration and the application
 * system information, and resolves a preset device-type service to decide which entries and groups
 * to include. Each navigation item carries a ModuleNames value as its Id, and the name-to-type
 * table pairs these Ids with view interfaces. Every icon is a resource Bitmap that GetImageSource
 * converts to a WPF ImageSource. Each GetMenuItems call queries permissions and configuration
 * again, so its result reflects the state at the time of the call.
 */
using DevExpress.Xpf.WindowsUI;

using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;
using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.Views.Contracts;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AuditTrailManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common.Converters;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Services
{
    /// <summary>
    ///     Service that provides all module menu items defined in ANNA.
    /// </summary>
    public class ModuleMenuItemsProviderService : IProvideMenuItemsService, IProvideModuleNameTypeMappingService,
                                                  IProvideDeviceNavigationItemModelCreationService
    {
        #region Fields

        /// <summary>
        /// Only GetImageSource uses this converter. The constructor creates it directly instead of
        /// taking it from the caller.
        /// </summary>
        private readonly BitmapToBitmapImageConverter _bitmapToBitmapImageConverter;
        private readonly ITypeResolverService _typeResolverService;
        private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;
        private readonly IApplicationSystemInformationService _applicationInformationService;
        private readonly ILoadConfigurationService<FeatureManagement.FeatureConfiguration> _loadFeatureConfigurationService;

        /// <summary>
        /// Pairs each ModuleNames value with the view interface it opens. Every Id that
        /// GetMenuItems assigns has a row here, and so do the Messages and About bottom-bar items
        /// and the ConnectedDevice Id used for device items. A new menu entry keeps this pairing
        /// only if its Id is added here as well. GetModuleNameTypeMappings returns this same
        /// instance on every call.
        /// </summary>
        private readonly IEnumerable<ModuleNameTypeMapping> _moduleNameTypeMapping =
        [
            new ModuleNameTypeMapping { Name = ModuleNames.Patients, Type = typeof(Modules.Contracts.Patient.Views.IPatientListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.AuditTrail, Type = typeof(Modules.Contracts.AuditTrail.IAuditTrailHomeView) },
            new ModuleNameTypeMapping { Name = ModuleNames.Statistics, Type = typeof(Modules.Contracts.Statistic.Views.IStatisticHomeView) },
            new ModuleNameTypeMapping { Name = ModuleNames.DevicesDevices, Type = typeof(Modules.Contracts.DeviceManagement.Views.IDeviceListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.DevicesAbrPresets, Type = typeof(Modules.Contracts.DeviceManagement.Views.IAbrListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.DevicesAssrPresets, Type = typeof(Modules.Contracts.DeviceManagement.Views.IAssrListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.DevicesDpoaePresets, Type = typeof(Modules.Contracts.DeviceManagement.Views.IDpoaeListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.DevicesAepsPresets, Type = typeof(Modules.Contracts.DeviceManagement.Views.IAepsListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.DevicesConfiguration, Type = typeof(Modules.Contracts.DeviceManagement.Views.IDeviceConfigView) },
            new ModuleNameTypeMapping { Name = ModuleNames.PatientManagementPredefinedComments, Type = typeof(Modules.Contracts.PatientManagement.Views.ICommentListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.PatientManagementRiskFactors, Type = typeof(Modules.Contracts.PatientManagement.Views.IRiskIndicatorListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.PatientManagementConfiguration, Type = typeof(Modules.Contracts.PatientManagement.Views.Settings.IPatientSettingsView) },
            new ModuleNameTypeMapping { Name = ModuleNames.UsersAndProfilesUsers, Type = typeof(Modules.Contracts.UserAndProfile.Views.IUserListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.UsersAndProfilesProfiles, Type = typeof(Modules.Contracts.UserAndProfile.Views.IProfileListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.UsersAndProfilesConfiguration, Type = typeof(Modules.Contracts.UserAndProfile.Views.Settings.IUserProfileSettingsView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SitesAndFacilitiesSites, Type = typeof(Modules.Contracts.SiteAndFacility.Views.ISiteListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SitesAndFacilitiesFacilities, Type = typeof(Modules.Contracts.SiteAndFacility.Views.IFacilityListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SitesAndFacilitiesLocations, Type = typeof(Modules.Contracts.SiteAndFacility.Views.ILocationListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SitesAndFacilitiesConfiguration, Type = typeof(Modules.Contracts.SiteAndFacility.Views.Settings.ISiteFacilitySettingsView) },
            new ModuleNameTypeMapping { Name = ModuleNames.ConnectedDevice, Type = typeof(Modules.Contracts.ConnectedDevice.Views.IConnectedDeviceInformationView) },
            new ModuleNameTypeMapping { Name = ModuleNames.PersonalSettings, Type = typeof(Modules.Contracts.PersonalSetting.View.IPersonalSettingsView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SystemConfigurationCommon, Type = typeof(Modules.Contracts.SystemConfiguration.View.ISystemConfigurationView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SystemConfigurationReport, Type = typeof(Modules.Contracts.SystemConfiguration.View.IReportConfigurationView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SystemConfigurationFeature, Type = typeof(Modules.Contracts.SystemConfiguration.View.IFeatureConfigurationView) },
            new ModuleNameTypeMapping { Name = ModuleNames.SystemConfigurationAuditTrail, Type = typeof(Modules.Contracts.SystemConfiguration.View.IAuditTrailConfigurationView) },
            new ModuleNameTypeMapping { Name = ModuleNames.DataExchangeConfiguration, Type = typeof(Modules.Contracts.DataExchange.Views.IDataExchangePresetListView) },
            new ModuleNameTypeMapping { Name = ModuleNames.About, Type = typeof(IAboutView) },
            new ModuleNameTypeMapping { Name = ModuleNames.Messages, Type = typeof(IMessageHubView) }
        ];

        #endregion

        /// <summary>
        /// Takes its four collaborators through the constructor. A null argument throws
        /// ArgumentNullException, so a constructed instance always has every service field set. The
        /// methods below rely on this, because they call the services without null checks.
        /// </summary>
        public ModuleMenuItemsProviderService(ITypeResolverService typeResolverService, IVerifyAccessPermissionService verifyAccessPermissionService,
                                              IApplicationSystemInformationService applicationInformationService,
                                              ILoadConfigurationService<FeatureManagement.FeatureConfiguration> loadFeatureConfigurationService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _verifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));
            _applicationInformationService = applicationInformationService ?? throw new ArgumentNullException(nameof(applicationInformationService));
            _loadFeatureConfigurationService = loadFeatureConfigurationService ?? throw new ArgumentNullException(nameof(loadFeatureConfigurationService));
            // This instance owns the converter it creates here. GetImageSource reuses it for every
            // icon.
            _bitmapToBitmapImageConverter = new();
        }

        #region IProvideModuleNameTypeMappingService Members

        /// <inheritdoc />
        public IEnumerable<ModuleNameTypeMapping> GetModuleNameTypeMappings() { return _moduleNameTypeMapping; }

        #endregion

        #region IProvideMenuItemsService Members

        /// <summary>
        ///     Gets the menu items defined in ANNA.
        /// </summary>
        /// <returns>Returns an <see cref="IEnumerable{IHamburgerMenuItemViewModel}" /> of the menu items defines in ANNA.</returns>
        public IEnumerable<IHamburgerMenuItemViewModel> GetMenuItems()
        {
            // The order in which items are added is the order of the menu. The top-level patients,
            // statistics and audit-trail entries come first. Next come the patient-management
            // group, the devices entry or group, the users-and-profiles group and the
            // sites-and-facilities group. Data exchange and personal settings follow, and system
            // configuration comes last.
            List<IHamburgerMenuItemViewModel> itemModels = [];

            // Each top-level entry depends on a single permission. Without that permission the
            // entry is left out of the list entirely; it is not added in a disabled state.
            if (_verifyAccessPermissionService.HasPermission(PatientManagementPermissions.ViewPatients))
            {
                // The Patients Id links this entry to the patient list view through the
                // name-to-type table.
                itemModels?.Add(new NavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationMenu_Patients_Content)
                                {
                                    Id = ModuleNames.Patients,
                                    Glyph = GetImageSource(IconResources.Patient32)
                                });
            }

            if (_verifyAccessPermissionService.HasPermission(PatientManagementPermissions.ViewStatistics))
            {
                itemModels?.Add(new NavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationMenu_Statistics_Content)
                                {
                                    Id = ModuleNames.Statistics,
                                    Glyph = GetImageSource(IconResources.Statistik32)
                                });
            }

            // The audit-trail entry needs the ViewAuditTrail permission. A separate permission,
            // checked near the end, controls the audit-trail configuration entry.
            if (_verifyAccessPermissionService.HasPermission(AuditTrailPermissions.ViewAuditTrail))
            {
                itemModels?.Add(new NavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationMenu_AuditTrail_Content)
                                {
                                    Id = ModuleNames.AuditTrail,
                                    Glyph = GetImageSource(IconResources.Audit_Trail)
                                });
            }

            // The group is built, glyph included, before any of its children are known. It reaches
            // the menu only if at least one child permission passes. The users-and-profiles,
            // sites-and-facilities, system-configuration and devices groups use the same four
            // group settings.
            var patientManagementMenuItem =
                new SubMenuItemModel(StringResources.ProvideModuleMenuItemsService_SubMenu_PatientManagement_Content)
                {
                    IsStandaloneSelection = true,
                    IsAlternatePlacementItem = true,
                    Glyph = GetImageSource(IconResources.Patient_Manage),
                    MoreButtonVisibilityMode = HamburgerSubMenuMoreButtonVisibility.Invisible
                };
            // Each child is checked on its own, so a user can see any subset of the three
            // patient-management entries, always in this order.
            if (_verifyAccessPermissionService.HasPermission(PatientManagementPermissions.MaintainComments))
            {
                patientManagementMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_PatientManagement_PredefinedComments_Content)
                    {
                        Id = ModuleNames.PatientManagementPredefinedComments,
                        RightContent = GetImageSource(IconResources.Comments_Manage)
                    });
            }

            if (_verifyAccessPermissionService.HasPermission(PatientManagementPermissions.MaintainRiskIndicators))
            {
                patientManagementMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_PatientManagement_RiskFactors_Content)
                    {
                        Id = ModuleNames.PatientManagementRiskFactors,
                        RightContent = GetImageSource(IconResources.Risk_Manage)
                    });
            }

            if (_verifyAccessPermissionService.HasPermission(PatientManagementPermissions.ConfigurePatientManagement))
            {
                patientManagementMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_PatientManagement_Configuration_Content)
                    {
                        Id = ModuleNames.PatientManagementConfiguration,
                        RightContent = GetImageSource(IconResources.Settings2)
                    });
            }

            // Count > 0 is false for an empty Items list and also for a null one, because a lifted
            // comparison with null yields false. Either way, an empty group never reaches the
            // menu. Example: a user holding only MaintainRiskIndicators gets this group with a
            // single child, Risk Factors.
            if (patientManagementMenuItem?.Items?.Count > 0)
            {
                itemModels?.Add(patientManagementMenuItem);
            }

            // The application system selects which preset device-type service is resolved next.
            // featureConfiguration may be null. The flag tests below then see null, which counts
            // as off, since null != true holds and null == true does not.
            var applicationSystem = _applicationInformationService.Get().ApplicationSystem;
            var featureConfiguration = _loadFeatureConfigurationService.Load();
            // The preset device-type service is looked up for the current application system first
            // and falls back to the registration for ApplicationSystem.None, so a system
            // without its own registration still gets a service. Resolve on the fallback key is
            // reached only when the specific key is not resolvable.
            var supportedMeasurementPresetDeviceTypesService = _typeResolverService.IsResolvable<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem)
                                                                ? _typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(applicationSystem)
                                                                : _typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(ApplicationSystem.None);
            // ToList takes one snapshot, so the Count test and the four Any scans below all work
            // on the same sequence. If the resolved service is null, the list is empty, and
            // control goes to the flat Devices branch.
            var supportedDeviceTypes = supportedMeasurementPresetDeviceTypesService?.GetSupportedDeviceTypes().ToList() ?? [];

            // Chooses between two shapes of the devices menu. A single flat Devices entry is used
            // when no device type is supported, or when none of the ABR, ASSR, DPOAE and AEPS
            // flags is true. Otherwise a Devices group with preset children is built. Example:
            // three supported types with only IsDpoaeScreeningEnabled true goes to the group
            // branch. Zero supported types with all four flags true goes to the flat entry.
            if (supportedDeviceTypes?.Count <= 0 ||
                ((featureConfiguration?.IsAbrScreeningEnabled != true) &&
                 (featureConfiguration?.IsAssrScreeningEnabled != true) &&
                 (featureConfiguration?.IsDpoaeScreeningEnabled != true) &&
                 (featureConfiguration?.IsAepsEnabled != true)))
            {
                // In the flat shape only ViewInstruments counts. The device-configuration entry,
                // which the group branch gates by ConfigureSettings, is not offered in this shape
                // at all.
                if (_verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ViewInstruments))
                {
                    // Uses the same DevicesDevices Id as the group child below, so both shapes
                    // open the same device list view.
                    itemModels?.Add(new NavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_Devices_Devices_Content)
                                    {
                                        Id = ModuleNames.DevicesDevices,
                                        IsAlternatePlacementItem = true,
                                        Glyph = GetImageSource(IconResources.Instrument_Edit)
                                    });
                }
            }
            else
            {
                // This branch runs only with a non-empty device-type list, which can come only
                // from a non-null service. The Any lambdas below rely on this when they call that
                // service without a null check.
                SubMenuItemModel? devicesMenuItem = new SubMenuItemModel(StringResources.ProvideModuleMenuItemsService_SubMenu_Devices_Content)
                                                    {
                                                        IsStandaloneSelection = true,
                                                        IsAlternatePlacementItem = true,
                                                        Glyph = GetImageSource(IconResources.Instrument_Solo_32x32),
                                                        MoreButtonVisibilityMode = HamburgerSubMenuMoreButtonVisibility.Invisible
                                                    };
                if (_verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ViewInstruments))
                {
                    devicesMenuItem?.Items?.Add(
                        new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_Devices_Devices_Content)
                        {
                            Id = ModuleNames.DevicesDevices,
                            RightContent = GetImageSource(IconResources.Instrument_Edit)
                        });
                }

                // The ABR preset entry needs three things at once: a supported device type whose
                // preset types include the ABR signature, the ConfigureTestModules permission, and
                // an ABR flag of true. Any stops at the first device type that matches. The &&
                // operators evaluate left to right, so the permission and the flag are checked
                // only after the device scan finds a match.
                if ((supportedDeviceTypes != null) && supportedDeviceTypes.Any(dt => supportedMeasurementPresetDeviceTypesService.GetSupportedPresetTypes(dt).Contains(Signatures.InstrumentMeasurementPresetAbr)) &&
                    _verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ConfigureTestModules) &&
                    (featureConfiguration?.IsAbrScreeningEnabled == true))
                {
                    devicesMenuItem?.Items?.Add(
                        new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_Devices_ABRPresets_Content)
                        {
                            Id = ModuleNames.DevicesAbrPresets,
                            RightContent = GetImageSource(IconResources.ABR_Config)
                        });
                }

                // Same three-part test as the ABR entry, using the ASSR preset signature and the
                // ASSR screening flag.
                if ((supportedDeviceTypes != null) && supportedDeviceTypes.Any(dt => supportedMeasurementPresetDeviceTypesService.GetSupportedPresetTypes(dt).Contains(Signatures.InstrumentMeasurementPresetAssr)) &&
                    _verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ConfigureTestModules) &&
                    (featureConfiguration?.IsAssrScreeningEnabled == true))
                {
                    devicesMenuItem?.Items?.Add(
                        new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_Devices_AssrPresets_Content)
                        {
                            Id = ModuleNames.DevicesAssrPresets,
                            RightContent = GetImageSource(IconResources.ASSR_Config)
                        });
                }

                // Same test for AEPS. This entry is added before DPOAE, so the order in the group
                // differs from the order in which the branch condition above lists the flags.
                if ((supportedDeviceTypes != null) && supportedDeviceTypes.Any(dt => supportedMeasurementPresetDeviceTypesService.GetSupportedPresetTypes(dt).Contains(Signatures.InstrumentMeasurementPresetAeps)) &&
                    _verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ConfigureTestModules) &&
                    (featureConfiguration?.IsAepsEnabled == true))
                {
                    devicesMenuItem?.Items?.Add(
                        new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_Devices_AepsPresets_Content)
                        {
                            Id = ModuleNames.DevicesAepsPresets,
                            RightContent = GetImageSource(IconResources.aEPS_Config)
                        });
                }

                // Same test for DPOAE, with the same permission and its own feature flag.
                if ((supportedDeviceTypes != null) && supportedDeviceTypes.Any(dt => supportedMeasurementPresetDeviceTypesService.GetSupportedPresetTypes(dt).Contains(Signatures.InstrumentMeasurementPresetDpoae)) &&
                    _verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ConfigureTestModules) &&
                    (featureConfiguration?.IsDpoaeScreeningEnabled == true))
                {
                    devicesMenuItem?.Items?.Add(
                        new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_Devices_DPOAEPresets_Content)
                        {
                            Id = ModuleNames.DevicesDpoaePresets,
                            RightContent = GetImageSource(IconResources.DPOAE_Config)
                        });
                }

                // Device configuration depends only on ConfigureSettings. It does not depend on
                // the supported device types or on any feature flag.
                if (_verifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.ConfigureSettings))
                {
                    devicesMenuItem?.Items?.Add(
                        new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_Devices_Configuration_Content)
                        {
                            Id = ModuleNames.DevicesConfiguration,
                            RightContent = GetImageSource(IconResources.Settings2)
                        });
                }

                // A Devices group with no permitted child is dropped. Example: the flags are on
                // and device types are supported, but none of ViewInstruments,
                // ConfigureTestModules or ConfigureSettings is granted. The menu then has no
                // devices entry at all.
                if (devicesMenuItem?.Items?.Count > 0)
                {
                    itemModels?.Add(devicesMenuItem);
                }
            }

            // Built in the same way as the patient-management group: the container is created
            // first and attached only if a child was added.
            var usersAndProfilesMenuItem =
                new SubMenuItemModel(StringResources.ProvideModuleMenuItemsService_SubMenu_UsersAndProfiles_Content)
                {
                    IsStandaloneSelection = true,
                    IsAlternatePlacementItem = true,
                    Glyph = GetImageSource(IconResources.Profile_Manage),
                    MoreButtonVisibilityMode = HamburgerSubMenuMoreButtonVisibility.Invisible
                };
            // The three user-and-profile permissions are checked independently. Each adds one
            // child, and the children keep this order.
            if (_verifyAccessPermissionService.HasPermission(UserProfileManagementPermissions.ViewUsers))
            {
                usersAndProfilesMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_UsersAndProfiles_Users_Content)
                    {
                        Id = ModuleNames.UsersAndProfilesUsers,
                        RightContent = GetImageSource(IconResources.User_Edit)
                    });
            }

            if (_verifyAccessPermissionService.HasPermission(UserProfileManagementPermissions.ViewProfiles))
            {
                usersAndProfilesMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_UsersAndProfiles_Profiles_Content)
                    {
                        Id = ModuleNames.UsersAndProfilesProfiles,
                        RightContent = GetImageSource(IconResources.Profile_Edit)
                    });
            }

            if (_verifyAccessPermissionService.HasPermission(UserProfileManagementPermissions.ConfigureUserProfileManagement))
            {
                usersAndProfilesMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_UsersAndProfiles_Configuration_Content)
                    {
                        Id = ModuleNames.UsersAndProfilesConfiguration,
                        RightContent = GetImageSource(IconResources.Settings2)
                    });
            }

            // Dropped when the user holds none of the three permissions.
            if (usersAndProfilesMenuItem?.Items?.Count > 0)
            {
                itemModels?.Add(usersAndProfilesMenuItem);
            }

            // The sites-and-facilities group can hold up to four children. Each child has its own
            // permission, and the children keep this order.
            var sitesAndFacilitiesMenuItem =
                new SubMenuItemModel(StringResources.ProvideModuleMenuItemsService_SubMenu_SitesAndFacilities_Content)
                {
                    IsStandaloneSelection = true,
                    IsAlternatePlacementItem = true,
                    Glyph = GetImageSource(IconResources.Site_Manage),
                    MoreButtonVisibilityMode = HamburgerSubMenuMoreButtonVisibility.Invisible
                };
            if (_verifyAccessPermissionService.HasPermission(SiteFacilityManagementPermissions.ViewSites))
            {
                sitesAndFacilitiesMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Sites_Content)
                    {
                        Id = ModuleNames.SitesAndFacilitiesSites,
                        RightContent = GetImageSource(IconResources.Site_Edit)
                    });
            }

            if (_verifyAccessPermissionService.HasPermission(SiteFacilityManagementPermissions.ViewFacilities))
            {
                sitesAndFacilitiesMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Facilities_Content)
                    {
                        Id = ModuleNames.SitesAndFacilitiesFacilities,
                        RightContent = GetImageSource(IconResources.Facility_Edit)
                    });
            }

            if (_verifyAccessPermissionService.HasPermission(SiteFacilityManagementPermissions.ViewLocations))
            {
                sitesAndFacilitiesMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Locations_Content)
                    {
                        Id = ModuleNames.SitesAndFacilitiesLocations,
                        RightContent = GetImageSource(IconResources.Location_Edit)
                    });
            }

            if (_verifyAccessPermissionService.HasPermission(SiteFacilityManagementPermissions.ConfigureSiteFacilityManagement))
            {
                sitesAndFacilitiesMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Configuration_Content)
                    {
                        Id = ModuleNames.SitesAndFacilitiesConfiguration,
                        RightContent = GetImageSource(IconResources.Settings2)
                    });
            }

            // Dropped when the user holds none of the four site and facility permissions.
            if (sitesAndFacilitiesMenuItem?.Items?.Count > 0)
            {
                itemModels?.Add(sitesAndFacilitiesMenuItem);
            }

            // Data exchange is a single top-level entry rather than a group. Its own view
            // permission controls it, and it sits in the alternate placement like the groups.
            if (_verifyAccessPermissionService.HasPermission(DataExchangePermissions.ViewConfiguration))
            {
                itemModels?.Add(new NavigationItemModel(StringResources.ProvideModuleMenuItemsService_SubMenu_DataExchange_Content)
                                {
                                    Id = ModuleNames.DataExchangeConfiguration,
                                    IsAlternatePlacementItem = true,
                                    Glyph = GetImageSource(IconResources.Data_Exchange)
                                });
            }

            // Personal settings has no permission check, so the returned list always contains at
            // least this one entry, even for a user with no permissions.
            itemModels?.Add(new NavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationMenu_PersonalSettings_Content)
                            {
                                Id = ModuleNames.PersonalSettings,
                                IsAlternatePlacementItem = true,
                                Glyph = GetImageSource(IconResources.Settings)
                            });

            // The system-configuration group gets its children from two permission families:
            // system configuration and audit trail.
            var systemConfigurationMenuItem =
                new SubMenuItemModel(StringResources.ProvideModuleMenuItemsService_SubMenu_SystemConfiguration_Content)
                {
                    IsStandaloneSelection = true,
                    IsAlternatePlacementItem = true,
                    Glyph = GetImageSource(IconResources.Settings),
                    MoreButtonVisibilityMode = HamburgerSubMenuMoreButtonVisibility.Invisible
                };
            // Either the view or the edit permission unlocks both the Common and the Report
            // entries. A user holding both permissions still gets each entry only once.
            if (_verifyAccessPermissionService.HasPermission(SystemConfigurationPermissions.ViewConfiguration) ||
                _verifyAccessPermissionService.HasPermission(SystemConfigurationPermissions.EditConfiguration))
            {
                systemConfigurationMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_Common_Content)
                    {
                        Id = ModuleNames.SystemConfigurationCommon,
                        RightContent = GetImageSource(IconResources.Settings2)
                    });

                systemConfigurationMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_Report_Content)
                    {
                        Id = ModuleNames.SystemConfigurationReport,
                        RightContent = GetImageSource(IconResources.Settings2)
                    });

                // The Feature entry also requires SupportFeatureSetup to be true in the system
                // information, which a second Get call reads here. A null capabilities object
                // counts as unsupported.
                if (_applicationInformationService.Get().SystemConfigurationCapabilities?.SupportFeatureSetup ?? false)
                {
                    systemConfigurationMenuItem?.Items?.Add(
                        new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_Feature_Content)
                        {
                            Id = ModuleNames.SystemConfigurationFeature,
                            RightContent = GetImageSource(IconResources.Settings2)
                        });
                }
            }

            // The audit-trail configuration entry is gated on its own. The group can therefore
            // appear with this as its only child when neither system-configuration permission is
            // held.
            if (_verifyAccessPermissionService.HasPermission(AuditTrailPermissions.EditAuditTrailConfiguration))
            {
                systemConfigurationMenuItem?.Items?.Add(
                    new SubMenuNavigationItemModel(StringResources.ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_AuditTrail_Content)
                    {
                        Id = ModuleNames.SystemConfigurationAuditTrail,
                        RightContent = GetImageSource(IconResources.Settings2)
                    });
            }

            // As with the other groups, the group is attached only if it has at least one child.
            if (systemConfigurationMenuItem?.Items?.Count > 0)
            {
                itemModels?.Add(systemConfigurationMenuItem);
            }

            // The caller receives the list built above, typed as IEnumerable, with items in the
            // order they were added.
            return itemModels ?? [];
        }

        /// <summary>
        ///     Gets the bottom bar menu items defined in ANNA.
        /// </summary>
        /// <returns>Returns an <see cref="IEnumerable{IHamburgerMenuBottomBarItemViewModel}" /> of the bottom bar menu items defines in ANNA.</returns>
        public IEnumerable<IHamburgerMenuBottomBarItemViewModel> GetBottomBarItems()
        {
            // A new list is built on every call. The bottom bar does not depend on permissions or
            // configuration.
            List<IHamburgerMenuBottomBarItemViewModel> itemModels = [];

            // Adds Messages, About and Help in that order. Messages is the only badge item, and
            // its BadgeContent starts out null. Messages is also the only bottom-bar item with
            // IsAlternatePlacementItem set to true.
            itemModels.AddRange(new[]
            {
                new BadgeBottomBarNavigationItemModel(ModuleNames.Messages)
                {
                    Glyph = GetImageSource(IconResources.message),
                    IsAlternatePlacementItem = true,
                    BadgeContent = null,
                    ToolTip = StringResources.ProvideModuleMenuItemsService_NavigationMenu_Messages_ToolTip
                },
                new BottomBarNavigationItemModel(ModuleNames.About)
                {
                    Glyph = GetImageSource(IconResources.information_32),
                    IsAlternatePlacementItem = false,
                    ToolTip = StringResources.ProvideModuleMenuItemsService_NavigationMenu_About_ToolTip
                },
                new BottomBarNavigationItemModel(ModuleNames.Help)
                {
                    Glyph = GetImageSource(IconResources.reading_32),
                    IsAlternatePlacementItem = false,
                    ToolTip = StringResources.ProvideModuleMenuItemsService_NavigationMenu_UserManual_ToolTip
                }
            });

            // Always returns exactly three items.
            return itemModels;
        }

        #endregion

        #region IProvideDeviceNavigationItemModelCreationService Members

        /// <inheritdoc />
        public DeviceNavigationItemModel CreateDeviceNavigationItemModel(ImageSource glyph, object content, object rightContent)
        {
            // The Id is always ConnectedDevice, so every item created here opens the
            // connected-device information view mapped to that name, whatever device it
            // represents. The glyph, content and right content are passed through as given,
            // including null.
            return new DeviceNavigationItemModel(content)
                   {
                       Id = ModuleNames.ConnectedDevice,
                       Glyph = glyph,
                       RightContent = rightContent
                   };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shared by every method that sets a glyph or right content. A GetMenuItems call converts
        /// every icon it uses again, including icons of groups that are later dropped.
        /// </summary>
        private ImageSource GetImageSource(Bitmap icon)
        {
            // Asks the converter for an ImageSource, with no converter parameter and the invariant
            // culture. The explicit cast throws InvalidCastException if the converter returns an
            // object of another type. A null result passes through the cast as null.
            return (ImageSource)_bitmapToBitmapImageConverter.Convert(icon, typeof(ImageSource), null, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
