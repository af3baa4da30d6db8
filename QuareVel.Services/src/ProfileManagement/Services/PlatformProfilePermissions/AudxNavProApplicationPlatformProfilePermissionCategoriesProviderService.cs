/*
 * Builds a fixed permission catalog for one application platform: eight categories, each a
 * category id paired with a list of permission Guids. The constructor creates all of it, and this
 * class never changes it afterwards. GetAll hands the whole catalog to callers such as
 * PlatformProfilePermissionProviderService, which flattens it into distinct ids. The
 * platform-specific list has its own field because it is one of the eight categories and is also
 * what GetDeviceSpecificPermissions returns, so both methods hand out the very same list object.
 */
using System.Collections.Generic;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.JobManagement;
using QuareVel.ProfileManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ProfileManagement.Services.PlatformProfilePermissions;

/// <summary>
/// Implements the same contract as the QScreen provider, but has a DataExchange category where that
/// one has AuditTrail, and its platform list holds Sentiero permissions.
/// </summary>
internal class AudxNavProApplicationPlatformProfilePermissionCategoriesProviderService : IProvideApplicationPlatformProfilePermissionCategoriesService
{
    #region - Fields -

    /// <summary>
    /// Declared as IEnumerable but holds a List; GetAll returns this reference itself, not a copy,
    /// so every caller sees the same category objects.
    /// </summary>
    private readonly IEnumerable<ProfilePermissionCategory> _profilePermissionCategories;
    /// <summary>
    /// The other lists are constructor locals, but this one is a field because
    /// GetDeviceSpecificPermissions needs it after construction as well as inside the category
    /// list.
    /// </summary>
    private readonly List<ProfilePermission> _audxProNavigatorPro;

    #endregion

    #region - Constructor -

