namespace QuareVel.ANNA.UserInterface.IconPacks.QuareVel {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class QuareVelIconPackResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal QuareVelIconPackResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ANNA.UserInterface.IconPacks.QuareVel.QuareVelIconPackResources", typeof(QuareVelIconPackResources).Assembly);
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
        
        public static System.Drawing.Bitmap _Instrument_Solo_32x32 {
            get {
                object obj = ResourceManager.GetObject("_Instrument_Solo_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _Profile_Manage {
            get {
                object obj = ResourceManager.GetObject("_Profile_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _Settings {
            get {
                object obj = ResourceManager.GetObject("_Settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _Site_Manage {
            get {
                object obj = ResourceManager.GetObject("_Site_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap About {
            get {
                object obj = ResourceManager.GetObject("About", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ABR_Config {
            get {
                object obj = ResourceManager.GetObject("ABR_Config", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ABR_Delete {
            get {
                object obj = ResourceManager.GetObject("ABR_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ABR_New {
            get {
                object obj = ResourceManager.GetObject("ABR_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap aEPS_Config {
            get {
                object obj = ResourceManager.GetObject("aEPS_Config", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap aEPS_Delete {
            get {
                object obj = ResourceManager.GetObject("aEPS_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap aEPS_New {
            get {
                object obj = ResourceManager.GetObject("aEPS_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap age_48 {
            get {
                object obj = ResourceManager.GetObject("age_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ASSR_Config {
            get {
                object obj = ResourceManager.GetObject("ASSR_Config", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ASSR_Delete {
            get {
                object obj = ResourceManager.GetObject("ASSR_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ASSR_New {
            get {
                object obj = ResourceManager.GetObject("ASSR_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Audit_Trail {
            get {
                object obj = ResourceManager.GetObject("Audit_Trail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap cancel_48 {
            get {
                object obj = ResourceManager.GetObject("cancel_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap charge_battery_128 {
            get {
                object obj = ResourceManager.GetObject("charge_battery_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap charge_battery_32 {
            get {
                object obj = ResourceManager.GetObject("charge_battery_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap charge_battery_64 {
            get {
                object obj = ResourceManager.GetObject("charge_battery_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Check {
            get {
                object obj = ResourceManager.GetObject("Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Comments {
            get {
                object obj = ResourceManager.GetObject("Comments", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Comments_Delete {
            get {
                object obj = ResourceManager.GetObject("Comments_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Comments_Manage {
            get {
                object obj = ResourceManager.GetObject("Comments_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Comments_New {
            get {
                object obj = ResourceManager.GetObject("Comments_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CompanyLogoZalrorio {
            get {
                object obj = ResourceManager.GetObject("CompanyLogoZalrorio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Exchange {
            get {
                object obj = ResourceManager.GetObject("Data_Exchange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Exchange_Delete {
            get {
                object obj = ResourceManager.GetObject("Data_Exchange_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Exchange_Favorite {
            get {
                object obj = ResourceManager.GetObject("Data_Exchange_Favorite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Exchange_Favorite_Disabled {
            get {
                object obj = ResourceManager.GetObject("Data_Exchange_Favorite_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Exchange_New {
            get {
                object obj = ResourceManager.GetObject("Data_Exchange_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Exchange_Play {
            get {
                object obj = ResourceManager.GetObject("Data_Exchange_Play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap data_exchange_play1 {
            get {
                object obj = ResourceManager.GetObject("data_exchange_play1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Export {
            get {
                object obj = ResourceManager.GetObject("Data_Export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Data_Import {
            get {
                object obj = ResourceManager.GetObject("Data_Import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap download_48 {
            get {
                object obj = ResourceManager.GetObject("download_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap download_encrypted_48 {
            get {
                object obj = ResourceManager.GetObject("download_encrypted_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DPOAE_Config {
            get {
                object obj = ResourceManager.GetObject("DPOAE_Config", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DPOAE_Delete {
            get {
                object obj = ResourceManager.GetObject("DPOAE_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DPOAE_New {
            get {
                object obj = ResourceManager.GetObject("DPOAE_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Ear_Left {
            get {
                object obj = ResourceManager.GetObject("Ear_Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Ear_Right {
            get {
                object obj = ResourceManager.GetObject("Ear_Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap electronics_128 {
            get {
                object obj = ResourceManager.GetObject("electronics_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap electronics_26 {
            get {
                object obj = ResourceManager.GetObject("electronics_26", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap electronics_32 {
            get {
                object obj = ResourceManager.GetObject("electronics_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap electronics_64 {
            get {
                object obj = ResourceManager.GetObject("electronics_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap empty_battery_128 {
            get {
                object obj = ResourceManager.GetObject("empty_battery_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap empty_battery_32 {
            get {
                object obj = ResourceManager.GetObject("empty_battery_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap empty_battery_64 {
            get {
                object obj = ResourceManager.GetObject("empty_battery_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap empty_flag_24 {
            get {
                object obj = ResourceManager.GetObject("empty_flag_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap error {
            get {
                object obj = ResourceManager.GetObject("error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Facility_Delete {
            get {
                object obj = ResourceManager.GetObject("Facility_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Facility_Edit {
            get {
                object obj = ResourceManager.GetObject("Facility_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Facility_Manage {
            get {
                object obj = ResourceManager.GetObject("Facility_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Facility_New {
            get {
                object obj = ResourceManager.GetObject("Facility_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap filled_flag_24 {
            get {
                object obj = ResourceManager.GetObject("filled_flag_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Flag_Green_32 {
            get {
                object obj = ResourceManager.GetObject("Flag_Green_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Flag_Green_To_Yellow_32 {
            get {
                object obj = ResourceManager.GetObject("Flag_Green_To_Yellow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Flag_Yellow_32 {
            get {
                object obj = ResourceManager.GetObject("Flag_Yellow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Flag_Yellow_To_Green_32 {
            get {
                object obj = ResourceManager.GetObject("Flag_Yellow_To_Green_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap flash_deserialized_sucessfully {
            get {
                object obj = ResourceManager.GetObject("flash_deserialized_sucessfully", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap full_battery_128 {
            get {
                object obj = ResourceManager.GetObject("full_battery_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap full_battery_32 {
            get {
                object obj = ResourceManager.GetObject("full_battery_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap full_battery_64 {
            get {
                object obj = ResourceManager.GetObject("full_battery_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap green_flag_24 {
            get {
                object obj = ResourceManager.GetObject("green_flag_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap high_battery_128 {
            get {
                object obj = ResourceManager.GetObject("high_battery_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap high_battery_32 {
            get {
                object obj = ResourceManager.GetObject("high_battery_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap high_battery_64 {
            get {
                object obj = ResourceManager.GetObject("high_battery_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap highspeed {
            get {
                object obj = ResourceManager.GetObject("highspeed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap History {
            get {
                object obj = ResourceManager.GetObject("History", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap History_32 {
            get {
                object obj = ResourceManager.GetObject("History_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap History_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("History_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap History_Plus_32 {
            get {
                object obj = ResourceManager.GetObject("History_Plus_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hourglass_48 {
            get {
                object obj = ResourceManager.GetObject("hourglass_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ImgRefresh_48 {
            get {
                object obj = ResourceManager.GetObject("ImgRefresh_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ImgRefreshBlack_48 {
            get {
                object obj = ResourceManager.GetObject("ImgRefreshBlack_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ImgRefreshGreen_48 {
            get {
                object obj = ResourceManager.GetObject("ImgRefreshGreen_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap info_48 {
            get {
                object obj = ResourceManager.GetObject("info_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap information_32 {
            get {
                object obj = ResourceManager.GetObject("information-32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Instrument_Delete {
            get {
                object obj = ResourceManager.GetObject("Instrument_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Instrument_Edit {
            get {
                object obj = ResourceManager.GetObject("Instrument_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Instrument_Manage {
            get {
                object obj = ResourceManager.GetObject("Instrument_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Instrument_New {
            get {
                object obj = ResourceManager.GetObject("Instrument_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Instrument_Solo_32x32 {
            get {
                object obj = ResourceManager.GetObject("Instrument_Solo_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Instrument_Solo_64x64 {
            get {
                object obj = ResourceManager.GetObject("Instrument_Solo_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Instrument_Sync {
            get {
                object obj = ResourceManager.GetObject("Instrument_Sync", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Lens {
            get {
                object obj = ResourceManager.GetObject("Lens", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Lightning {
            get {
                object obj = ResourceManager.GetObject("Lightning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap link {
            get {
                object obj = ResourceManager.GetObject("link", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap LinkSequence {
            get {
                object obj = ResourceManager.GetObject("LinkSequence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap LinkSequence32 {
            get {
                object obj = ResourceManager.GetObject("LinkSequence32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Location_Delete {
            get {
                object obj = ResourceManager.GetObject("Location_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Location_Edit {
            get {
                object obj = ResourceManager.GetObject("Location_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Location_Manage {
            get {
                object obj = ResourceManager.GetObject("Location_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Location_New {
            get {
                object obj = ResourceManager.GetObject("Location_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap lock_256 {
            get {
                object obj = ResourceManager.GetObject("lock_256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Login_Person {
            get {
                object obj = ResourceManager.GetObject("Login_Person", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap low_battery_128 {
            get {
                object obj = ResourceManager.GetObject("low_battery_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap low_battery_32 {
            get {
                object obj = ResourceManager.GetObject("low_battery_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap low_battery_64 {
            get {
                object obj = ResourceManager.GetObject("low_battery_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Mandatory_Arrow {
            get {
                object obj = ResourceManager.GetObject("Mandatory_Arrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Manufacturer {
            get {
                object obj = ResourceManager.GetObject("Manufacturer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap medium_battery_128 {
            get {
                object obj = ResourceManager.GetObject("medium_battery_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap medium_battery_32 {
            get {
                object obj = ResourceManager.GetObject("medium_battery_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap medium_battery_64 {
            get {
                object obj = ResourceManager.GetObject("medium_battery_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap message {
            get {
                object obj = ResourceManager.GetObject("message", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap new_48 {
            get {
                object obj = ResourceManager.GetObject("new_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap normalspeed {
            get {
                object obj = ResourceManager.GetObject("normalspeed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap notification_48 {
            get {
                object obj = ResourceManager.GetObject("notification_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ok_48 {
            get {
                object obj = ResourceManager.GetObject("ok_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap opened_folder_48 {
            get {
                object obj = ResourceManager.GetObject("opened_folder_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon NorriTia {
            get {
                object obj = ResourceManager.GetObject("NorriTia", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Patient_Delete {
            get {
                object obj = ResourceManager.GetObject("Patient_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Patient_Manage {
            get {
                object obj = ResourceManager.GetObject("Patient_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Patient_New {
            get {
                object obj = ResourceManager.GetObject("Patient_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Patient_Risk_Indicator_BW {
            get {
                object obj = ResourceManager.GetObject("Patient_Risk_Indicator_BW", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Patient32 {
            get {
                object obj = ResourceManager.GetObject("Patient32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap pick_file_24 {
            get {
                object obj = ResourceManager.GetObject("pick_file_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap pick_file_48 {
            get {
                object obj = ResourceManager.GetObject("pick_file_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap power_plug_64 {
            get {
                object obj = ResourceManager.GetObject("power_plug_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap PowerDown {
            get {
                object obj = ResourceManager.GetObject("PowerDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Print_All_Basic {
            get {
                object obj = ResourceManager.GetObject("Print_All_Basic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Print_All_Details {
            get {
                object obj = ResourceManager.GetObject("Print_All_Details", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Print_Test {
            get {
                object obj = ResourceManager.GetObject("Print_Test", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Printer {
            get {
                object obj = ResourceManager.GetObject("Printer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profile_Delete {
            get {
                object obj = ResourceManager.GetObject("Profile_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profile_Edit {
            get {
                object obj = ResourceManager.GetObject("Profile_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profile_Manage {
            get {
                object obj = ResourceManager.GetObject("Profile_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profile_Manage2 {
            get {
                object obj = ResourceManager.GetObject("Profile_Manage2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profile_New {
            get {
                object obj = ResourceManager.GetObject("Profile_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Radio1 {
            get {
                object obj = ResourceManager.GetObject("Radio1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap reading_32 {
            get {
                object obj = ResourceManager.GetObject("reading-32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reset_Settings_32 {
            get {
                object obj = ResourceManager.GetObject("Reset_Settings_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reset_Settings_64 {
            get {
                object obj = ResourceManager.GetObject("Reset_Settings_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Risk {
            get {
                object obj = ResourceManager.GetObject("Risk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Risk_Delete {
            get {
                object obj = ResourceManager.GetObject("Risk_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Risk_Indi_NO {
            get {
                object obj = ResourceManager.GetObject("Risk_Indi_NO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Risk_Indi_Unknown {
            get {
                object obj = ResourceManager.GetObject("Risk_Indi_Unknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Risk_Indi_YES {
            get {
                object obj = ResourceManager.GetObject("Risk_Indi_YES", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Risk_Manage {
            get {
                object obj = ResourceManager.GetObject("Risk_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Risk_New {
            get {
                object obj = ResourceManager.GetObject("Risk_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap safe_48 {
            get {
                object obj = ResourceManager.GetObject("safe_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Settings {
            get {
                object obj = ResourceManager.GetObject("Settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Settings2 {
            get {
                object obj = ResourceManager.GetObject("Settings2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Site_Delete {
            get {
                object obj = ResourceManager.GetObject("Site_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Site_Edit {
            get {
                object obj = ResourceManager.GetObject("Site_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Site_Manage {
            get {
                object obj = ResourceManager.GetObject("Site_Manage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Site_New {
            get {
                object obj = ResourceManager.GetObject("Site_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap skip_48 {
            get {
                object obj = ResourceManager.GetObject("skip_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap spy_48 {
            get {
                object obj = ResourceManager.GetObject("spy_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Statistik32 {
            get {
                object obj = ResourceManager.GetObject("Statistik32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Status_Failed {
            get {
                object obj = ResourceManager.GetObject("Status_Failed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap support_48 {
            get {
                object obj = ResourceManager.GetObject("support_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Switch_User {
            get {
                object obj = ResourceManager.GetObject("Switch_User", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tag_24 {
            get {
                object obj = ResourceManager.GetObject("tag_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Test_ClearResponse {
            get {
                object obj = ResourceManager.GetObject("Test_ClearResponse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Test_Delete {
            get {
                object obj = ResourceManager.GetObject("Test_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Test_Diagnosis {
            get {
                object obj = ResourceManager.GetObject("Test_Diagnosis", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Test_Incomplete {
            get {
                object obj = ResourceManager.GetObject("Test_Incomplete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Test_NoClearResponse {
            get {
                object obj = ResourceManager.GetObject("Test_NoClearResponse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap upload_48 {
            get {
                object obj = ResourceManager.GetObject("upload_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap upload_encrypted_48 {
            get {
                object obj = ResourceManager.GetObject("upload_encrypted_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap User_Delete {
            get {
                object obj = ResourceManager.GetObject("User_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap User_Edit {
            get {
                object obj = ResourceManager.GetObject("User_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap User_New {
            get {
                object obj = ResourceManager.GetObject("User_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap User_Unlock {
            get {
                object obj = ResourceManager.GetObject("User_Unlock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap warning_48 {
            get {
                object obj = ResourceManager.GetObject("warning_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WorkListChangedManually {
            get {
                object obj = ResourceManager.GetObject("WorkListChangedManually", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap yellow_flag_24 {
            get {
                object obj = ResourceManager.GetObject("yellow_flag_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
