using QuareVel.Resources;
using QuareVel.ResourceManagement.Contracts.Services;

namespace QuareVel.ResourceManagement.Services
{
    /// <summary>
    /// Class for providing access to static resources.
    /// </summary>
    internal partial class StaticResourceService : IProvideStaticResourcesService
    {
        /// <inheritdoc />
        public string ComponentName_PatientAndTestManagement => StringResources.ComponentName_PatientAndTestManagement;

        /// <inheritdoc />
        public string ComponentName_SiteAndFacilityManagement => StringResources.ComponentNameSiteAndFacilityManagement;

        /// <inheritdoc />
        public string ComponentName_SystemConfiguration => StringResources.ComponentNameSystemConfiguration;

        /// <inheritdoc />
        public string ComponentName_Miscellaneous => StringResources.ComponentNameMiscellaneous;

        /// <inheritdoc />
        public string ComponentName_DataExchangeManagement => StringResources.ComponentNameDataExchangeManagement;

        /// <inheritdoc />
        public string ComponentName_DeviceManagement => StringResources.ComponentNameDeviceManagement;

        /// <inheritdoc />
        public string ComponentName_UserAndProfileManagement => StringResources.ComponentNameUserAndProfileManagement;

        /// <inheritdoc />
        public string ComponentName_PatientManagementConfiguration => StringResources.ComponentNamePatientManagementConfiguration;
    }
}
