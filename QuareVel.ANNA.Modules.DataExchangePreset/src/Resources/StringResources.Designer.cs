namespace QuareVel.ANNA.Modules.DataExchangePreset.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ANNA.Modules.DataExchangePreset.Resources.StringResources", typeof(StringResources).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Verarbeitungsfehler: {0}, {1} ähnelt.
        /// </summary>
        public static string Common_CommonFailure_MessageBox_Text {
            get {
                return ResourceManager.GetString("Common_CommonFailure_MessageBox_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler bei der Löschung ähnelt.
        /// </summary>
        public static string Common_DeletionFailed_MessageBox_Title {
            get {
                return ResourceManager.GetString("Common_DeletionFailed_MessageBox_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim Speichern ähnelt.
        /// </summary>
        public static string Common_SaveFailed_MessageBox_Title {
            get {
                return ResourceManager.GetString("Common_SaveFailed_MessageBox_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} ähnelt.
        /// </summary>
        public static string CommonFolderBrowserDialogErrorMessage {
            get {
                return ResourceManager.GetString("CommonFolderBrowserDialogErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Patienten ähnelt.
        /// </summary>
        public static string Config_AllPatients_ComboBox_Item {
            get {
                return ResourceManager.GetString("Config_AllPatients_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherungsordner ähnelt.
        /// </summary>
        public static string Config_BackupFolder_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_BackupFolder_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Klinikretter-Nr. ähnelt.
        /// </summary>
        public static string Config_BavariaSolronorClinicNumber_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_BavariaSolronorClinicNumber_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Screening-Versuchszeitraum (Tage) ähnelt.
        /// </summary>
        public static string Config_BavariaSolronorScreeningAttemptPeriodDays_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_BavariaSolronorScreeningAttemptPeriodDays_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Max. Zeitraum seit dem letzten Screeningversuch (Tage) ähnelt.
        /// </summary>
        public static string Config_BavariaSolronorScreeningMissedPeriod_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_BavariaSolronorScreeningMissedPeriod_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geänderte Patienten ähnelt.
        /// </summary>
        public static string Config_ChangedPatients_ComboBox_Item {
            get {
                return ResourceManager.GetString("Config_ChangedPatients_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nein ähnelt.
        /// </summary>
        public static string Config_DataExchange_Preset_IsFavorite_No_Text {
            get {
                return ResourceManager.GetString("Config_DataExchange_Preset_IsFavorite_No_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ja ähnelt.
        /// </summary>
        public static string Config_DataExchange_Preset_IsFavorite_Yes_Text {
            get {
                return ResourceManager.GetString("Config_DataExchange_Preset_IsFavorite_Yes_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenaustausch ähnelt.
        /// </summary>
        public static string Config_DataExchange_RibbonPageGroup_Caption {
            get {
                return ResourceManager.GetString("Config_DataExchange_RibbonPageGroup_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschempfehlung ähnelt.
        /// </summary>
        public static string Config_DefaultExportData_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_DefaultExportData_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importordner ähnelt.
        /// </summary>
        public static string Config_DefaultImportFolder_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_DefaultImportFolder_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard-Kennwort (ESP-Benutzer) ähnelt.
        /// </summary>
        public static string Config_DefaultPassword_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_DefaultPassword_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standart-Standort ähnelt.
        /// </summary>
        public static string Config_DefaultSite_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_DefaultSite_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard-Kennwort (ESP-Systemüberwachung) ähnelt.
        /// </summary>
        public static string Config_DefaultUserPassword_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_DefaultUserPassword_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard-Benutzerprofil ähnelt.
        /// </summary>
        public static string Config_DefaultUserProfile_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_DefaultUserProfile_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Voreinstellung löschen ähnelt.
        /// </summary>
        public static string Config_DeleteDataExchangePreset_MessageBox_Title {
            get {
                return ResourceManager.GetString("Config_DeleteDataExchangePreset_MessageBox_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exportdateiattribut ähnelt.
        /// </summary>
        public static string Config_ExportFileAttribute_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_ExportFileAttribute_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exportordner ähnelt.
        /// </summary>
        public static string Config_ExportFolder_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_ExportFolder_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung ähnelt.
        /// </summary>
        public static string Config_GridControlColumn_Description_GridColumn_Header {
            get {
                return ResourceManager.GetString("Config_GridControlColumn_Description_GridColumn_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Favorit ähnelt.
        /// </summary>
        public static string Config_GridControlColumn_IsFavorite_GridColumn_Header {
            get {
                return ResourceManager.GetString("Config_GridControlColumn_IsFavorite_GridColumn_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geändert ähnelt.
        /// </summary>
        public static string Config_GridControlColumn_Modified_GridColumn_Header {
            get {
                return ResourceManager.GetString("Config_GridControlColumn_Modified_GridColumn_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bezeichnung ähnelt.
        /// </summary>
        public static string Config_GridControlColumn_Name_GridColumn_Header {
            get {
                return ResourceManager.GetString("Config_GridControlColumn_Name_GridColumn_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die System ähnelt.
        /// </summary>
        public static string Config_GridControlColumn_System_GridColumn_Header {
            get {
                return ResourceManager.GetString("Config_GridControlColumn_System_GridColumn_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importordner ähnelt.
        /// </summary>
        public static string Config_ImportFolder_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_ImportFolder_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Audble ähnelt.
        /// </summary>
        public static string Config_NewAudblePreset_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Config_NewAudblePreset_BarButtonItem_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Klinikretter ähnelt.
        /// </summary>
        public static string Config_NewBavariaSolronorPreset_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Config_NewBavariaSolronorPreset_BarButtonItem_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ESP ähnelt.
        /// </summary>
        public static string Config_NewEspPreset_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Config_NewEspPreset_BarButtonItem_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HiTrack ähnelt.
        /// </summary>
        public static string Config_NewHiTrackPreset_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Config_NewHiTrackPreset_BarButtonItem_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OZ7 ähnelt.
        /// </summary>
        public static string Config_NewOz7Preset_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Config_NewOz7Preset_BarButtonItem_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Voreinstellung ähnelt.
        /// </summary>
        public static string Config_NewPreset_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Config_NewPreset_BarButtonItem_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nur neue Tests ähnelt.
        /// </summary>
        public static string Config_NewTestsOnly_ComboBox_Item {
            get {
                return ResourceManager.GetString("Config_NewTestsOnly_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die XML ähnelt.
        /// </summary>
        public static string Config_NewXmlPreset_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Config_NewXmlPreset_BarButtonItem_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Voreinstellung vorhanden. Verwenden Sie {0}, um eine zu erstellen ähnelt.
        /// </summary>
        public static string Config_NoPresetToList_TextBlock_Text {
            get {
                return ResourceManager.GetString("Config_NoPresetToList_TextBlock_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Passwortüberprüfung ähnelt.
        /// </summary>
        public static string Config_PasswordVerification_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_PasswordVerification_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Voreinstellungsinformationen ähnelt.
        /// </summary>
        public static string Config_PresetInformation_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Config_PresetInformation_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zu Favoriten hinzufügen ähnelt.
        /// </summary>
        public static string Config_PresetTemplate_AddFavoritePreset_Button_Tooltip {
            get {
                return ResourceManager.GetString("Config_PresetTemplate_AddFavoritePreset_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Voreinstellung löschen ähnelt.
        /// </summary>
        public static string Config_PresetTemplate_DeletePreset_Button_Tooltip {
            get {
                return ResourceManager.GetString("Config_PresetTemplate_DeletePreset_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Voreinstellung ausführen ähnelt.
        /// </summary>
        public static string Config_PresetTemplate_ExecutePreset_Button_Tooltip {
            get {
                return ResourceManager.GetString("Config_PresetTemplate_ExecutePreset_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geändert: ähnelt.
        /// </summary>
        public static string Config_PresetTemplate_Modified_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Config_PresetTemplate_Modified_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aus Favoriten entfernen ähnelt.
        /// </summary>
        public static string Config_PresetTemplate_RemoveFavoritePreset_Button_Tooltip {
            get {
                return ResourceManager.GetString("Config_PresetTemplate_RemoveFavoritePreset_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die System: ähnelt.
        /// </summary>
        public static string Config_PresetTemplate_System_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Config_PresetTemplate_System_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Proxyserveradresse ähnelt.
        /// </summary>
        public static string Config_ProxyServerAddress_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_ProxyServerAddress_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzer ähnelt.
        /// </summary>
        public static string Config_ProxyUser_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_ProxyUser_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzerpasswort ähnelt.
        /// </summary>
        public static string Config_ProxyUserPassword_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_ProxyUserPassword_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standort-URL ähnelt.
        /// </summary>
        public static string Config_S4HRemoteAddress_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_S4HRemoteAddress_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählte Patienten ähnelt.
        /// </summary>
        public static string Config_SelectedPatients_ComboBox_Item {
            get {
                return ResourceManager.GetString("Config_SelectedPatients_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standort ähnelt.
        /// </summary>
        public static string Config_Site_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_Site_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Voroinstellungen durchsuchen ähnelt.
        /// </summary>
        public static string Config_TableViewControl_SearchPanelNullText {
            get {
                return ResourceManager.GetString("Config_TableViewControl_SearchPanelNullText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Proxyserver verwenden ähnelt.
        /// </summary>
        public static string Config_UseAProxyServer_CheckBox_Label {
            get {
                return ResourceManager.GetString("Config_UseAProxyServer_CheckBox_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Audible-Konfiguration ähnelt.
        /// </summary>
        public static string ConfigAudble_AudbleConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigAudble_AudbleConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfiguration ähnelt.
        /// </summary>
        public static string ConfigEsp_EspConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigEsp_EspConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzerkonfiguration ähnelt.
        /// </summary>
        public static string ConfigEsp_EspUserConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigEsp_EspUserConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Proxyserver-Konfiguration ähnelt.
        /// </summary>
        public static string ConfigEsp_ProxyServerConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigEsp_ProxyServerConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Systemsicherheit ähnelt.
        /// </summary>
        public static string ConfigEsp_SystemSafety_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigEsp_SystemSafety_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HiTrack-Exportkonfiguration ähnelt.
        /// </summary>
        public static string ConfigHiTrack_HiTrackExportConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigHiTrack_HiTrackExportConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importkonfiguration ähnelt.
        /// </summary>
        public static string ConfigHiTrack_PickListImportConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigHiTrack_PickListImportConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zu importierende Dateien ähnelt.
        /// </summary>
        public static string ConfigHiTrack_PickListImportConfiguration_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ConfigHiTrack_PickListImportConfiguration_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SOLRONOR-Bavaria-Konfiguration ähnelt.
        /// </summary>
        public static string ConfigSolronorBavaria_SolronorBavariaConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigSolronorBavaria_SolronorBavariaConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfiguration ähnelt.
        /// </summary>
        public static string ConfigOz7_Oz7Configuration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigOz7_Oz7Configuration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exportkonfiguration ähnelt.
        /// </summary>
        public static string ConfigXml_XmlExportConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigXml_XmlExportConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importkonfiguration ähnelt.
        /// </summary>
        public static string ConfigXml_XmlImportConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ConfigXml_XmlImportConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenaustausch-Details ähnelt.
        /// </summary>
        public static string DataExchange_DataExchangeInformation_DataExchangeDetailsGroup {
            get {
                return ResourceManager.GetString("DataExchange_DataExchangeInformation_DataExchangeDetailsGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenexport ähnelt.
        /// </summary>
        public static string DataExchange_ExportDataOption {
            get {
                return ResourceManager.GetString("DataExchange_ExportDataOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenimport ähnelt.
        /// </summary>
        public static string DataExchange_ImportDataOption {
            get {
                return ResourceManager.GetString("DataExchange_ImportDataOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein unvorhersehbarer Fehler aufgetreten ähnelt.
        /// </summary>
        public static string DataExchangePresetListViewModel_ExecutePreset_CommonError {
            get {
                return ResourceManager.GetString("DataExchangePresetListViewModel_ExecutePreset_CommonError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Audble ähnelt.
        /// </summary>
        public static string DataExchangeSystemType_Audble {
            get {
                return ResourceManager.GetString("DataExchangeSystemType_Audble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Klinikretter ähnelt.
        /// </summary>
        public static string DataExchangeSystemType_BavariaSolronor {
            get {
                return ResourceManager.GetString("DataExchangeSystemType_BavariaSolronor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ESP ähnelt.
        /// </summary>
        public static string DataExchangeSystemType_Esp {
            get {
                return ResourceManager.GetString("DataExchangeSystemType_Esp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HiTrack ähnelt.
        /// </summary>
        public static string DataExchangeSystemType_HiTrack {
            get {
                return ResourceManager.GetString("DataExchangeSystemType_HiTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OZ7 ähnelt.
        /// </summary>
        public static string DataExchangeSystemType_Oz7 {
            get {
                return ResourceManager.GetString("DataExchangeSystemType_Oz7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die XML ähnelt.
        /// </summary>
        public static string DataExchangeSystemType_Xml {
            get {
                return ResourceManager.GetString("DataExchangeSystemType_Xml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normal ähnelt.
        /// </summary>
        public static string FileAttribute_Normal {
            get {
                return ResourceManager.GetString("FileAttribute_Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schreibgeschützt ähnelt.
        /// </summary>
        public static string FileAttribute_ReadOnly {
            get {
                return ResourceManager.GetString("FileAttribute_ReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Audiologe ähnelt.
        /// </summary>
        public static string HiTrackImportKind_Audiologists {
            get {
                return ResourceManager.GetString("HiTrackImportKind_Audiologists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Krankenhäuser ähnelt.
        /// </summary>
        public static string HiTrackImportKind_Hospitials {
            get {
                return ResourceManager.GetString("HiTrackImportKind_Hospitials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Säuglingstypen ähnelt.
        /// </summary>
        public static string HiTrackImportKind_NurseryTypes {
            get {
                return ResourceManager.GetString("HiTrackImportKind_NurseryTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Patienten ähnelt.
        /// </summary>
        public static string HiTrackImportKind_Patients {
            get {
                return ResourceManager.GetString("HiTrackImportKind_Patients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pädiater ähnelt.
        /// </summary>
        public static string HiTrackImportKind_Pediatricians {
            get {
                return ResourceManager.GetString("HiTrackImportKind_Pediatricians", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rassentypen ähnelt.
        /// </summary>
        public static string HiTrackImportKind_RaceTypes {
            get {
                return ResourceManager.GetString("HiTrackImportKind_RaceTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorsorgeuntersucher ähnelt.
        /// </summary>
        public static string HiTrackImportKind_Screeners {
            get {
                return ResourceManager.GetString("HiTrackImportKind_Screeners", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Patienten und Tests ähnelt.
        /// </summary>
        public static string Oz7_ExportSelection_AllPatientsAndTests {
            get {
                return ResourceManager.GetString("Oz7_ExportSelection_AllPatientsAndTests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neue Tests ähnelt.
        /// </summary>
        public static string Oz7_ExportSelection_NewTests {
            get {
                return ResourceManager.GetString("Oz7_ExportSelection_NewTests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählte Patienten und Tests ähnelt.
        /// </summary>
        public static string Oz7_ExportSelection_SelectedPatientsAndTests {
            get {
                return ResourceManager.GetString("Oz7_ExportSelection_SelectedPatientsAndTests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein unvorhersehbarer Fehler aufgetreten ähnelt.
        /// </summary>
        public static string OzExport_ErrorMessage_FailureBrowsingExportFolder {
            get {
                return ResourceManager.GetString("OzExport_ErrorMessage_FailureBrowsingExportFolder", resourceCulture);
            }
        }
    }
}
