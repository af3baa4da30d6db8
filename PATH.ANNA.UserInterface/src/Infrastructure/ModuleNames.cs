/*
 * Holds the fixed string keys that name the application's modules and pages, grouped by area
 * through shared prefixes such as Devices, UsersAndProfiles, SitesAndFacilities and
 * SystemConfiguration. The fields are static readonly rather than const, so their values are read
 * at run time and cannot appear in attribute arguments or switch case labels. Each value spells
 * its field name exactly, except Patients.
 */
namespace QuareVel.ANNA.UserInterface.Infrastructure
{
    public static class ModuleNames
    {
        /// <summary>
        /// The value is the singular "Patient", not the field name, so any code matching on the raw
        /// string must use "Patient".
        /// </summary>
        public static readonly string Patients = "Patient";
        public static readonly string Statistics = "Statistics";
        public static readonly string AuditTrail = "AuditTrail";
        public static readonly string ConnectedDevice = "ConnectedDevice";
        public static readonly string PatientManagementPredefinedComments = "PatientManagementPredefinedComments";
        public static readonly string PatientManagementRiskFactors = "PatientManagementRiskFactors";
        public static readonly string PatientManagementConfiguration = "PatientManagementConfiguration";

        /// <summary>
        /// Device presets are split into one key per test type (ABR, ASSR, AEPs, DPOAE), next to a
        /// key for the device list itself and one for device configuration.
        /// </summary>
        public static readonly string DevicesDevices = "DevicesDevices";
        public static readonly string DevicesAbrPresets = "DevicesAbrPresets";
        public static readonly string DevicesAssrPresets = "DevicesAssrPresets";
        public static readonly string DevicesAepsPresets = "DevicesAepsPresets";
        public static readonly string DevicesDpoaePresets = "DevicesDpoaePresets";
        public static readonly string DevicesConfiguration = "DevicesConfiguration";

        public static readonly string UsersAndProfilesUsers = "UsersAndProfilesUsers";
        public static readonly string UsersAndProfilesProfiles = "UsersAndProfilesProfiles";
        public static readonly string UsersAndProfilesConfiguration = "UsersAndProfilesConfiguration";

        public static readonly string SitesAndFacilitiesSites = "SitesAndFacilitiesSites";
        public static readonly string SitesAndFacilitiesFacilities = "SitesAndFacilitiesFacilities";
        public static readonly string SitesAndFacilitiesLocations = "SitesAndFacilitiesLocations";
        public static readonly string SitesAndFacilitiesConfiguration = "SitesAndFacilitiesConfiguration";

        public static readonly string DataExchangeConfiguration = "DataExchangeConfiguration";

        public static readonly string PersonalSettings = "PersonalSettings";

        public static readonly string SystemConfigurationCommon = "SystemConfigurationCommon";
        public static readonly string SystemConfigurationReport = "SystemConfigurationReport";
        public static readonly string SystemConfigurationFeature = "SystemConfigurationFeature";
        public static readonly string SystemConfigurationAuditTrail = "SystemConfigurationAuditTrail";

        public static readonly string About = "About";

        public static readonly string Help = "Help";

        public static readonly string Messages = "Messages";
    }
}
