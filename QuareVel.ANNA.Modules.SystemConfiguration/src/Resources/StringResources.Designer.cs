namespace QuareVel.ANNA.Modules.SystemConfiguration.Resources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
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
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ANNA.Modules.SystemConfiguration.Resources.StringRes" +
                            "ources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        ///   Recherche une chaîne localisée semblable à Activer/Désactiver.
        /// </summary>
        public static string AuditTrailConfiguration_OptionEnabled {
            get {
                return ResourceManager.GetString("AuditTrailConfiguration_OptionEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Désactiver.
        /// </summary>
        public static string AuditTrailConfiguration_OptionEnabled_Disabled {
            get {
                return ResourceManager.GetString("AuditTrailConfiguration_OptionEnabled_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AuditTrailConfiguration.
        /// </summary>
        public static string AuditTrailConfigurationView_Label_AuditTrailConfiguration {
            get {
                return ResourceManager.GetString("AuditTrailConfigurationView_Label_AuditTrailConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activer le suivi des modification des données.
        /// </summary>
        public static string AuditTrailConfigurationView_Label_AuditTrailEnable {
            get {
                return ResourceManager.GetString("AuditTrailConfigurationView_Label_AuditTrailEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suivi des modication des données de configuration.
        /// </summary>
        public static string AuditTrailConfigurationView_Label_TrackConfigurationData {
            get {
                return ResourceManager.GetString("AuditTrailConfigurationView_Label_TrackConfigurationData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suivi des modification des données de patients et de tests.
        /// </summary>
        public static string AuditTrailConfigurationView_Label_TrackPatientAndTestData {
            get {
                return ResourceManager.GetString("AuditTrailConfigurationView_Label_TrackPatientAndTestData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activer la fonctionnalité de sauvegarde.
        /// </summary>
        public static string Config_ActivateBackupOption {
            get {
                return ResourceManager.GetString("Config_ActivateBackupOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisir le dossier de sauvegarde.
        /// </summary>
        public static string Config_BackupFolder_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_BackupFolder_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmer le démarrage de la sauvegarde.
        /// </summary>
        public static string Config_ConfirmStartBackup_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Config_ConfirmStartBackup_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les modifications entreront officiellement en vigueur lel prochain redémarrage logiciel.
        /// </summary>
        public static string FeatureConfiguration_SaveChange_EffectiveNotification {
            get {
                return ResourceManager.GetString("FeatureConfiguration_SaveChange_EffectiveNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TestModuleConfiguration.
        /// </summary>
        public static string FeatureConfigurationView_TestModuleConfiguration {
            get {
                return ResourceManager.GetString("FeatureConfigurationView_TestModuleConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activé.
        /// </summary>
        public static string FeatureConfigurationViewModel_TestModuleConfiguration_StateActive {
            get {
                return ResourceManager.GetString("FeatureConfigurationViewModel_TestModuleConfiguration_StateActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Désactivé.
        /// </summary>
        public static string FeatureConfigurationViewModel_TestModuleConfiguration_StateInactive {
            get {
                return ResourceManager.GetString("FeatureConfigurationViewModel_TestModuleConfiguration_StateInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse.
        /// </summary>
        public static string ReportConfig_Address_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ReportConfig_Address_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parcourir....
        /// </summary>
        public static string ReportConfig_Browse_Button_Label {
            get {
                return ResourceManager.GetString("ReportConfig_Browse_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher le code à barres dans le bouton &apos;Aperçu&apos; et en en-tête et pied de page du rapport.
        /// </summary>
        public static string ReportConfig_DisplayBarcode_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ReportConfig_DisplayBarcode_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher le code QR en en-tête du rapport.
        /// </summary>
        public static string ReportConfig_DisplayQrcode_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ReportConfig_DisplayQrcode_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Logo de l&apos;hôpital.
        /// </summary>
        public static string ReportConfig_HospitalLogo_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ReportConfig_HospitalLogo_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cinq maximum.
        /// </summary>
        public static string ReportConfig_IncludedPatientTestPhotoComments_Five_ComboBox_Item {
            get {
                return ResourceManager.GetString("ReportConfig_IncludedPatientTestPhotoComments_Five_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Commentaires photos test séances patient inclus dans le rapport.
        /// </summary>
        public static string ReportConfig_IncludedPatientTestPhotoComments_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ReportConfig_IncludedPatientTestPhotoComments_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à aucuns.
        /// </summary>
        public static string ReportConfig_IncludedPatientTestPhotoComments_None_ComboBox_Item {
            get {
                return ResourceManager.GetString("ReportConfig_IncludedPatientTestPhotoComments_None_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un maximum.
        /// </summary>
        public static string ReportConfig_IncludedPatientTestPhotoComments_One_ComboBox_Item {
            get {
                return ResourceManager.GetString("ReportConfig_IncludedPatientTestPhotoComments_One_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Taille de papier utilisée pour l&apos;impression.
        /// </summary>
        public static string ReportConfig_PaperFormat_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ReportConfig_PaperFormat_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toujours afficher.
        /// </summary>
        public static string ReportConfig_PrintPreviewCommentPresence_AlwaysDisplayed_ComboBox_Item {
            get {
                return ResourceManager.GetString("ReportConfig_PrintPreviewCommentPresence_AlwaysDisplayed_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toujours masqué.
        /// </summary>
        public static string ReportConfig_PrintPreviewCommentPresence_AlwaysHidden_ComboBox_Item {
            get {
                return ResourceManager.GetString("ReportConfig_PrintPreviewCommentPresence_AlwaysHidden_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masqué si vides.
        /// </summary>
        public static string ReportConfig_PrintPreviewCommentPresence_HiddenIfEmpty_ComboBox_Item {
            get {
                return ResourceManager.GetString("ReportConfig_PrintPreviewCommentPresence_HiddenIfEmpty_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Affichage de la section des commentaires mise en forme d&apos;un rapport.
        /// </summary>
        public static string ReportConfig_PrintPreviewCommentPresence_LayoutItem_Label {
            get {
                return ResourceManager.GetString("ReportConfig_PrintPreviewCommentPresence_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration rapport.
        /// </summary>
        public static string ReportConfig_ReportConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("ReportConfig_ReportConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Revenir au logo par défaut.
        /// </summary>
        public static string ReportConfig_RestoreDefaultLogo_Button_Label {
            get {
                return ResourceManager.GetString("ReportConfig_RestoreDefaultLogo_Button_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A4.
        /// </summary>
        public static string SystemConfig_A4_ComboBox_Item {
            get {
                return ResourceManager.GetString("SystemConfig_A4_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A5.
        /// </summary>
        public static string SystemConfig_A5_ComboBox_Item {
            get {
                return ResourceManager.GetString("SystemConfig_A5_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisir un dossier de sauvegarde.
        /// </summary>
        public static string SystemConfig_BackupFolder_FolderBrowserDialogService_Description {
            get {
                return ResourceManager.GetString("SystemConfig_BackupFolder_FolderBrowserDialogService_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmer la suppression des données depuis le bouton &apos;Supprimer&apos;.
        /// </summary>
        public static string SystemConfig_ConfirmationOfDeletion_LayoutItem_Label {
            get {
                return ResourceManager.GetString("SystemConfig_ConfirmationOfDeletion_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmer la sauvegarde des données depuis le bouton &apos;Accueil&apos;.
        /// </summary>
        public static string SystemConfig_ConfirmationOfSaving_LayoutItem_Label {
            get {
                return ResourceManager.GetString("SystemConfig_ConfirmationOfSaving_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmations des modifications des données.
        /// </summary>
        public static string SystemConfig_DataConfirmation_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("SystemConfig_DataConfirmation_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher les boîtes de dialogues avant de sauvegarder les modifications dans la section &apos;Gestion des données&apos;.
        /// </summary>
        public static string SystemConfig_DataModificationWarning_LayoutItem_Label {
            get {
                return ResourceManager.GetString("SystemConfig_DataModificationWarning_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Images (*.jpg;*.jpeg;*.png;*.bmp) |*.jpg;*.jpeg;*.png;*.bmp.
        /// </summary>
        public static string SystemConfig_Images_DialogBox_Item {
            get {
                return ResourceManager.GetString("SystemConfig_Images_DialogBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Language système.
        /// </summary>
        public static string SystemConfig_LanguageConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("SystemConfig_LanguageConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lettre.
        /// </summary>
        public static string SystemConfig_Letter_ComboBox_Item {
            get {
                return ResourceManager.GetString("SystemConfig_Letter_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pdf.
        /// </summary>
        public static string SystemConfig_Pdf_ComboBox_Item {
            get {
                return ResourceManager.GetString("SystemConfig_Pdf_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Png.
        /// </summary>
        public static string SystemConfig_Png_ComboBox_Item {
            get {
                return ResourceManager.GetString("SystemConfig_Png_ComboBox_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Language.
        /// </summary>
        public static string SystemConfig_SystemLanguage_LayoutItem_Label {
            get {
                return ResourceManager.GetString("SystemConfig_SystemLanguage_LayoutItem_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauvegarde.
        /// </summary>
        public static string SystemSafety_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("SystemSafety_LayoutGroup_Header", resourceCulture);
            }
        }
    }
}
