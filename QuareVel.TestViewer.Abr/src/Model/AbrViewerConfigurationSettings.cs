/*
 * Holds the file names used to store the custom dock layouts of the ABR, quick ECochG and eABR
 * viewers.
 */
namespace QuareVel.TestViewer.Abr.Model
{
    public class AbrViewerConfigurationSettings
    {
        /// <summary>
        /// Sets the default file names; the public setters can replace them later.
        /// </summary>
        public AbrViewerConfigurationSettings()
        {
            AbrViewerLayoutConfigurationSettingFileName = "AbrViewerCustomDockLayout.bin";
            AbrQuickViewerLayoutConfigurationSettingFileName = "AbrQuickECochGViewerCustomDockLayout.bin";
            EAbrViewerLayoutConfigurationSettingFIleName = "EAbrViewerCustomDockLayout.bin";
        }

        public string AbrViewerLayoutConfigurationSettingFileName { get; set; }
        public string AbrQuickViewerLayoutConfigurationSettingFileName { get; set; }
        public string EAbrViewerLayoutConfigurationSettingFIleName { get; set; }
    }
}
