namespace QuareVel.Resources
{
    /// <summary>
    /// Strongly typed resource class for looking up localized strings.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class StringResources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal StringResources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    var manager = new System.Resources.ResourceManager("QuareVel.Resources.StringResources", typeof(StringResources).Assembly);
                    resourceMan = manager;
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups using this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string ComponentName_PatientAndTestManagement => ResourceManager.GetString("ComponentName_PatientAndTestManagement", resourceCulture);

        internal static string ComponentNameDataExchangeManagement => ResourceManager.GetString("ComponentNameDataExchangeManagement", resourceCulture);

        internal static string ComponentNameDeviceManagement => ResourceManager.GetString("ComponentNameDeviceManagement", resourceCulture);

        internal static string ComponentNameMiscellaneous => ResourceManager.GetString("ComponentNameMiscellaneous", resourceCulture);

        internal static string ComponentNamePatientManagementConfiguration => ResourceManager.GetString("ComponentNamePatientManagementConfiguration", resourceCulture);

        internal static string ComponentNameSiteAndFacilityManagement => ResourceManager.GetString("ComponentNameSiteAndFacilityManagement", resourceCulture);

        internal static string ComponentNameSystemConfiguration => ResourceManager.GetString("ComponentNameSystemConfiguration", resourceCulture);

        internal static string ComponentNameUserAndProfileManagement => ResourceManager.GetString("ComponentNameUserAndProfileManagement", resourceCulture);

        internal static string ProgramDataFolderNotExist => ResourceManager.GetString("ProgramDataFolderNotExist", resourceCulture);

        internal static string ProgramDataFolderUndefined => ResourceManager.GetString("ProgramDataFolderUndefined", resourceCulture);

        internal static string SaveAuditTrailConfigurationSettingsService_NoTablesSkippedMessaged => ResourceManager.GetString("SaveAuditTrailConfigurationSettingsService_NoTablesSkippedMessaged", resourceCulture);
    }
}