    /// <summary>
    /// Builds all catalog data eagerly; each instance allocates its own 49 permission objects
    /// across eight lists and keeps them for its whole lifetime.
    /// </summary>
    public AudxNavProApplicationPlatformProfilePermissionCategoriesProviderService()
    {
        // Five instrument permissions; this set has ResetInstrumentUsers where the QScreen catalog
        // has MaintainIndividualDeviceEntities.
        var deviceProfilePermissions =
            new List<ProfilePermission>
            {
                new () { Id = InstrumentManagementPermissions.AddAndEditInstruments },
                new () { Id = InstrumentManagementPermissions.DeleteInstruments },
                new () { Id = InstrumentManagementPermissions.ResetInstrumentUsers },
                new () { Id = InstrumentManagementPermissions.ConfigureTestModules },
                new () { Id = InstrumentManagementPermissions.ViewInstruments },
            };

        // Ten entries; this platform's list ends with ModifyTests, while the QScreen list ends
        // with EditPatientDemographicsLayout instead.
        var patientsAndTestsPermissions =
            new List<ProfilePermission>
            {
                new () { Id = PatientManagementPermissions.AddPatients },
                new () { Id = PatientManagementPermissions.EditPatients },
                new () { Id = PatientManagementPermissions.MaintainComments },
                new () { Id = PatientManagementPermissions.ConfigurePatientManagement },
                new () { Id = PatientManagementPermissions.DeletePatients },
                new () { Id = PatientManagementPermissions.DeletePatientsWithoutTests },
                new () { Id = PatientManagementPermissions.ReAssignTests },
                new () { Id = PatientManagementPermissions.MaintainRiskIndicators },
                new () { Id = PatientManagementPermissions.ViewPatients },
                new () { Id = PatientManagementPermissions.ModifyTests },
            };

        // Ten entries covering facilities, sites and locations, each with add/edit, delete and
        // view, plus one configure permission for the whole area.
        var sitesAndFacilitiesPermissions =
            new List<ProfilePermission>
            {
                new () { Id = SiteFacilityManagementPermissions.AddAndEditFacilities },
                new () { Id = SiteFacilityManagementPermissions.AddAndEditSites },
                new () { Id = SiteFacilityManagementPermissions.AddAndEditLocations },
                new () { Id = SiteFacilityManagementPermissions.ConfigureSiteFacilityManagement },
                new () { Id = SiteFacilityManagementPermissions.DeleteFacilities },
                new () { Id = SiteFacilityManagementPermissions.DeleteSites },
                new () { Id = SiteFacilityManagementPermissions.DeleteLocations },
                new () { Id = SiteFacilityManagementPermissions.ViewFacilities },
                new () { Id = SiteFacilityManagementPermissions.ViewSites },
                new () { Id = SiteFacilityManagementPermissions.ViewLocations }
            };

        // EditConfigurationLayout appears only in this platform's system configuration list, so
        // the catalog has three entries here against two in the QScreen catalog.
        var systemConfigurationsPermissions =
            new List<ProfilePermission>
            {
                new () { Id = SystemConfigurationPermissions.EditConfiguration },
                new () { Id = SystemConfigurationPermissions.ViewConfiguration },
                new () { Id = SystemConfigurationPermissions.EditConfigurationLayout }
            };

        // Eight Sentiero permission ids; the same List instance goes into the BioLogicAuDxNavPro
        // category and is returned by GetDeviceSpecificPermissions, so a change made through one
        // would show in the other.
        _audxProNavigatorPro = new List<ProfilePermission>
        {
            new() { Id = SentieroPermissions.SentieroEditPatients },
            new() { Id = SentieroPermissions.SentieroDeletePatients },
            new() { Id = SentieroPermissions.SentieroDeleteTests },
            new() { Id = SentieroPermissions.SentieroEditPatientStatus },
            new() { Id = SentieroPermissions.SentieroDiagnosePatient },
            new() { Id = SentieroPermissions.SentieroEditTestSettings },
            new() { Id = SentieroPermissions.SentieroEditSettings },
            new() { Id = SentieroPermissions.SentieroExecuteModemTransfer }
        };

        var usersAndProfilesPermissions =
            new List<ProfilePermission>
            {
                new () { Id = UserProfileManagementPermissions.AddAndEditProfiles },
                new () { Id = UserProfileManagementPermissions.AddAndEditUsers },
                new () { Id = UserProfileManagementPermissions.ConfigureUserProfileManagement },
                new () { Id = UserProfileManagementPermissions.DeleteProfiles },
                new () { Id = UserProfileManagementPermissions.DeleteUsers },
                new () { Id = UserProfileManagementPermissions.ResetUsers },
                new () { Id = UserProfileManagementPermissions.ViewProfiles },
                new () { Id = UserProfileManagementPermissions.ViewUsers }
            };

        // This ViewConfiguration comes from DataExchangePermissions, a separate constant from
        // SystemConfigurationPermissions.ViewConfiguration; should both hold the same Guid, the
        // distinct step in PlatformProfilePermissionProviderService would reduce them to one id.
        var dataExchangePermissions =
            new List<ProfilePermission>
            {
                new () { Id = DataExchangePermissions.AddAndEditDataExchange },
                new () { Id = DataExchangePermissions.DeleteDataExchange },
                new () { Id = DataExchangePermissions.ExecuteDataExchange },
                new () { Id = DataExchangePermissions.ViewConfiguration },
            };

        // Holds a single permission, but it still sits in a category of its own so that it is
        // listed in the catalog next to the others.
        var jobManagementPermissions =
            new List<ProfilePermission>
            {
                new () { Id = JobManagementPermissions.RunMaintenanceJobs }
            };

        // GetAll yields the categories in the order of this list, and each category references a
        // list built above rather than a copy of it.
        _profilePermissionCategories =
            new List<ProfilePermissionCategory>
            {
                new ()
                {
                    // Category ids come from the shared PermissionsCategories constants, so
                    // categories that both platforms have carry identical ids on each.
                    Id = PermissionsCategories.DeviceManagement,
                    Permissions = deviceProfilePermissions
                },
                new ()
                {
                    Id = PermissionsCategories.PatientsAndTests,
                    Permissions = patientsAndTestsPermissions
                },
                new ()
                {
                    Id = PermissionsCategories.SitesAndFacilities,
                    Permissions = sitesAndFacilitiesPermissions
                },
                new ()
                {
                    Id = PermissionsCategories.SystemConfigurations,
                    Permissions = systemConfigurationsPermissions
                },
                new ()
                {
                    Id = PermissionsCategories.BioLogicAuDxNavPro,
                    Permissions = _audxProNavigatorPro
                },
                new ()
                {
                    Id = PermissionsCategories.UsersAndProfiles,
                    Permissions = usersAndProfilesPermissions
                },
                new ()
                {
                    Id = PermissionsCategories.DataExchange,
                    Permissions = dataExchangePermissions
                },
                new ()
                {
                    Id = PermissionsCategories.JobManagement,
                    Permissions = jobManagementPermissions
                },
            };
    }

    #endregion

    #region - IProvideApplicationPlatformProfilePermissionCategoriesService Members -

    /// <summary>
    /// Returns the stored catalog with no copying or filtering, so repeated calls give back the
    /// same instance.
    /// </summary>
    public IEnumerable<ProfilePermissionCategory> GetAll()
    {
        return _profilePermissionCategories;
    }

    /// <summary>
    /// Returns only the platform-specific permissions: the same list object that GetAll exposes
    /// under the BioLogicAuDxNavPro category.
    /// </summary>
    public IEnumerable<ProfilePermission> GetDeviceSpecificPermissions()
    {
        return _audxProNavigatorPro;
    }

    #endregion
}
