/*
 * Builds the permission catalog for the QScreen platform: eight categories, each a category id
 * paired with a list of permission Guids. The constructor creates all of it and nothing here
 * changes it afterwards. GetAll exposes the full catalog, which
 * PlatformProfilePermissionProviderService flattens into distinct ids, while
 * GetDeviceSpecificPermissions returns the QScreen list alone. That list is one shared object,
 * both stored as a category and returned directly.
 */
using System.Collections.Generic;
using QuareVel.AuditTrailManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.JobManagement;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ProfileManagement.Services.PlatformProfilePermissions;

/// <summary>
/// Fulfils the same contract as the AudxNavPro provider, but its catalog has an AuditTrail category
/// in place of DataExchange and a platform list of twelve QScreen permissions.
/// </summary>
internal class QScreenApplicationPlatformProfilePermissionCategoriesProviderService : IProvideApplicationPlatformProfilePermissionCategoriesService
{
    #region - Fields -

    /// <summary>
    /// Holds a List behind an IEnumerable type; GetAll returns this reference directly, with no
    /// copy, so all callers share the same category objects.
    /// </summary>
    private readonly IEnumerable<ProfilePermissionCategory> _profilePermissionCategories;
    /// <summary>
    /// Kept as a field because GetDeviceSpecificPermissions needs it after the constructor returns,
    /// in addition to its place in the category list.
    /// </summary>
    private readonly List<ProfilePermission> _qScreenDevicePermissions;

    #endregion

    #region - Constructor -

    /// <summary>
    /// Creates the whole catalog eagerly, 47 permission objects in eight lists, and each instance
    /// keeps its own copy for its lifetime.
    /// </summary>
    public QScreenApplicationPlatformProfilePermissionCategoriesProviderService()
    {
        // Five instrument permissions; MaintainIndividualDeviceEntities appears here, where the
        // AudxNavPro catalog has ResetInstrumentUsers.
        var deviceProfilePermissions =
            new List<ProfilePermission>
            {
                new() { Id = InstrumentManagementPermissions.AddAndEditInstruments },
                new() { Id = InstrumentManagementPermissions.MaintainIndividualDeviceEntities },
                new() { Id = InstrumentManagementPermissions.ConfigureTestModules },
                new() { Id = InstrumentManagementPermissions.DeleteInstruments },
                new() { Id = InstrumentManagementPermissions.ViewInstruments }
            };

        // Ten entries; the last one, EditPatientDemographicsLayout, is what distinguishes this
        // list from the AudxNavPro one, which ends with ModifyTests.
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
                new () { Id = PatientManagementPermissions.EditPatientDemographicsLayout },
            };

        // Seven entries covering only facilities and sites; unlike the AudxNavPro catalog, there
        // are no location permissions at all.
        var sitesAndFacilitiesPermissions =
            new List<ProfilePermission>
            {
                new() { Id = SiteFacilityManagementPermissions.AddAndEditFacilities },
                new() { Id = SiteFacilityManagementPermissions.AddAndEditSites },
                new() { Id = SiteFacilityManagementPermissions.ConfigureSiteFacilityManagement },
                new() { Id = SiteFacilityManagementPermissions.DeleteFacilities },
                new() { Id = SiteFacilityManagementPermissions.DeleteSites },
                new() { Id = SiteFacilityManagementPermissions.ViewFacilities },
                new() { Id = SiteFacilityManagementPermissions.ViewSites }
            };

        // Two entries; EditConfigurationLayout is absent here, while the AudxNavPro catalog
        // includes it.
        var systemConfigurationsPermissions =
            new List<ProfilePermission>
            {
                new() { Id = SystemConfigurationPermissions.EditConfiguration },
                new() { Id = SystemConfigurationPermissions.ViewConfiguration }
            };

