/*
 * Builds the fixed set of profile permission categories for this device platform once, at
 * construction, and hands out the same instances on every call. Each category pairs a category id
 * with a list of ProfilePermission objects that carry only an Id; there are eight categories in
 * all. The device-specific permission list is held in its own field and is also placed in the
 * SentieroDevicePermissions category, so both getters expose one shared list.
 */
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.JobManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.Configuration.Contracts.Services;

namespace QuareVel.ProfileManagement.Services.PlatformProfilePermissions;

internal class SentieroApplicationPlatformProfilePermissionCategoriesProviderService : IProvideApplicationPlatformProfilePermissionCategoriesService
{
    /// <summary>
    /// Callers enumerate the categories in the order they are added here. The field is typed
    /// IEnumerable but holds a List built in the constructor and never rebuilt.
    /// </summary>
    private readonly IEnumerable<ProfilePermissionCategory> _profilePermissionCategories;
    /// <summary>
    /// Kept separately so GetDeviceSpecificPermissions can return the platform-specific permissions
    /// without searching the categories. It is the same list instance that is stored in one of the
    /// categories below.
    /// </summary>
    private readonly List<ProfilePermission> _sentieroPermissions;

    /// <summary>
    ///     Initialises a new instance of the
    ///     <see
    ///         cref="SentieroApplicationPlatformProfilePermissionCategoriesProviderService" />
    ///     class.
    /// </summary>
    public SentieroApplicationPlatformProfilePermissionCategoriesProviderService(ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
    {
        // The tracking configuration is loaded once, during construction. A missing
        // TrackingSystemConfigurationId falls back to Signatures.FactoryDefaultSettings.
        var trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;

        // Six device management permissions. Only Id is set on each, which leaves every other
        // ProfilePermission property at its default.
        var device = new List<ProfilePermission>
        {
            new()
            {
                Id = InstrumentManagementPermissions.AddAndEditInstruments
            },
            new()
            {
                Id = InstrumentManagementPermissions.MaintainIndividualDeviceEntities
            },
            new()
            {
                Id = InstrumentManagementPermissions.DeleteInstruments
            },
            new()
            {
                Id = InstrumentManagementPermissions.ResetInstrumentUsers
            },
            new()
            {
                Id = InstrumentManagementPermissions.ConfigureTestModules
            },
            new()
            {
                Id = InstrumentManagementPermissions.ViewInstruments
            }
        };

        // Ten patient and test permissions, including separate entries for deleting patients and
        // for deleting patients without tests.
        var patientTest = new List<ProfilePermission>
        {
            new()
            {
                Id = PatientManagementPermissions.AddPatients
            },
            new()
            {
                Id = PatientManagementPermissions.EditPatients
            },
            new()
            {
                Id = PatientManagementPermissions.MaintainComments
            },
            new()
            {
                Id = PatientManagementPermissions.ConfigurePatientManagement
            },
            new()
            {
                Id = PatientManagementPermissions.DeletePatients
            },
            new()
            {
                Id = PatientManagementPermissions.DeletePatientsWithoutTests
            },
            new()
            {
                Id = PatientManagementPermissions.ReAssignTests
            },
            new()
            {
                Id = PatientManagementPermissions.MaintainRiskIndicators
            },
            new()
            {
                Id = PatientManagementPermissions.ViewPatients
            },
            new()
            {
                Id = PatientManagementPermissions.ModifyTests
            }
        };

        // Ten site and facility permissions: add and edit, delete and view for facilities, sites
        // and locations, plus one to configure the area.
        var siteFacilities = new List<ProfilePermission>
        {
            new()
            {
                Id = SiteFacilityManagementPermissions.AddAndEditFacilities
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.AddAndEditSites
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.AddAndEditLocations
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.ConfigureSiteFacilityManagement
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.DeleteFacilities
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.DeleteSites
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.DeleteLocations
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.ViewFacilities
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.ViewSites
            },
            new()
            {
                Id = SiteFacilityManagementPermissions.ViewLocations
            }
        };

        // Two system configuration permissions, edit and view.
        var systemConfigurations = new List<ProfilePermission>
        {
            new()
            {
                Id = SystemConfigurationPermissions.EditConfiguration
            },
            new()
            {
                Id = SystemConfigurationPermissions.ViewConfiguration
            }
        };

        // Ten permissions specific to this device platform. They are assigned to the field rather
        // than to a local so that the second getter can return them.
        _sentieroPermissions =
        [
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroAddPatients
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroEditPatients
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroDeletePatients
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroDeleteTests
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroEditPatientWithoutTests
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroEditPatientStatus
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroDiagnosePatient
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroEditTestSettings
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroEditSettings
            },
            new ProfilePermission
            {
                Id = SentieroPermissions.SentieroExecuteModemTransfer
            }
        ];

        // Eight user and profile permissions covering add and edit, delete and view for users and
        // profiles, reset of users, and configuration of the area.
        var userProfiles = new List<ProfilePermission>
        {
            new()
            {
                Id = UserProfileManagementPermissions.AddAndEditProfiles
            },
            new()
            {
                Id = UserProfileManagementPermissions.AddAndEditUsers
            },
            new()
            {
                Id = UserProfileManagementPermissions.ConfigureUserProfileManagement
            },
            new()
            {
                Id = UserProfileManagementPermissions.DeleteProfiles
            },
            new()
            {
                Id = UserProfileManagementPermissions.DeleteUsers
            },
            new()
            {
                Id = UserProfileManagementPermissions.ResetUsers
            },
            new()
            {
                Id = UserProfileManagementPermissions.ViewProfiles
            },
            new()
            {
                Id = UserProfileManagementPermissions.ViewUsers
            }
        };

        // Four data exchange permissions. Its ViewConfiguration entry is taken from
        // DataExchangePermissions, not from SystemConfigurationPermissions.
        var dataExchange = new List<ProfilePermission>
        {
            new()
            {
                Id = DataExchangePermissions.AddAndEditDataExchange
            },
            new()
            {
                Id = DataExchangePermissions.DeleteDataExchange
            },
            new()
            {
                Id = DataExchangePermissions.ExecuteDataExchange
            },
            new()
            {
                Id = DataExchangePermissions.ViewConfiguration
            }
        };

        // The job management category holds a single permission.
        var jobManagement = new List<ProfilePermission>
        {
            new()
            {
                Id = JobManagementPermissions.RunMaintenanceJobs
            }
        };

        // Assembles the eight categories, each pairing a category id with one of the lists above.
        // The lists are referenced, not copied, so any change to one of them shows up in its
        // category.
        _profilePermissionCategories = new List<ProfilePermissionCategory>
        {
            new()
            {
                Id = PermissionsCategories.DeviceManagement,
                Permissions = device
            },
            new()
            {
                Id = PermissionsCategories.PatientsAndTests,
                Permissions = patientTest
            },
            new()
            {
                Id = PermissionsCategories.SitesAndFacilities,
                Permissions = siteFacilities
            },
            new()
            {
                Id = PermissionsCategories.SystemConfigurations,
                Permissions = systemConfigurations
            },
            new()
            {
                Id = PermissionsCategories.SentieroDevicePermissions,
                Permissions = _sentieroPermissions
            },
            new()
            {
                Id = PermissionsCategories.UsersAndProfiles,
                Permissions = userProfiles
            },
            new()
            {
                Id = PermissionsCategories.DataExchange,
                Permissions = dataExchange
            },
            new()
            {
                Id = PermissionsCategories.JobManagement,
                Permissions = jobManagement
            }
        };
    }

    /// <summary>
    /// Returns the cached category collection. Every call yields the same instance, so all callers
    /// share it and the lists inside it.
    /// </summary>
    public IEnumerable<ProfilePermissionCategory> GetAll()
    {
        return _profilePermissionCategories;
    }

    /// <summary>
    /// Returns the same list object held by the SentieroDevicePermissions category, with its ten
    /// entries in the order they were built.
    /// </summary>
    public IEnumerable<ProfilePermission> GetDeviceSpecificPermissions()
    {
        return _sentieroPermissions;
    }
}
