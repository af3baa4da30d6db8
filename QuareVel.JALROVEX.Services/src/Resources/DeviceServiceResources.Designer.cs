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
    public class DeviceServiceResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DeviceServiceResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ASAG.Services.Resources.DeviceServiceResources", typeof(DeviceServiceResources).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Please contact your local distributor ähnelt.
        /// </summary>
        public static string Common_ContactDistributer {
            get {
                return ResourceManager.GetString("Common_ContactDistributer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die operation cancelled by user ähnelt.
        /// </summary>
        public static string Common_OperationCancelledByUser {
            get {
                return ResourceManager.GetString("Common_OperationCancelledByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device error rejected the command. ähnelt.
        /// </summary>
        public static string Device_CommonError {
            get {
                return ResourceManager.GetString("Device_CommonError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The connection to the device is not stable. Please repeate the connection process ähnelt.
        /// </summary>
        public static string Device_CommunicationError {
            get {
                return ResourceManager.GetString("Device_CommunicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Somthing went wrong while getting the device flash data statistic. ähnelt.
        /// </summary>
        public static string Device_FlashDataError {
            get {
                return ResourceManager.GetString("Device_FlashDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The test to be downloaded from the device is in progress. ähnelt.
        /// </summary>
        public static string Device_InMeaseringMode {
            get {
                return ResourceManager.GetString("Device_InMeaseringMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Your Data Dock license does not allow to establish a communication with your ASAG device ähnelt.
        /// </summary>
        public static string Device_NoCommunicationLicense {
            get {
                return ResourceManager.GetString("Device_NoCommunicationLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Connecting to the device ähnelt.
        /// </summary>
        public static string Device_WaitsForUserLogin {
            get {
                return ResourceManager.GetString("Device_WaitsForUserLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Flash runtime error ähnelt.
        /// </summary>
        public static string DeviceHealthStatus_FlashRuntimeError {
            get {
                return ResourceManager.GetString("DeviceHealthStatus_FlashRuntimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Incomplete configuration ähnelt.
        /// </summary>
        public static string DeviceHealthStatus_IncompleteConfiguration {
            get {
                return ResourceManager.GetString("DeviceHealthStatus_IncompleteConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string DeviceHealthStatus_Ok {
            get {
                return ResourceManager.GetString("DeviceHealthStatus_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} patients and {1} tests ähnelt.
        /// </summary>
        public static string DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage {
            get {
                return ResourceManager.GetString("DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloaded" +
                        "PatientsAndTestsMessage", resourceCulture);
            }
        }
    }
}