        // Twelve QScreen permission ids; the same List instance goes into the
        // QScreenDevicePermissions category and is returned by GetDeviceSpecificPermissions, so
        // one object backs both.
        _qScreenDevicePermissions =
            new List<ProfilePermission>
            {
                new() { Id = QScreenPermissions.QScreenAddPatients },
                new() { Id = QScreenPermissions.QScreenEditPatients },
                new() { Id = QScreenPermissions.QScreenEditPatientWithoutTests },
                new() { Id = QScreenPermissions.QScreenDeletePatients },
                new() { Id = QScreenPermissions.QScreenUseSimplifiedTestViewer },
                new() { Id = QScreenPermissions.QScreenAllowEnhancedScreening },
                new() { Id = QScreenPermissions.QScreenEditSettings },
                new() { Id = QScreenPermissions.QScreenExecuteModemTransfer },
                new() { Id = QScreenPermissions.QScreenEditToDoList },
                new() { Id = QScreenPermissions.QScreenExecuteQuickTests },
                new() { Id = QScreenPermissions.QScreenUsePhotoCamera },
                new() { Id = QScreenPermissions.QScreenUseQrAndBarcodeScanner },
            };

        // Eight entries, the same user and profile set as in the AudxNavPro catalog, so those ids
        // match across both platforms.
        var usersAndProfilesPermissions =
            new List<ProfilePermission>
            {
                new() { Id = UserProfileManagementPermissions.AddAndEditProfiles },
                new() { Id = UserProfileManagementPermissions.AddAndEditUsers },
                new() { Id = UserProfileManagementPermissions.ConfigureUserProfileManagement },
                new() { Id = UserProfileManagementPermissions.DeleteProfiles },
                new() { Id = UserProfileManagementPermissions.DeleteUsers },
                new() { Id = UserProfileManagementPermissions.ResetUsers },
                new() { Id = UserProfileManagementPermissions.ViewProfiles },
                new() { Id = UserProfileManagementPermissions.ViewUsers }
            };

        // Two audit trail permissions, one for viewing and one for editing configuration; this
        // category appears only in the QScreen catalog.
        var auditTrailPermissions =
            new List<ProfilePermission>
            {
                new() { Id = AuditTrailPermissions.ViewAuditTrail },
                new() { Id = AuditTrailPermissions.EditAuditTrailConfiguration }
            };

        // Holds a single permission, placed in its own category so it appears in the catalog next
        // to the other groups.
        var jobManagementPermissions =
            new List<ProfilePermission>
            {
                new () { Id = JobManagementPermissions.RunMaintenanceJobs }
            };

        // GetAll yields categories in this order, and each one references a list built above, not
        // a copy of it.
        _profilePermissionCategories =
            new List<ProfilePermissionCategory>
            {
                new()
                {
                    // Category ids come from the shared PermissionsCategories constants, so
                    // categories present on both platforms keep the same id.
                    Id = PermissionsCategories.DeviceManagement,
                    Permissions = deviceProfilePermissions
                },
                new()
                {
                    Id = PermissionsCategories.PatientsAndTests,
                    Permissions = patientsAndTestsPermissions
                },
                new()
                {
                    Id = PermissionsCategories.SitesAndFacilities,
                    Permissions = sitesAndFacilitiesPermissions
                },
                new()
                {
                    Id = PermissionsCategories.SystemConfigurations,
                    Permissions = systemConfigurationsPermissions
                },
                new()
                {
                    Id = PermissionsCategories.QScreenDevicePermissions,
                    Permissions = _qScreenDevicePermissions
                },
                new()
                {
                    Id = PermissionsCategories.UsersAndProfiles,
                    Permissions = usersAndProfilesPermissions
                },
                new()
                {
                    Id = PermissionsCategories.AuditTrail,
                    Permissions = auditTrailPermissions
                },
                new()
                {
                    Id = PermissionsCategories.JobManagement,
                    Permissions = jobManagementPermissions
                },
            };
    }

    #endregion

    #region - IProvideApplicationPlatformProfilePermissionCategoriesService Members -

    /// <summary>
    /// Returns the stored catalog unchanged, so every call gives back the same instance.
    /// </summary>
    public IEnumerable<ProfilePermissionCategory> GetAll()
    {
        return _profilePermissionCategories;
    }

    /// <summary>
    /// Returns only the twelve QScreen permissions: the same list object that GetAll exposes under
    /// QScreenDevicePermissions.
    /// </summary>
    public IEnumerable<ProfilePermission> GetDeviceSpecificPermissions()
    {
        return _qScreenDevicePermissions;
    }

    #endregion
}
