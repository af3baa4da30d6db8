namespace QuareVel.JALROVEX.Services.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Wird von der StronglyTypedResourceBuilder-Klasse
    // über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StringResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ASAG.Services.Resources.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device configuration data and the database belong to demo setups of different data store providers. ähnelt.
        /// </summary>
        public static string ApplicationHostVerificationService_DeviceConfigurationFromAnotherDataStoreProvider {
            get {
                return ResourceManager.GetString("ApplicationHostVerificationService_DeviceConfigurationFromAnotherDataStoreProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device configuration data and the database belong to two different PCs with standalone SQLite files. ähnelt.
        /// </summary>
        public static string ApplicationHostVerificationService_DeviceConfigurationFromAnotherPcWithStandaloneDb {
            get {
                return ResourceManager.GetString("ApplicationHostVerificationService_DeviceConfigurationFromAnotherPcWithStandaloneDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device configuration data and the database belong to different installations of {0}. ähnelt.
        /// </summary>
        public static string ApplicationHostVerificationService_DeviceConfigurationFromDifferentInstallation {
            get {
                return ResourceManager.GetString("ApplicationHostVerificationService_DeviceConfigurationFromDifferentInstallation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device configuration data and the database have been configured with different data linking structures by {0}. ähnelt.
        /// </summary>
        public static string ApplicationHostVerificationService_DeviceConfigurationWithDifferentDataLinking {
            get {
                return ResourceManager.GetString("ApplicationHostVerificationService_DeviceConfigurationWithDifferentDataLinking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device is plugged into a PC that has no tracking system configured. The acquired test data will not be recognized by {0}. ähnelt.
        /// </summary>
        public static string ApplicationHostVerificationService_DeviceUsageWithoutConfiguredTrackingSystem {
            get {
                return ResourceManager.GetString("ApplicationHostVerificationService_DeviceUsageWithoutConfiguredTrackingSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device is plugged into a PC that has no tracking system configured. The acquired test data will be transferred to the computer which holds the database: {0}.
        ///Check the user profile of your PC. ähnelt.
        /// </summary>
        public static string ApplicationHostVerificationService_DeviceUsageWithOuterspaceApplication {
            get {
                return ResourceManager.GetString("ApplicationHostVerificationService_DeviceUsageWithOuterspaceApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device configuration data was configured using a different installation of {0}. ähnelt.
        /// </summary>
        public static string ApplicationHostVerificationService_IsNotSameInstallationAsLocal {
            get {
                return ResourceManager.GetString("ApplicationHostVerificationService_IsNotSameInstallationAsLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Switch ON ähnelt.
        /// </summary>
        public static string AsagDeviceSynchronizationService_SwitchDeviceOn {
            get {
                return ResourceManager.GetString("AsagDeviceSynchronizationService_SwitchDeviceOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BONE CONDUCTOR ähnelt.
        /// </summary>
        public static string AsagGenericTransducerType_BoneConductor {
            get {
                return ResourceManager.GetString("AsagGenericTransducerType_BoneConductor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EAR PROBE ähnelt.
        /// </summary>
        public static string AsagGenericTransducerType_EarProbe {
            get {
                return ResourceManager.GetString("AsagGenericTransducerType_EarProbe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HEADPHONE ähnelt.
        /// </summary>
        public static string AsagGenericTransducerType_Headphone {
            get {
                return ResourceManager.GetString("AsagGenericTransducerType_Headphone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die INSERT EAR PHONE ähnelt.
        /// </summary>
        public static string AsagGenericTransducerType_InsertEarPhone {
            get {
                return ResourceManager.GetString("AsagGenericTransducerType_InsertEarPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NOT VALID ähnelt.
        /// </summary>
        public static string AsagGenericTransducerType_NotValid {
            get {
                return ResourceManager.GetString("AsagGenericTransducerType_NotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OTHER ähnelt.
        /// </summary>
        public static string AsagGenericTransducerType_Other {
            get {
                return ResourceManager.GetString("AsagGenericTransducerType_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEAKER ähnelt.
        /// </summary>
        public static string AsagGenericTransducerType_Speaker {
            get {
                return ResourceManager.GetString("AsagGenericTransducerType_Speaker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2 octaves ähnelt.
        /// </summary>
        public static string Common_2_octaves {
            get {
                return ResourceManager.GetString("Common_2_octaves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 3 band ähnelt.
        /// </summary>
        public static string Common_3_band {
            get {
                return ResourceManager.GetString("Common_3_band", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Broadband ähnelt.
        /// </summary>
        public static string Common_Broadband {
            get {
                return ResourceManager.GetString("Common_Broadband", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string Common_Calibration_Ok {
            get {
                return ResourceManager.GetString("Common_Calibration_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Skipped ähnelt.
        /// </summary>
        public static string Common_Calibration_Skipped {
            get {
                return ResourceManager.GetString("Common_Calibration_Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dB ähnelt.
        /// </summary>
        public static string Common_dB {
            get {
                return ResourceManager.GetString("Common_dB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Disabled ähnelt.
        /// </summary>
        public static string Common_Disabled {
            get {
                return ResourceManager.GetString("Common_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enabled ähnelt.
        /// </summary>
        public static string Common_Enabled {
            get {
                return ResourceManager.GetString("Common_Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1/2 octave ähnelt.
        /// </summary>
        public static string Common_half_octave {
            get {
                return ResourceManager.GetString("Common_half_octave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die N/A ähnelt.
        /// </summary>
        public static string Common_NotApplicable {
            get {
                return ResourceManager.GetString("Common_NotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1/1 octave ähnelt.
        /// </summary>
        public static string Common_octave {
            get {
                return ResourceManager.GetString("Common_octave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Checking firmware update availability
        ///Do not disconnect the device. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_CheckingFirmwareUpdate_DoNotDisconnectDevice {
            get {
                return ResourceManager.GetString("DeviceSynchronization_CheckingFirmwareUpdate_DoNotDisconnectDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device is configured with configuration data which is not managed by this installation. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_ConfigurationDataManagedRemotely {
            get {
                return ResourceManager.GetString("DeviceSynchronization_ConfigurationDataManagedRemotely", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Test session download from device failed. The communication with the device is not stable. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_DataDownloadCommunicationFailed {
            get {
                return ResourceManager.GetString("DeviceSynchronization_DataDownloadCommunicationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The firmware update for this device is not managed on this PC. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_FirmwareNotManagedLocally {
            get {
                return ResourceManager.GetString("DeviceSynchronization_FirmwareNotManagedLocally", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Integrating new data
        ///Do not disconnect the device. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_IntegratingData_DoNotDisconnectDevice {
            get {
                return ResourceManager.GetString("DeviceSynchronization_IntegratingData_DoNotDisconnectDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die device synchronization not available ähnelt.
        /// </summary>
        public static string DeviceSynchronization_LocalDataDownloadNotAvailable {
            get {
                return ResourceManager.GetString("DeviceSynchronization_LocalDataDownloadNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Connection to device failed.
        ///- Make sure the device is switched ON and accepting operation commands.
        ///.
        /// </summary>
        public static string DeviceSynchronization_OperationCancelled1 {
            get {
                return ResourceManager.GetString("DeviceSynchronization_OperationCancelled1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die   
        ///- The device is already having an un-managed connection by Platform Software.
        ///- The device is connected to a Hub 
        ///- The license to communicate with the device is not present.
        ///- There is no Server License present for performing this operation. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_OperationCancelled2 {
            get {
                return ResourceManager.GetString("DeviceSynchronization_OperationCancelled2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Preparing configuration to be downloaded to device
        ///Do not disconnect the device. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_PreparingConfiguration_DoNotDisconnectDevice {
            get {
                return ResourceManager.GetString("DeviceSynchronization_PreparingConfiguration_DoNotDisconnectDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device users could not be removed. ähnelt.
        /// </summary>
        public static string DeviceSynchronization_ResetDeviceUsersFailed {
            get {
                return ResourceManager.GetString("DeviceSynchronization_ResetDeviceUsersFailed", resourceCulture);
            }
        }
    }
}
