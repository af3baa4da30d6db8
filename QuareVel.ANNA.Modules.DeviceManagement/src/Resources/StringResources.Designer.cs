namespace QuareVel.ANNA.Modules.DeviceManagement.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ANNA.Modules.DeviceManagement.Resources.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcennachschlagevorgänge, die diese stark typisierte Ressourcenklasse verwenden.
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
        
        public static string Abr_30db_ComboBox_Item {
            get {
                return ResourceManager.GetString("Abr_30db_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Abr_35db_ComboBox_Item {
            get {
                return ResourceManager.GetString("Abr_35db_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Abr_35dbNa_ComboBox_Item {
            get {
                return ResourceManager.GetString("Abr_35dbNa_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Abr_40db_ComboBox_Item {
            get {
                return ResourceManager.GetString("Abr_40db_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Abr_45db_ComboBox_Item {
            get {
                return ResourceManager.GetString("Abr_45db_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Abr_Abr_RibbonPageGroup_Caption {
            get {
                return ResourceManager.GetString("Abr_Abr_RibbonPageGroup_Caption", resourceCulture);
            }
        }
        
        public static string Abr_AbrConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Abr_AbrConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Abr_AbrLevel_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Abr_AbrLevel_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Abr_AbrPresetInformation_AbrPresetDetailsGroup {
            get {
                return ResourceManager.GetString("Abr_AbrPresetInformation_AbrPresetDetailsGroup", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_AgeGroup_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_AgeGroup_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_AutoStart_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_AutoStart_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_AutoStart_No {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_AutoStart_No", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_AutoStart_Yes {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_AutoStart_Yes", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_DeleteAbr_Button_Tooltip {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_DeleteAbr_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_MainsFrequencyConfiguration_Auto {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_MainsFrequencyConfiguration_Auto", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_MainsFrequencyConfiguration_Fifty_Hz {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_MainsFrequencyConfiguration_Fifty_Hz", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_MainsFrequencyConfiguration_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_MainsFrequencyConfiguration_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_MainsFrequencyConfiguration_Sixty_Hz {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_MainsFrequencyConfiguration_Sixty_Hz", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_StimulusDuringPause_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_StimulusDuringPause_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_StimulusDuringPause_No {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_StimulusDuringPause_No", resourceCulture);
            }
        }
        
        public static string Abr_AbrTemplate_StimulusDuringPause_Yes {
            get {
                return ResourceManager.GetString("Abr_AbrTemplate_StimulusDuringPause_Yes", resourceCulture);
            }
        }
        
        public static string Abr_AgeGroup_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Abr_AgeGroup_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Abr_DeleteAbrPreset_MessageBox_Title {
            get {
                return ResourceManager.GetString("Abr_DeleteAbrPreset_MessageBox_Title", resourceCulture);
            }
        }
        
        public static string Abr_Description_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Abr_Description_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Abr_GridControlColumn_AgeGroup_GridColumn_Header {
            get {
                return ResourceManager.GetString("Abr_GridControlColumn_AgeGroup_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Abr_Name_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Abr_Name_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Abr_NewAbr_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Abr_NewAbr_BarButtonItem_Content", resourceCulture);
            }
        }
        
        public static string Abr_NoAbrToList_TextBlock_Text {
            get {
                return ResourceManager.GetString("Abr_NoAbrToList_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Abr_TableViewControl_SearchPanelNullText {
            get {
                return ResourceManager.GetString("Abr_TableViewControl_SearchPanelNullText", resourceCulture);
            }
        }
        
        public static string AbrAssr_GridControlColumn_AutoStart_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssr_GridControlColumn_AutoStart_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssr_GridControlColumn_Category_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssr_GridControlColumn_Category_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssr_GridControlColumn_Description_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssr_GridControlColumn_Description_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssr_GridControlColumn_Level_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssr_GridControlColumn_Level_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssr_GridControlColumn_MainsFrequencyConfiguration_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssr_GridControlColumn_MainsFrequencyConfiguration_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssr_GridControlColumn_Name_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssr_GridControlColumn_Name_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssr_GridControlColumn_StimulusDuringPause_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssr_GridControlColumn_StimulusDuringPause_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssrDpoae_AutoStart_LayoutItem_Label {
            get {
                return ResourceManager.GetString("AbrAssrDpoae_AutoStart_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string AbrAssrDpoae_CommonInformation_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("AbrAssrDpoae_CommonInformation_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string AbrAssrDpoae_GridControlColumn_Status_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrAssrDpoae_GridControlColumn_Status_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrAssrDpoae_MainsFrequencyConfiguration_LayoutItem_Label {
            get {
                return ResourceManager.GetString("AbrAssrDpoae_MainsFrequencyConfiguration_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string AbrAssrDpoae_Status_LayoutItem_Label {
            get {
                return ResourceManager.GetString("AbrAssrDpoae_Status_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string AbrAssrDpoae_StimulusDuringPause_LayoutItem_Label {
            get {
                return ResourceManager.GetString("AbrAssrDpoae_StimulusDuringPause_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string AbrDpoae_AbrDpoaeTemplate_Status_Active {
            get {
                return ResourceManager.GetString("AbrDpoae_AbrDpoaeTemplate_Status_Active", resourceCulture);
            }
        }
        
        public static string AbrDpoae_AbrDpoaeTemplate_Status_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("AbrDpoae_AbrDpoaeTemplate_Status_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string AbrDpoae_Basic_ComboBox_Item {
            get {
                return ResourceManager.GetString("AbrDpoae_Basic_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string AbrDpoae_Enhanced_ComboBox_Item {
            get {
                return ResourceManager.GetString("AbrDpoae_Enhanced_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string AbrDpoae_GridControlColumn_DeviceType_GridColumn_Header {
            get {
                return ResourceManager.GetString("AbrDpoae_GridControlColumn_DeviceType_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB {
            get {
                return ResourceManager.GetString("AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB", resourceCulture);
            }
        }
        
        public static string Aeps_AepsConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Aeps_AepsConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Aeps_AssrPresetInformation_AssrPresetDetailsGroup {
            get {
                return ResourceManager.GetString("Aeps_AssrPresetInformation_AssrPresetDetailsGroup", resourceCulture);
            }
        }
        
        public static string Aeps_Description_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Aeps_Description_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Aeps_GridControlColumn_Level_GridColumn_Header {
            get {
                return ResourceManager.GetString("Aeps_GridControlColumn_Level_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Aeps_Name_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Aeps_Name_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Aeps_NewAeps_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Aeps_NewAeps_BarButtonItem_Content", resourceCulture);
            }
        }
        
        public static string Aeps_NoAepsToList_TextBlock_Text {
            get {
                return ResourceManager.GetString("Aeps_NoAepsToList_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Aeps_PassCriterionMaxTestTime_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Aeps_PassCriterionMaxTestTime_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Aeps_RibbonPageGroup_Caption {
            get {
                return ResourceManager.GetString("Aeps_RibbonPageGroup_Caption", resourceCulture);
            }
        }
        
        public static string Aeps_TableViewControl_SearchPanelNullText {
            get {
                return ResourceManager.GetString("Aeps_TableViewControl_SearchPanelNullText", resourceCulture);
            }
        }
        
        public static string AepsAssr_GridControlColumn_MeasuringTime_GridColumn_Header {
            get {
                return ResourceManager.GetString("AepsAssr_GridControlColumn_MeasuringTime_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Assr_AssrConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Assr_AssrConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Assr_AssrLevel_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Assr_AssrLevel_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Assr_AssrPresetInformation_AssrPresetDetailsGroup {
            get {
                return ResourceManager.GetString("Assr_AssrPresetInformation_AssrPresetDetailsGroup", resourceCulture);
            }
        }
        
        public static string Assr_AssrTemplate_AutoStart_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Assr_AssrTemplate_AutoStart_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Assr_AssrTemplate_Delete_Button_Tooltip {
            get {
                return ResourceManager.GetString("Assr_AssrTemplate_Delete_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string Assr_AssrTemplate_MainsFrequencyConfiguration_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Assr_AssrTemplate_MainsFrequencyConfiguration_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Assr_AssrTemplate_PassCriterion_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Assr_AssrTemplate_PassCriterion_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Assr_AssrTemplate_Status_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Assr_AssrTemplate_Status_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Assr_AssrTemplate_StimulusDuringPause_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Assr_AssrTemplate_StimulusDuringPause_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Assr_Criterion_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Assr_Criterion_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Assr_Description_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Assr_Description_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Assr_GridControlColumn_Category_GridColumn_Header {
            get {
                return ResourceManager.GetString("Assr_GridControlColumn_Category_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Assr_GridControlColumn_Level_GridColumn_Header {
            get {
                return ResourceManager.GetString("Assr_GridControlColumn_Level_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Assr_GridControlColumn_PassCriterion_GridColumn_Header {
            get {
                return ResourceManager.GetString("Assr_GridControlColumn_PassCriterion_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Assr_MeasuringTime_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Assr_MeasuringTime_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Assr_Name_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Assr_Name_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Assr_NewAssr_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Assr_NewAssr_BarButtonItem_Content", resourceCulture);
            }
        }
        
        public static string Assr_NoAssrToList_TextBlock_Text {
            get {
                return ResourceManager.GetString("Assr_NoAssrToList_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Assr_RibbonPageGroup_Caption {
            get {
                return ResourceManager.GetString("Assr_RibbonPageGroup_Caption", resourceCulture);
            }
        }
        
        public static string Assr_TableViewControl_SearchPanelNullText {
            get {
                return ResourceManager.GetString("Assr_TableViewControl_SearchPanelNullText", resourceCulture);
            }
        }
        
        public static string Boolean_No {
            get {
                return ResourceManager.GetString("Boolean_No", resourceCulture);
            }
        }
        
        public static string Boolean_Yes {
            get {
                return ResourceManager.GetString("Boolean_Yes", resourceCulture);
            }
        }
        
        public static string Category_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Category_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Common_CommonFailure_MessageBox_Text {
            get {
                return ResourceManager.GetString("Common_CommonFailure_MessageBox_Text", resourceCulture);
            }
        }
        
        public static string Common_DeletionFailed_MessageBox_Title {
            get {
                return ResourceManager.GetString("Common_DeletionFailed_MessageBox_Title", resourceCulture);
            }
        }
        
        public static string Common_SaveFailed_MessageBox_Title {
            get {
                return ResourceManager.GetString("Common_SaveFailed_MessageBox_Title", resourceCulture);
            }
        }
        
        public static string CommonSettingsQScreen_Header {
            get {
                return ResourceManager.GetString("CommonSettingsQScreen_Header", resourceCulture);
            }
        }
        
        public static string Device_AbrAutostart_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_AbrAutostart_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_AfterSuccessfulDownload_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_AfterSuccessfulDownload_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_AutostartGreen_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_AutostartGreen_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_AutostartGreenYellow_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_AutostartGreenYellow_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_CalibulationPause_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_CalibulationPause_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_Code_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_Code_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_Common_DataDeletionRule_Label {
            get {
                return ResourceManager.GetString("Device_Common_DataDeletionRule_Label", resourceCulture);
            }
        }
        
        public static string Device_Common_InstrumentDataDeletionRule_AfterSuccessfullDownload {
            get {
                return ResourceManager.GetString("Device_Common_InstrumentDataDeletionRule_AfterSuccessfullDownload", resourceCulture);
            }
        }
        
        public static string Device_Common_InstrumentDataDeletionRule_Manual {
            get {
                return ResourceManager.GetString("Device_Common_InstrumentDataDeletionRule_Manual", resourceCulture);
            }
        }
        
        public static string Device_CommonConfigurationAlgo7i_Tab_Header {
            get {
                return ResourceManager.GetString("Device_CommonConfigurationAlgo7i_Tab_Header", resourceCulture);
            }
        }
        
        public static string Device_Configuration_LayoutGroup_TabHeader {
            get {
                return ResourceManager.GetString("Device_Configuration_LayoutGroup_TabHeader", resourceCulture);
            }
        }
        
        public static string Device_Configuration_Tab_DeviceDetails {
            get {
                return ResourceManager.GetString("Device_Configuration_Tab_DeviceDetails", resourceCulture);
            }
        }
        
        public static string Device_CopyToDevice_Table_ColumnHeader {
            get {
                return ResourceManager.GetString("Device_CopyToDevice_Table_ColumnHeader", resourceCulture);
            }
        }
        
        public static string Device_DataDeletion_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_DataDeletion_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_DataManagementOptions_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Device_DataManagementOptions_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Device_DeleteDevice_MessageBox_Title {
            get {
                return ResourceManager.GetString("Device_DeleteDevice_MessageBox_Title", resourceCulture);
            }
        }
        
        public static string Device_Device_RibbonPageGroup_Caption {
            get {
                return ResourceManager.GetString("Device_Device_RibbonPageGroup_Caption", resourceCulture);
            }
        }
        
        public static string Device_DeviceTemplate_Code_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Device_DeviceTemplate_Code_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Device_DeviceTemplate_DeleteDevice_Button_Tooltip {
            get {
                return ResourceManager.GetString("Device_DeviceTemplate_DeleteDevice_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string Device_DeviceTemplate_LastSeen_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Device_DeviceTemplate_LastSeen_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Device_Disabled_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_Disabled_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_DisplayTimeout_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_DisplayTimeout_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_Enabled_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_Enabled_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_EnergyOptions_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Device_EnergyOptions_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Device_Facilities_LayoutGroup_TabHeader {
            get {
                return ResourceManager.GetString("Device_Facilities_LayoutGroup_TabHeader", resourceCulture);
            }
        }
        
        public static string Device_Facility_Table_ColumnHeader {
            get {
                return ResourceManager.GetString("Device_Facility_Table_ColumnHeader", resourceCulture);
            }
        }
        
        public static string Device_FaciltyAssignment_FacilityListName {
            get {
                return ResourceManager.GetString("Device_FaciltyAssignment_FacilityListName", resourceCulture);
            }
        }
        
        public static string Device_FirmwareVersion_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_FirmwareVersion_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_GridControlColumn_Code_GridColumn_Header {
            get {
                return ResourceManager.GetString("Device_GridControlColumn_Code_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Device_GridControlColumn_LastSeen_GridColumn_Header {
            get {
                return ResourceManager.GetString("Device_GridControlColumn_LastSeen_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Device_GridControlColumn_Name_GridColumn_Header {
            get {
                return ResourceManager.GetString("Device_GridControlColumn_Name_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Device_GridControlColumn_Serial_GridColumn_Header {
            get {
                return ResourceManager.GetString("Device_GridControlColumn_Serial_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Device_HardwareVersion_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_HardwareVersion_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_IndividualSetting_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Device_IndividualSetting_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Device_Language_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_Language_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_LastSeen_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_LastSeen_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_LastUpdated_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_LastUpdated_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_LoginName_Table_ColumnHeader {
            get {
                return ResourceManager.GetString("Device_LoginName_Table_ColumnHeader", resourceCulture);
            }
        }
        
        public static string Device_Manual_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_Manual_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_Min_LayoutItem_LabelAppend {
            get {
                return ResourceManager.GetString("Device_Min_LayoutItem_LabelAppend", resourceCulture);
            }
        }
        
        public static string Device_Name_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_Name_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_NewDevice_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Device_NewDevice_BarButtonItem_Content", resourceCulture);
            }
        }
        
        public static string Device_NoAutostart_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_NoAutostart_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_NoDevicesAvailableMessage {
            get {
                return ResourceManager.GetString("Device_NoDevicesAvailableMessage", resourceCulture);
            }
        }
        
        public static string Device_NoDeviceToList_TextBlock_Text {
            get {
                return ResourceManager.GetString("Device_NoDeviceToList_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Device_PowerTimeout_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_PowerTimeout_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_Refresh_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Device_Refresh_BarButtonItem_Content", resourceCulture);
            }
        }
        
        public static string Device_Serial_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_Serial_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_Site_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_Site_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_SystemInformation_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Device_SystemInformation_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Device_TableViewControl_SearchPanelNullText {
            get {
                return ResourceManager.GetString("Device_TableViewControl_SearchPanelNullText", resourceCulture);
            }
        }
        
        public static string Device_TeoaeProbeFitAssistant_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_TeoaeProbeFitAssistant_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_TestResultTerms_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Device_TestResultTerms_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Device_UseClearNoClearResponse_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_UseClearNoClearResponse_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_UsePassRefer_ComboBox_Item {
            get {
                return ResourceManager.GetString("Device_UsePassRefer_ComboBox_Item", resourceCulture);
            }
        }
        
        public static string Device_UserAssignment_LayoutGroup_TabHeader {
            get {
                return ResourceManager.GetString("Device_UserAssignment_LayoutGroup_TabHeader", resourceCulture);
            }
        }
        
        public static string Device_UserAssignment_UserListName {
            get {
                return ResourceManager.GetString("Device_UserAssignment_UserListName", resourceCulture);
            }
        }
        
        public static string Dpoae_AutoStop_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_AutoStop_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Category_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_Category_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Comma_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Comma_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_Comverter_AllFreqTested_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Comverter_AllFreqTested_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_Comverter_FrequenciesPassOr_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Comverter_FrequenciesPassOr_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_Comverter_L1L2Level_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Comverter_L1L2Level_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_Comverter_PassReferCriterion_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Comverter_PassReferCriterion_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_Comverter_Refer_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Comverter_Refer_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_Comverter_TestStopsWhen_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Comverter_TestStopsWhen_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_DeleteDpoaePreset_MessageBox_Title {
            get {
                return ResourceManager.GetString("Dpoae_DeleteDpoaePreset_MessageBox_Title", resourceCulture);
            }
        }
        
        public static string Dpoae_Description_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_Description_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Dpoae_RibbonPageGroup_Caption {
            get {
                return ResourceManager.GetString("Dpoae_Dpoae_RibbonPageGroup_Caption", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeConfiguration_LayoutGroup_Header {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeConfiguration_LayoutGroup_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaePresetInformation_DpoaePresetDetailsGroup {
            get {
                return ResourceManager.GetString("Dpoae_DpoaePresetInformation_DpoaePresetDetailsGroup", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_AutoStop_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_AutoStop_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_AutoStop_No {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_AutoStop_No", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_AutoStop_Yes {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_AutoStop_Yes", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_DeleteDpoae_Button_Tooltip {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_DeleteDpoae_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_FrequenciesPassCriterion_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_FrequenciesPassCriterion_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_L1Values_Auto {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_L1Values_Auto", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_L1Values_L2Plus10 {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_L1Values_L2Plus10", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_L1Values_L2Plus5 {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_L1Values_L2Plus5", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_L2L1_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_L2L1_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_MinLevel_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_MinLevel_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_MinLevelValues_Minus10 {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_MinLevelValues_Minus10", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_MinLevelValues_Minus15 {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_MinLevelValues_Minus15", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_MinLevelValues_Minus5 {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_MinLevelValues_Minus5", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_MinLevelValues_Off {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_MinLevelValues_Off", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_MinLevelValues_Zero {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_MinLevelValues_Zero", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_Retest_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_Retest_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_Retest_No {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_Retest_No", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_Retest_Yes {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_Retest_Yes", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_Snr_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_Snr_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTemplate_Status_Inactive {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTemplate_Status_Inactive", resourceCulture);
            }
        }
        
        public static string Dpoae_DpoaeTestConfiguration_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_DpoaeTestConfiguration_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Frequencies_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_Frequencies_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Frequencies_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_Frequencies_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_AutoStop_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_AutoStop_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_Category_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_Category_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_Configuration_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_Configuration_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_Description_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_Description_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_Frequencies_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_Frequencies_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_L1_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_L1_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_L2_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_L2_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_MinLevel_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_MinLevel_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_Name_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_Name_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_PassCriterion_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_PassCriterion_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_Retest_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_Retest_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_GridControlColumn_Snr_GridColumn_Header {
            get {
                return ResourceManager.GetString("Dpoae_GridControlColumn_Snr_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string Dpoae_L1_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_L1_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_L2_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_L2_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_MinLevel_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_MinLevel_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Name_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_Name_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_NewDpoae_BarButtonItem_Content {
            get {
                return ResourceManager.GetString("Dpoae_NewDpoae_BarButtonItem_Content", resourceCulture);
            }
        }
        
        public static string Dpoae_NoDpoaeToList_TextBlock_Text {
            get {
                return ResourceManager.GetString("Dpoae_NoDpoaeToList_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string Dpoae_PassCriterion_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_PassCriterion_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Retest_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_Retest_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_Snr_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_Snr_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string Dpoae_TableViewControl_SearchPanelNullText {
            get {
                return ResourceManager.GetString("Dpoae_TableViewControl_SearchPanelNullText", resourceCulture);
            }
        }
        
        public static string Dpoae_TestConfigurationDescription_LayoutItem_Label {
            get {
                return ResourceManager.GetString("Dpoae_TestConfigurationDescription_LayoutItem_Label", resourceCulture);
            }
        }
        
        public static string DpoaeListViewItemModel_UpdatePassCriterionList_Frequencies {
            get {
                return ResourceManager.GetString("DpoaeListViewItemModel_UpdatePassCriterionList_Frequencies", resourceCulture);
            }
        }
        
        public static string DpoaeListViewItemModel_UpdatePassCriterionList_Frequency {
            get {
                return ResourceManager.GetString("DpoaeListViewItemModel_UpdatePassCriterionList_Frequency", resourceCulture);
            }
        }
        
        public static string DpoaeListViewItemModel_UpdatePassCriterionList_Of {
            get {
                return ResourceManager.GetString("DpoaeListViewItemModel_UpdatePassCriterionList_Of", resourceCulture);
            }
        }
        
        public static string DpoaeListViewModel_DpoaeListViewModel_Hz {
            get {
                return ResourceManager.GetString("DpoaeListViewModel_DpoaeListViewModel_Hz", resourceCulture);
            }
        }
        
        public static string OpenSessionConceptType_AssignOpenTestToSessionPatient {
            get {
                return ResourceManager.GetString("OpenSessionConceptType_AssignOpenTestToSessionPatient", resourceCulture);
            }
        }
        
        public static string OpenSessionConceptType_ForceResumeAndAssignOpenTestToPatient {
            get {
                return ResourceManager.GetString("OpenSessionConceptType_ForceResumeAndAssignOpenTestToPatient", resourceCulture);
            }
        }
        
        public static string PatientManagementOptions_Header {
            get {
                return ResourceManager.GetString("PatientManagementOptions_Header", resourceCulture);
            }
        }
    }
}
