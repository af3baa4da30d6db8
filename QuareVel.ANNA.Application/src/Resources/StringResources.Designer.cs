namespace QuareVel.ANNA.Application.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StringResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ANNA.Application.Resources.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string _AsagDeviceDataSynchronizationCategory_DeletedDuplicates {
            get {
                return ResourceManager.GetString(" AsagDeviceDataSynchronizationCategory_DeletedDuplicates", resourceCulture);
            }
        }

        public static string _DeviceSynchronizationSummary_DeviceSynchronizationSuccessfully {
            get {
                return ResourceManager.GetString(" DeviceSynchronizationSummary_DeviceSynchronizationSuccessfully", resourceCulture);
            }
        }

        public static string About_Application_DistributedBy {
            get {
                return ResourceManager.GetString("About_Application_DistributedBy", resourceCulture);
            }
        }

        public static string About_Application_Distributer_ArticalNumber {
            get {
                return ResourceManager.GetString("About_Application_Distributer_ArticalNumber", resourceCulture);
            }
        }

        public static string About_Application_Distributer_EMail {
            get {
                return ResourceManager.GetString("About_Application_Distributer_EMail", resourceCulture);
            }
        }

        public static string About_Application_Distributer_Fax {
            get {
                return ResourceManager.GetString("About_Application_Distributer_Fax", resourceCulture);
            }
        }

        public static string About_Application_Distributer_TechnicalContact {
            get {
                return ResourceManager.GetString("About_Application_Distributer_TechnicalContact", resourceCulture);
            }
        }

        public static string About_Application_Distributer_Telephone {
            get {
                return ResourceManager.GetString("About_Application_Distributer_Telephone", resourceCulture);
            }
        }

        public static string About_Application_Distributer_TollFree {
            get {
                return ResourceManager.GetString("About_Application_Distributer_TollFree", resourceCulture);
            }
        }

        public static string About_Application_Distributer_TrademarksHint {
            get {
                return ResourceManager.GetString("About_Application_Distributer_TrademarksHint", resourceCulture);
            }
        }

        public static string About_Application_Manufacturer_ArticleNumber {
            get {
                return ResourceManager.GetString("About_Application_Manufacturer_ArticleNumber", resourceCulture);
            }
        }

        public static string About_Application_Manufacturer_EMail {
            get {
                return ResourceManager.GetString("About_Application_Manufacturer_EMail", resourceCulture);
            }
        }

        public static string About_Application_Manufacturer_Fax {
            get {
                return ResourceManager.GetString("About_Application_Manufacturer_Fax", resourceCulture);
            }
        }

        public static string About_Application_Manufacturer_Telephone {
            get {
                return ResourceManager.GetString("About_Application_Manufacturer_Telephone", resourceCulture);
            }
        }

        public static string Algo3iDeviceDataSynchronizationCategory_CommunicationFail {
            get {
                return ResourceManager.GetString("Algo3iDeviceDataSynchronizationCategory_CommunicationFail", resourceCulture);
            }
        }
        
        public static string Algo3iDeviceDataSynchronizationCategory_ExportNotStarted {
            get {
                return ResourceManager.GetString("Algo3iDeviceDataSynchronizationCategory_ExportNotStarted", resourceCulture);
            }
        }
        
        public static string Algo3iDeviceDataSynchronizationCategory_OperationCancelled {
            get {
                return ResourceManager.GetString("Algo3iDeviceDataSynchronizationCategory_OperationCancelled", resourceCulture);
            }
        }
        
        public static string Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderFailed {
            get {
                return ResourceManager.GetString("Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderFailed", resourceCulture);
            }
        }
        
        public static string Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderInfo {
            get {
                return ResourceManager.GetString("Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderInfo", resourceCulture);
            }
        }
        
        public static string Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderReceived {
            get {
                return ResourceManager.GetString("Algo3iDeviceDataSynchronizationCategory_TransmissionHeaderReceived", resourceCulture);
            }
        }
        
        public static string AppBootstrap_CurrentTrackingSystem_Reinitialization_Continue_MessageBox_Message {
            get {
                return ResourceManager.GetString("AppBootstrap_CurrentTrackingSystem_Reinitialization_Continue_MessageBox_Message", resourceCulture);
            }
        }
        
        public static string AppBootstrap_CurrentTrackingSystem_Reinitialization_Continue_MessageBox_Title {
            get {
                return ResourceManager.GetString("AppBootstrap_CurrentTrackingSystem_Reinitialization_Continue_MessageBox_Title", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithoutSplashscreen_RunTool_ApplicationInitialization {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithoutSplashscreen_RunTool_ApplicationInitialization", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithoutSplashscreen_RunTool_DatabaseCheck {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithoutSplashscreen_RunTool_DatabaseCheck", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithoutSplashscreen_RunTool_DatabaseUpdate {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithoutSplashscreen_RunTool_DatabaseUpdate", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithoutSplashscreen_RunTool_Failed {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithoutSplashscreen_RunTool_Failed", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithoutSplashscreen_RunTool_Finished {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithoutSplashscreen_RunTool_Finished", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithoutSplashscreen_RunTool_RunJob {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithoutSplashscreen_RunTool_RunJob", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithoutSplashscreen_RunTool_Running {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithoutSplashscreen_RunTool_Running", resourceCulture);
            }
        }
        
        public static string AppBootstrap_RunWithSplashscreen_RunUnsuccessful_MessageBox_Text {
            get {
                return ResourceManager.GetString("AppBootstrap_RunWithSplashscreen_RunUnsuccessful_MessageBox_Text", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Setup_ApplicationAlreadyActive {
            get {
                return ResourceManager.GetString("AppBootstrap_Setup_ApplicationAlreadyActive", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_CheckingApplicationTrial {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_CheckingApplicationTrial", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_CheckingDiagnosticMode {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_CheckingDiagnosticMode", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_CheckingInstallationInformation {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_CheckingInstallationInformation", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_CheckingTrackingSystem {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_CheckingTrackingSystem", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_InitialSetUp {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_InitialSetUp", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_PreInitializeDatabase {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_PreInitializeDatabase", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_PreloadingModules {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_PreloadingModules", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_PreloadingTestViewers {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_PreloadingTestViewers", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_RegisteringComponents {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_RegisteringComponents", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_RunLowLevelMaintenanceJobs {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_RunLowLevelMaintenanceJobs", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_SettingUp {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_SettingUp", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_Starting {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_Starting", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_StartingMainWindow {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_StartingMainWindow", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_UpdatingTrackingSystem {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_UpdatingTrackingSystem", resourceCulture);
            }
        }
        
        public static string AppBootstrap_Splashscreen_ValidatingDatabase {
            get {
                return ResourceManager.GetString("AppBootstrap_Splashscreen_ValidatingDatabase", resourceCulture);
            }
        }

        public static string AppClosingCheck_Failure_Text {
            get {
                return ResourceManager.GetString("AppClosingCheck_Failure_Text", resourceCulture);
            }
        }

        public static string Application_Dialog_Error {
            get {
                return ResourceManager.GetString("Application_Dialog_Error", resourceCulture);
            }
        }
        
        public static string Application_Invalid_Database_Synchronization {
            get {
                return ResourceManager.GetString("Application_Invalid_Database_Synchronization", resourceCulture);
            }
        }
        
        public static string Application_StartUpError {
            get {
                return ResourceManager.GetString("Application_StartUpError", resourceCulture);
            }
        }
        
        public static string Application_UnexpectedError {
            get {
                return ResourceManager.GetString("Application_UnexpectedError", resourceCulture);
            }
        }

        public static string ApplicationFailure_DatabaseConnectionLost {
            get {
                return ResourceManager.GetString("ApplicationFailure_DatabaseConnectionLost", resourceCulture);
            }
        }
        
        public static string ApplicationFailure_DialogTitle {
            get {
                return ResourceManager.GetString("ApplicationFailure_DialogTitle", resourceCulture);
            }
        }
        
        public static string ApplicationFailure_GeneralError {
            get {
                return ResourceManager.GetString("ApplicationFailure_GeneralError", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory__NoDataToDownloadOnDevice {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory__NoDataToDownloadOnDevice", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_ClosedMessagePanel {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_ClosedMessagePanel", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CloseMessagePanelFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CloseMessagePanelFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadEmptyRawData {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadEmptyRawData", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadSkipped {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadSkipped", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CommentPhotoUploadExistsOnDeviceFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CommentPhotoUploadExistsOnDeviceFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CommentPhotoUploadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CommentPhotoUploadFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CommentPhotoUploadSkipped {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CommentPhotoUploadSkipped", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownload", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownloadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownloadFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUpload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUpload", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUploadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUploadFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedConfigurationDataUpload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedConfigurationDataUpload", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedConfigurationTransaction {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedConfigurationTransaction", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedConfigurationTransactionFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedConfigurationTransactionFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedDataDownload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedDataDownload", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_CompletedDataDownloadEncrypted {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedDataDownloadEncrypted", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_CompletedDeviceConfiguration {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedDeviceConfiguration", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_CompletedEncryptedConfigurationDataUpload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CompletedEncryptedConfigurationDataUpload", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_ConfigurationDataUploadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_ConfigurationDataUploadFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DatadownloadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DatadownloadFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DataDownloadInfo {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DataDownloadInfo", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeletedFlashRecordIdFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeletedFlashRecordIdFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeletedFlashRecordType {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeletedFlashRecordType", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeletedFlashRecordTypeFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeletedFlashRecordTypeFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeleteDuplicatesFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeleteDuplicatesFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeviceCommandExecutionError {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceCommandExecutionError", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeviceCommunicationError {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceCommunicationError", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeviceFlashDataError {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceFlashDataError", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeviceGeneralError {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceGeneralError", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceTemporarilyNotAvailable {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceTemporarilyNotAvailable", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceUserLoginRequired_Part1 {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceUserLoginRequired_Part1", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DeviceUserLoginRequired_Part2 {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceUserLoginRequired_Part2", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DisplayMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DisplayMessage", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DisplayMessageFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DisplayMessageFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DockingStationBridgeWareUpdateFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DockingStationBridgeWareUpdateFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DockingStationBridgeWareUpdateSuccessfully {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DockingStationBridgeWareUpdateSuccessfully", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DockingStationEpromUpdateFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DockingStationEpromUpdateFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_DockingStationEpromUpdateSuccessfully {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DockingStationEpromUpdateSuccessfully", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_EncryptedConfigurationDataUploadRejected {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_EncryptedConfigurationDataUploadRejected", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_EncryptedDataDownloadRejected_Part1 {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory.EncryptedDataDownloadRejected_Part1", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_EncryptedDataDownloadRejected_Part2 {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_EncryptedDataDownloadRejected_Part2", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FirmwareAdditionalFileChecksumMismatch {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareAdditionalFileChecksumMismatch", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FirmwareAdditionalFileMissing {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareAdditionalFileMissing", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdatedCompletedSuccessfully {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdatedCompletedSuccessfully", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateFirmwareUpdateFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateFirmwareUpdateFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateInfo {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateInfo", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FlashDataDeserializationCompleted {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FlashDataDeserializationCompleted", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_FlashDataDeserializationFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FlashDataDeserializationFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_GarbageCollectorEmptyOrphanFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_GarbageCollectorEmptyOrphanFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_GarbageCollectorFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_GarbageCollectorFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_GargabeCollected {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_GargabeCollected", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_InvalidDeviceLicense {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_InvalidDeviceLicense", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_OperationCancelled {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_OperationCancelled", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_RebootDevice {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_RebootDevice", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_RebootDeviceFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_RebootDeviceFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_ResetDeviceUsersFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_ResetDeviceUsersFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_SetDateTime {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_SetDateTime", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_SetDateTimeFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_SetDateTimeFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_StartConfiguraitonTransactionFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartConfiguraitonTransactionFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_StartConfigurationDataUpload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartConfigurationDataUpload", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_StartConfigurationTransaction {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartConfigurationTransaction", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_StartDataDownload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartDataDownload", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_StartDataDownloadEncrypted {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartDataDownloadEncrypted", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_StartEncryptedConfigurationDataUpload {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartEncryptedConfigurationDataUpload", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_StartingDeviceConfiguration {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartingDeviceConfiguration", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_StartingDownloadUsingConnectionString {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_StartingDownloadUsingConnectionString", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_SwitchedToHighSpeed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_SwitchedToHighSpeed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_SwitchedToNormalSpeed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_SwitchedToNormalSpeed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategory_SwitchOffDevice {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_SwitchOffDevice", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationBridgeWareUpdateSkipped {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationBridgeWareUpdateSkipped", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateSkipped {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateSkipped", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateSuccessfully {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateSuccessfully", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateSkipped {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateSkipped", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateSuccessfully {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateSuccessfully", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateFailed", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateSkipped {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateSkipped", resourceCulture);
            }
        }
        
        public static string AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateSuccessfully {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateSuccessfully", resourceCulture);
            }
        }

        public static string AudbleDataExchangeMessageCategory_ConfigurationMissing {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_ConfigurationMissing", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_ExportDataSelectionInvalid {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_ExportDataSelectionInvalid", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_FailureWhileLoadingExportData {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_FailureWhileLoadingExportData", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_FailureWhileMarkingExportedRecords {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_FailureWhileMarkingExportedRecords", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_FailureWhileWritingExportData {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_FailureWhileWritingExportData", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_GeneralFailureWhileExportingData {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_GeneralFailureWhileExportingData", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_NoPatientTestDataToExport {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_NoPatientTestDataToExport", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_OutputFolderNameInvalid {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_OutputFolderNameInvalid", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_OutputFolderNotExist {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_OutputFolderNotExist", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_PatientWithoutTestExported {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_PatientWithoutTestExported", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_PatientWithTestExported {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_PatientWithTestExported", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_RiskIndicatorDefinitionMissing {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_RiskIndicatorDefinitionMissing", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_RiskIndicatorLoadFailure {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_RiskIndicatorLoadFailure", resourceCulture);
            }
        }

        public static string AudbleDataExchangeMessageCategory_SkippedPatientRiskFactorWithConversionFailure {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_SkippedPatientRiskFactorWithConversionFailure", resourceCulture);
            }
        }

        public static string AudbleDataExchangeMessageCategory_SkippedPatientWithPatientConversionFailure {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_SkippedPatientWithPatientConversionFailure", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_SkippedTestRecordWithConversionFailure {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_SkippedTestRecordWithConversionFailure", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeMessageCategory_SkippedTestRecordWithUnsupportedTestObject {
            get {
                return ResourceManager.GetString("AudbleDataExchangeMessageCategory_SkippedTestRecordWithUnsupportedTestObject", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeSummary_Error {
            get {
                return ResourceManager.GetString("AudbleDataExchangeSummary_Error", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeSummary_Ok {
            get {
                return ResourceManager.GetString("AudbleDataExchangeSummary_Ok", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeSummary_SkippedNoData {
            get {
                return ResourceManager.GetString("AudbleDataExchangeSummary_SkippedNoData", resourceCulture);
            }
        }
        
        public static string AudbleDataExchangeSummary_WithProblems {
            get {
                return ResourceManager.GetString("AudbleDataExchangeSummary_WithProblems", resourceCulture);
            }
        }
        
        public static string AudbleSummary_ExportSelection_AllPatientsAndTests {
            get {
                return ResourceManager.GetString("AudbleSummary_ExportSelection_AllPatientsAndTests", resourceCulture);
            }
        }
        
        public static string AudbleSummary_ExportSelection_ChangedPatientAndTests {
            get {
                return ResourceManager.GetString("AudbleSummary_ExportSelection_ChangedPatientAndTests", resourceCulture);
            }
        }
        
        public static string AudbleSummary_ExportSelection_NewTests {
            get {
                return ResourceManager.GetString("AudbleSummary_ExportSelection_NewTests", resourceCulture);
            }
        }
        
        public static string AudbleSummary_ExportSelection_SelectedPatientsAndTests {
            get {
                return ResourceManager.GetString("AudbleSummary_ExportSelection_SelectedPatientsAndTests", resourceCulture);
            }
        }
        
        public static string AudbleSummary_Label_File {
            get {
                return ResourceManager.GetString("AudbleSummary_Label_File", resourceCulture);
            }
        }

        public static string AudbleSummary_Label_Patients {
            get {
                return ResourceManager.GetString("AudbleSummary_Label_Patients", resourceCulture);
            }
        }
        
        public static string AudbleSummary_Label_Preset {
            get {
                return ResourceManager.GetString("AudbleSummary_Label_Preset", resourceCulture);
            }
        }

        public static string AudbleSummary_Label_Tests {
            get {
                return ResourceManager.GetString("AudbleSummary_Label_Tests", resourceCulture);
            }
        }

        public static string AudbleSummaryConverterService_SummaryOpenFolderCommandDescription {
            get {
                return ResourceManager.GetString("AudbleSummaryConverterService_SummaryOpenFolderCommandDescription", resourceCulture);
            }
        }

        public static string BavariaSolronorDataExchangeMessageCategory_ExportDataSelectionInvalid {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_ExportDataSelectionInvalid", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_FailureCreatingExportFileChecksum {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_FailureCreatingExportFileChecksum", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_FailureWhileCreatingXmlData {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_FailureWhileCreatingXmlData", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_FailureWhileLoadingExportData {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_FailureWhileLoadingExportData", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_FailureWhileMarkingExportedRecords {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_FailureWhileMarkingExportedRecords", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_FailureWritingExportFile {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_FailureWritingExportFile", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_GeneralFailureWhileExportingData {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_GeneralFailureWhileExportingData", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_NoPatientTestDataToExport {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_NoPatientTestDataToExport", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_OutputFolderNameInvalid {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_OutputFolderNameInvalid", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_OutputFolderNotExist {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_OutputFolderNotExist", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientDemographicsChangeNotPossible {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientDemographicsChangeNotPossible", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientDiagnosticTestsNotPossibleToSend {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientDiagnosticTestsNotPossibleToSend", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientExported {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientExported", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientExportedWithIssues {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientExportedWithIssues", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientMissedScreening {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientMissedScreening", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientRejectedScreening {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientRejectedScreening", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientRejectedTracking {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientRejectedTracking", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeMessageCategory_PatientWaitingForScreening {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeMessageCategory_PatientWaitingForScreening", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeSummary_Error {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeSummary_Error", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeSummary_Ok {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeSummary_Ok", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeSummary_SkippedNoData {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeSummary_SkippedNoData", resourceCulture);
            }
        }
        
        public static string BavariaSolronorDataExchangeSummary_WithProblems {
            get {
                return ResourceManager.GetString("BavariaSolronorDataExchangeSummary_WithProblems", resourceCulture);
            }
        }
        
        public static string BavariaSolronorSummary_ExportSelection_AllPatientsAndTests {
            get {
                return ResourceManager.GetString("BavariaSolronorSummary_ExportSelection_AllPatientsAndTests", resourceCulture);
            }
        }
        
        public static string BavariaSolronorSummary_ExportSelection_ChangedPatientAndTests {
            get {
                return ResourceManager.GetString("BavariaSolronorSummary_ExportSelection_ChangedPatientAndTests", resourceCulture);
            }
        }
        
        public static string BavariaSolronorSummary_ExportSelection_NewTests {
            get {
                return ResourceManager.GetString("BavariaSolronorSummary_ExportSelection_NewTests", resourceCulture);
            }
        }
        
        public static string BavariaSolronorSummary_ExportSelection_SelectedPatientsAndTests {
            get {
                return ResourceManager.GetString("BavariaSolronorSummary_ExportSelection_SelectedPatientsAndTests", resourceCulture);
            }
        }
        
        public static string BavariaSolronorSummary_Label_File {
            get {
                return ResourceManager.GetString("BavariaSolronorSummary_Label_File", resourceCulture);
            }
        }
        
        public static string BavariaSolronorSummary_Label_Patients {
            get {
                return ResourceManager.GetString("BavariaSolronorSummary_Label_Patients", resourceCulture);
            }
        }
        
        public static string BavariaSolronorSummary_Label_Tests {
            get {
                return ResourceManager.GetString("BavariaSolronorSummary_Label_Tests", resourceCulture);
            }
        }

        public static string CloseApplicationNotificationNoAdministrativeUsers_Failed {
            get {
                return ResourceManager.GetString("CloseApplicationNotificationNoAdministrativeUsers_Failed", resourceCulture);
            }
        }

        public static string CloseApplicationNotificationUnsendTests_Failed {
            get {
                return ResourceManager.GetString("CloseApplicationNotificationUnsendTests_Failed", resourceCulture);
            }
        }

        public static string CloseVerification_NoActiveAdministrativeUserAccount {
            get {
                return ResourceManager.GetString("CloseVerification_NoActiveAdministrativeUserAccount", resourceCulture);
            }
        }

        public static string DataExchangeDatabaseMessageCategory_FreeTextCommentRecordImportCriticalFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_FreeTextCommentRecordImportCriticalFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_FreeTextCommentRecordImportFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_FreeTextCommentRecordImportFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_ImportedNewFreeTextCommentRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_ImportedNewFreeTextCommentRecord", resourceCulture);
            }
        }

        public static string DataExchangeDatabaseMessageCategory_ImportedNewPatientRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_ImportedNewPatientRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_ImportedNewPatientRiskIndicatorRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_ImportedNewPatientRiskIndicatorRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_ImportedNewPredefinedCommentAssociationsRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_ImportedNewPredefinedCommentAssociationsRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_ImportedNewTestRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_ImportedNewTestRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_NoPatientDataToImport {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_NoPatientDataToImport", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_PatientRecordImportCriticalFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_PatientRecordImportCriticalFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_PatientRecordImportFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_PatientRecordImportFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_PatientRiskIndicatorRecordImportCriticalFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_PatientRiskIndicatorRecordImportCriticalFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_PatientRiskIndicatorRecordImportFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_PatientRiskIndicatorRecordImportFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_PatientsDataRecordsToImport {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_PatientsDataRecordsToImport", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_PredefinedCommentAssociationRecordImportCriticalFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_PredefinedCommentAssociationRecordImportCriticalFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_PredefinedCommentAssociationRecordImportFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_PredefinedCommentAssociationRecordImportFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippedExistingPatientRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippedExistingPatientRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippedExistingTestRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippedExistingTestRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippingExistingFreeTextCommentRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippingExistingFreeTextCommentRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippingExistingPatientRiskIndicatorRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippingExistingPatientRiskIndicatorRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippingExistingPredefinedCommentAssociationMissingPredefinedComment {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippingExistingPredefinedCommentAssociationMissingPredefinedComment", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippingExistingPredefinedCommentRecord {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippingExistingPredefinedCommentRecord", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippingPatientRiskIndicatorRecordMissingPatient {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippingPatientRiskIndicatorRecordMissingPatient", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_SkippingPatientRiskIndicatorRecordMissingRisk {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_SkippingPatientRiskIndicatorRecordMissingRisk", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_TestRecordImportCriticalFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_TestRecordImportCriticalFailure", resourceCulture);
            }
        }
        
        public static string DataExchangeDatabaseMessageCategory_TestRecordImportFailure {
            get {
                return ResourceManager.GetString("DataExchangeDatabaseMessageCategory_TestRecordImportFailure", resourceCulture);
            }
        }

        public static string DataStoreBackup_BackupNowQuestion {
            get {
                return ResourceManager.GetString("DataStoreBackup_BackupNowQuestion", resourceCulture);
            }
        }

        public static string DataStoreBackup_DialogTitle {
            get {
                return ResourceManager.GetString("DataStoreBackup_DialogTitle", resourceCulture);
            }
        }
        
        public static string DataStoreBackup_Failed {
            get {
                return ResourceManager.GetString("DataStoreBackup_Failed", resourceCulture);
            }
        }
        
        public static string DataStoreBackup_Successfully {
            get {
                return ResourceManager.GetString("DataStoreBackup_Successfully", resourceCulture);
            }
        }

        public static string DbLoginWindow_ButtonContent_Clear {
            get {
                return ResourceManager.GetString("DbLoginWindow_ButtonContent_Clear", resourceCulture);
            }
        }

        public static string DbLoginWindows_ButtonContent_Cancel {
            get {
                return ResourceManager.GetString("DbLoginWindows_ButtonContent_Cancel", resourceCulture);
            }
        }
        
        public static string DbLoginWindows_ButtonContent_Login {
            get {
                return ResourceManager.GetString("DbLoginWindows_ButtonContent_Login", resourceCulture);
            }
        }

        public static string DeviceSynchronization_DeviceSyncGlyphItemModel_Template_SynchronizeData_IsNotFromSameConfigurationSource_Synchronize {
            get {
                return ResourceManager.GetString("DeviceSynchronization_DeviceSyncGlyphItemModel_Template_SynchronizeData_IsNotFromSameConfigurationSource_Synchronize", resourceCulture);
            }
        }
        
        public static string DeviceSynchronization_DeviceSyncGlyphItemModel_Template_SynchronizeData_Synchronize {
            get {
                return ResourceManager.GetString("DeviceSynchronization_DeviceSyncGlyphItemModel_Template_SynchronizeData_Synchronize", resourceCulture);
            }
        }
        
        public static string DeviceSynchronization_DeviceSyncGlyphItemModel_Template_SynchronizeData_SyncRejected_PathTrack {
            get {
                return ResourceManager.GetString("DeviceSynchronization_DeviceSyncGlyphItemModel_Template_SynchronizeData_SyncRejected_PathTrack", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchnronizationUrgentFirmwareUpdateAvailablePowerInsufficient {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchnronizationUrgentFirmwareUpdateAvailablePowerInsufficient", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationFailed {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationFailed", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationFailedDeviceTemporarilyNotAvailable {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationFailedDeviceTemporarilyNotAvailable", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationFailedFirmwareUpdate {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationFailedFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationFailedUrgentFirmwareUpdate {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationFailedUrgentFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationFailedUserLoginRequired {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationFailedUserLoginRequired", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationStartDeviceTransmission {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationStartDeviceTransmission", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationSuccessfullyWithWarnings {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationSuccessfullyWithWarnings", resourceCulture);
            }
        }
        
        public static string DeviceSynchronizationSummary_DeviceSynchronizationUrgentFirmwareUpdateFailed {
            get {
                return ResourceManager.GetString("DeviceSynchronizationSummary_DeviceSynchronizationUrgentFirmwareUpdateFailed", resourceCulture);
            }
        }
        
        public static string Esp_DataExchange_Display_Report {
            get {
                return ResourceManager.GetString("Esp_DataExchange_Display_Report", resourceCulture);
            }
        }
        
        public static string Esp_DataExchange_SummaryDescription {
            get {
                return ResourceManager.GetString("Esp_DataExchange_SummaryDescription", resourceCulture);
            }
        }
        
        public static string Esp_DataExchange_SummaryText {
            get {
                return ResourceManager.GetString("Esp_DataExchange_SummaryText", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_ConfigImport {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_ConfigImport", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_ExportTestFailed {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_ExportTestFailed", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_ExportTestSuccessfully {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_ExportTestSuccessfully", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_FacilityImportNameChanged {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_FacilityImportNameChanged", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_FacilityImportSuccessfully {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_FacilityImportSuccessfully", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_FacilityNoRegistrationChanges {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_FacilityNoRegistrationChanges", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_InstrumentExistingDeactivated {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_InstrumentExistingDeactivated", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_InstrumentExistingDeletionSkipped {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_InstrumentExistingDeletionSkipped", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_InstrumentLoadInventoryFailure {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_InstrumentLoadInventoryFailure", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_InstrumentNewDeviceDetected {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_InstrumentNewDeviceDetected", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_InstrumentNoRegistrationChanges {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_InstrumentNoRegistrationChanges", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_RiskImportActiveChanged {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_RiskImportActiveChanged", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_RiskImportNameChanged {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_RiskImportNameChanged", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_RiskImportSuccessfully {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_RiskImportSuccessfully", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserDeactivated {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserDeactivated", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserDeactivationFailure {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserDeactivationFailure", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserImportFailure {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserImportFailure", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserImportNameChanged {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserImportNameChanged", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserImportSuccessfully {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserImportSuccessfully", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserLoadInventoryFailure {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserLoadInventoryFailure", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserNoRegistrationChanges {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserNoRegistrationChanges", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserSkippedDuplicate {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserSkippedDuplicate", resourceCulture);
            }
        }
        
        public static string EspDataExchangeMessageCategory_UserSkippedEmptyId {
            get {
                return ResourceManager.GetString("EspDataExchangeMessageCategory_UserSkippedEmptyId", resourceCulture);
            }
        }

        public static string FixFactoryDefaultEnhancedScreeningPresetsCategory_AffectedPresetsUpdated {
            get {
                return ResourceManager.GetString("FixFactoryDefaultEnhancedScreeningPresetsCategory_AffectedPresetsUpdated", resourceCulture);
            }
        }
        
        public static string FixFactoryDefaultEnhancedScreeningPresetsCategory_NoPresetsAffected {
            get {
                return ResourceManager.GetString("FixFactoryDefaultEnhancedScreeningPresetsCategory_NoPresetsAffected", resourceCulture);
            }
        }
        
        public static string FixFactoryDefaultEnhancedScreeningPresetsSummary_Failed {
            get {
                return ResourceManager.GetString("FixFactoryDefaultEnhancedScreeningPresetsSummary_Failed", resourceCulture);
            }
        }
        
        public static string FixFactoryDefaultEnhancedScreeningPresetsSummary_JobTitleText {
            get {
                return ResourceManager.GetString("FixFactoryDefaultEnhancedScreeningPresetsSummary_JobTitleText", resourceCulture);
            }
        }
        
        public static string FixFactoryDefaultEnhancedScreeningPresetsSummary_Skipped {
            get {
                return ResourceManager.GetString("FixFactoryDefaultEnhancedScreeningPresetsSummary_Skipped", resourceCulture);
            }
        }
        
        public static string FixFactoryDefaultEnhancedScreeningPresetsSummary_Successfully {
            get {
                return ResourceManager.GetString("FixFactoryDefaultEnhancedScreeningPresetsSummary_Successfully", resourceCulture);
            }
        }

        public static string FriendlyReminder_DialogTitle {
            get {
                return ResourceManager.GetString("FriendlyReminder_DialogTitle", resourceCulture);
            }
        }

        public static string HiTrack_DataExchange_SummaryDescription {
            get {
                return ResourceManager.GetString("HiTrack_DataExchange_SummaryDescription", resourceCulture);
            }
        }
        
        public static string HiTrack_DataExchange_SummaryText {
            get {
                return ResourceManager.GetString("HiTrack_DataExchange_SummaryText", resourceCulture);
            }
        }
        
        public static string Issue26563MessageCategory_AffectedPatientsUpdated {
            get {
                return ResourceManager.GetString("Issue26563MessageCategory_AffectedPatientsUpdated", resourceCulture);
            }
        }
        
        public static string Issue26563MessageCategory_AuditTrailNotification {
            get {
                return ResourceManager.GetString("Issue26563MessageCategory_AuditTrailNotification", resourceCulture);
            }
        }
        
        public static string Issue26563MessageCategory_NoPatientsAffected {
            get {
                return ResourceManager.GetString("Issue26563MessageCategory_NoPatientsAffected", resourceCulture);
            }
        }
        
        public static string Issue26563MessageCategory_TrackingExportNotification {
            get {
                return ResourceManager.GetString("Issue26563MessageCategory_TrackingExportNotification", resourceCulture);
            }
        }
        
        public static string Issue26563MessageSummary_Failed_Description {
            get {
                return ResourceManager.GetString("Issue26563MessageSummary_Failed_Description", resourceCulture);
            }
        }
        
        public static string Issue26563MessageSummary_JobTitle {
            get {
                return ResourceManager.GetString("Issue26563MessageSummary_JobTitle", resourceCulture);
            }
        }
        
        public static string Issue26563MessageSummary_Skipped_Description {
            get {
                return ResourceManager.GetString("Issue26563MessageSummary_Skipped_Description", resourceCulture);
            }
        }
        
        public static string Issue26563MessageSummary_Successfully_Description {
            get {
                return ResourceManager.GetString("Issue26563MessageSummary_Successfully_Description", resourceCulture);
            }
        }

        public static string JobMessageCategory_InsufficientPermissions {
            get {
                return ResourceManager.GetString("JobMessageCategory_InsufficientPermissions", resourceCulture);
            }
        }
        
        public static string JobMessageCategory_JobExecutedSuccessfully {
            get {
                return ResourceManager.GetString("JobMessageCategory_JobExecutedSuccessfully", resourceCulture);
            }
        }
        
        public static string JobMessageCategory_JobExecutionFailed {
            get {
                return ResourceManager.GetString("JobMessageCategory_JobExecutionFailed", resourceCulture);
            }
        }
        
        public static string JobMessageCategory_NoPendingMaintenanceUpdatesAvailable {
            get {
                return ResourceManager.GetString("JobMessageCategory_NoPendingMaintenanceUpdatesAvailable", resourceCulture);
            }
        }
        
        public static string JobMessageCategory_OptionalMaintenanceUpdateFailedPreviously {
            get {
                return ResourceManager.GetString("JobMessageCategory_OptionalMaintenanceUpdateFailedPreviously", resourceCulture);
            }
        }
        
        public static string JobMessageCategory_RequiredMaintenanceUpdateFailedPreviously {
            get {
                return ResourceManager.GetString("JobMessageCategory_RequiredMaintenanceUpdateFailedPreviously", resourceCulture);
            }
        }
        
        public static string JobMessageCategory_RequiredMaintenanceUpdateMissing {
            get {
                return ResourceManager.GetString("JobMessageCategory_RequiredMaintenanceUpdateMissing", resourceCulture);
            }
        }
        
        public static string JobMessageCategory_RequiredManualExecution {
            get {
                return ResourceManager.GetString("JobMessageCategory_RequiredManualExecution", resourceCulture);
            }
        }
        
        public static string JobMessageSummary_HighLevelMaintenanceExecutionFailed_Description {
            get {
                return ResourceManager.GetString("JobMessageSummary_HighLevelMaintenanceExecutionFailed_Description", resourceCulture);
            }
        }
        
        public static string JobMessageSummary_HighLevelMaintenanceExecutionSuccessfully_Description {
            get {
                return ResourceManager.GetString("JobMessageSummary_HighLevelMaintenanceExecutionSuccessfully_Description", resourceCulture);
            }
        }
        
        public static string JobMessageSummary_JobManager_Text {
            get {
                return ResourceManager.GetString("JobMessageSummary_JobManager_Text", resourceCulture);
            }
        }
        
        public static string JobMessageSummary_LowLevelMaintenanceExecutionFailed_Description {
            get {
                return ResourceManager.GetString("JobMessageSummary_LowLevelMaintenanceExecutionFailed_Description", resourceCulture);
            }
        }
        
        public static string JobMessageSummary_LowLevelMaintenanceExecutionSuccessfully_Description {
            get {
                return ResourceManager.GetString("JobMessageSummary_LowLevelMaintenanceExecutionSuccessfully_Description", resourceCulture);
            }
        }
        
        public static string JobMessageSummary_NoJobsExecuted_Description {
            get {
                return ResourceManager.GetString("JobMessageSummary_NoJobsExecuted_Description", resourceCulture);
            }
        }

        public static string MainViewModel_RunApplicationLevelMaintenance_Exception_MessageBox_Text {
            get {
                return ResourceManager.GetString("MainViewModel_RunApplicationLevelMaintenance_Exception_MessageBox_Text", resourceCulture);
            }
        }

        public static string MessageHub_Could_Not_Open_File {
            get {
                return ResourceManager.GetString("MessageHub_Could_Not_Open_File", resourceCulture);
            }
        }
        
        public static string MessageHub_DataExchange_Error {
            get {
                return ResourceManager.GetString("MessageHub_DataExchange_Error", resourceCulture);
            }
        }
        
        public static string MessageHub_DataExchange_Information {
            get {
                return ResourceManager.GetString("MessageHub_DataExchange_Information", resourceCulture);
            }
        }
        
        public static string MessageHub_DataExchange_OK {
            get {
                return ResourceManager.GetString("MessageHub_DataExchange_OK", resourceCulture);
            }
        }
        
        public static string MessageHub_DataExchange_Skipped {
            get {
                return ResourceManager.GetString("MessageHub_DataExchange_Skipped", resourceCulture);
            }
        }
        
        public static string MessageHub_DataExchange_Warning {
            get {
                return ResourceManager.GetString("MessageHub_DataExchange_Warning", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_Category_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_Category_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_LayoutItem_CustomizationLabel {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_LayoutItem_CustomizationLabel", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_Message_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_Message_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_MessageCategoryNotSet_String_Default_Text {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_MessageCategoryNotSet_String_Default_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_MessageItemTemplate_Timestamp_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_MessageItemTemplate_Timestamp_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_NoSourceContentLabel_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_NoSourceContentLabel_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_TableView_SearchPanelNullText {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_TableView_SearchPanelNullText", resourceCulture);
            }
        }
        
        public static string MessageHub_SelectedSourceMessagesGrid_Timestamp_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SelectedSourceMessagesGrid_Timestamp_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Duration_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Duration_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_LayoutItem_CustomizationLabel {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_LayoutItem_CustomizationLabel", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_NoSourceLabel_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_NoSourceLabel_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Null_String_Default_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Null_String_Default_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Source_AnnaMessageSource_Backup_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Source_AnnaMessageSource_Backup_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Source_AnnaMessageSource_DataExchange_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Source_AnnaMessageSource_DataExchange_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Source_AnnaMessageSource_DeviceSynchronization_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Source_AnnaMessageSource_DeviceSynchronization_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Source_AnnaMessageSource_Maintenance_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Source_AnnaMessageSource_Maintenance_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Source_AnnaMessageSource_Notification_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Source_AnnaMessageSource_Notification_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Source_AnnaMessageSource_Unknown_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Source_AnnaMessageSource_Unknown_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Source_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Source_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SourceItemTemplate_Data_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceItemTemplate_Data_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SourceItemTemplate_Source_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceItemTemplate_Source_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SourceItemTemplate_Status_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceItemTemplate_Status_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SourceItemTemplate_TimestampDuration_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceItemTemplate_TimestampDuration_Header_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SourceItemTemplate_UnreadIcon_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceItemTemplate_UnreadIcon_TextBlock_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SourceItemTemplate_User_Header_TextBlock_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceItemTemplate_User_Header_TextBlock_Text", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_SourceSummary_IsUnread_Read_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceSummary_IsUnread_Read_Text", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_SourceSummary_IsUnread_Unread_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceSummary_IsUnread_Unread_Text", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_SourceSummary_Successful_Failed_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceSummary_Successful_Failed_Text", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_SourceSummary_Successful_Succeeded_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceSummary_Successful_Succeeded_Text", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_SourceSummary_Successful_Unknown_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SourceSummary_Successful_Unknown_Text", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_Summary_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Summary_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SummaryDescription_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SummaryDescription_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SummaryNotSet_String_Default_Text {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SummaryNotSet_String_Default_Text", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_SummaryStatus_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_SummaryStatus_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_TableView_SearchPanelNullText {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_TableView_SearchPanelNullText", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Timestamp_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Timestamp_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHub_SourceGrid_Unread_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_Unread_GridColumn_Header", resourceCulture);
            }
        }

        public static string MessageHub_SourceGrid_User_GridColumn_Header {
            get {
                return ResourceManager.GetString("MessageHub_SourceGrid_User_GridColumn_Header", resourceCulture);
            }
        }
        
        public static string MessageHubAction_OpenFolder {
            get {
                return ResourceManager.GetString("MessageHubAction_OpenFolder", resourceCulture);
            }
        }

        public static string NHSPUK_InformAboutUnsendData_Text1 {
            get {
                return ResourceManager.GetString("NHSPUK_InformAboutUnsendData_Text1", resourceCulture);
            }
        }
        
        public static string NHSPUK_InformAboutUnsendData_Text2 {
            get {
                return ResourceManager.GetString("NHSPUK_InformAboutUnsendData_Text2", resourceCulture);
            }
        }

        public static string Oz7DataExchangeMessageCategory_ExportDataSelectionInvalid {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_ExportDataSelectionInvalid", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_ExportedTestSuccessfully {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_ExportedTestSuccessfully", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_FailureWhileLoadingExportData {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_FailureWhileLoadingExportData", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_FailureWhileMarkingExportedRecords {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_FailureWhileMarkingExportedRecords", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_GeneralFailureWhileExportingData {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_GeneralFailureWhileExportingData", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_NoPatientTestDataToExport {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_NoPatientTestDataToExport", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_OutputFolderNameInvalid {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_OutputFolderNameInvalid", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_OutputFolderNotExist {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_OutputFolderNotExist", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_SkippedTestRecordWithConversionFailure {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_SkippedTestRecordWithConversionFailure", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeMessageCategory_SkippedTestRecordWithWriteToTargetFailure {
            get {
                return ResourceManager.GetString("Oz7DataExchangeMessageCategory_SkippedTestRecordWithWriteToTargetFailure", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeSummary_Error {
            get {
                return ResourceManager.GetString("Oz7DataExchangeSummary_Error", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeSummary_Ok {
            get {
                return ResourceManager.GetString("Oz7DataExchangeSummary_Ok", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeSummary_SkippedNoData {
            get {
                return ResourceManager.GetString("Oz7DataExchangeSummary_SkippedNoData", resourceCulture);
            }
        }
        
        public static string Oz7DataExchangeSummary_WithProblems {
            get {
                return ResourceManager.GetString("Oz7DataExchangeSummary_WithProblems", resourceCulture);
            }
        }
        
        public static string OzSummary_ExportSelection_AllPatientsAndTests {
            get {
                return ResourceManager.GetString("OzSummary_ExportSelection_AllPatientsAndTests", resourceCulture);
            }
        }
        
        public static string OzSummary_ExportSelection_ChangedPatientAndTests {
            get {
                return ResourceManager.GetString("OzSummary_ExportSelection_ChangedPatientAndTests", resourceCulture);
            }
        }
        
        public static string OzSummary_ExportSelection_NewTests {
            get {
                return ResourceManager.GetString("OzSummary_ExportSelection_NewTests", resourceCulture);
            }
        }
        
        public static string OzSummary_ExportSelection_SelectedPatientsAndTests {
            get {
                return ResourceManager.GetString("OzSummary_ExportSelection_SelectedPatientsAndTests", resourceCulture);
            }
        }
        
        public static string OzSummary_Label_File {
            get {
                return ResourceManager.GetString("OzSummary_Label_File", resourceCulture);
            }
        }
        
        public static string OzSummary_Label_Patients {
            get {
                return ResourceManager.GetString("OzSummary_Label_Patients", resourceCulture);
            }
        }
        
        public static string OzSummary_Label_Tests {
            get {
                return ResourceManager.GetString("OzSummary_Label_Tests", resourceCulture);
            }
        }

        public static string RecoveryConsole_Button_StartRecovery {
            get {
                return ResourceManager.GetString("RecoveryConsole_Button_StartRecovery", resourceCulture);
            }
        }
        
        public static string RecoveryConsole_CompletedSuccessfully {
            get {
                return ResourceManager.GetString("RecoveryConsole_CompletedSuccessfully", resourceCulture);
            }
        }
        
        public static string RecoveryConsole_Label_ActivationCode {
            get {
                return ResourceManager.GetString("RecoveryConsole_Label_ActivationCode", resourceCulture);
            }
        }
        
        public static string RecoveryConsole_Label_NewPassword {
            get {
                return ResourceManager.GetString("RecoveryConsole_Label_NewPassword", resourceCulture);
            }
        }
        
        public static string RecoveryConsole_Label_RequestCode {
            get {
                return ResourceManager.GetString("RecoveryConsole_Label_RequestCode", resourceCulture);
            }
        }
        
        public static string RecoveryConsole_RecoveryFailed {
            get {
                return ResourceManager.GetString("RecoveryConsole_RecoveryFailed", resourceCulture);
            }
        }

        public static string ReplaceSolronorBavariaMrnCategory_PatientConfigurationUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("ReplaceSolronorBavariaMrnCategory_PatientConfigurationUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string ReplaceSolronorBavariaMrnCategory_PatientConfigurationUpdateFailed {
            get {
                return ResourceManager.GetString("ReplaceSolronorBavariaMrnCategory_PatientConfigurationUpdateFailed", resourceCulture);
            }
        }

        public static string ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnFailed_Text {
            get {
                return ResourceManager.GetString("ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnFailed_Text", resourceCulture);
            }
        }
        
        public static string ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnFailed_Title {
            get {
                return ResourceManager.GetString("ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnFailed_Title", resourceCulture);
            }
        }
        
        public static string ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnSuccessfully_Text {
            get {
                return ResourceManager.GetString("ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnSuccessfully_Text", resourceCulture);
            }
        }
        
        public static string ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnSuccessfully_Title {
            get {
                return ResourceManager.GetString("ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnSuccessfully_Title", resourceCulture);
            }
        }

        public static string SeedExecuteMaintenancePermissionCategory_Failure {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionCategory_Failure", resourceCulture);
            }
        }
        
        public static string SeedExecuteMaintenancePermissionCategory_ReloadCurrentUserInformationFailed {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionCategory_ReloadCurrentUserInformationFailed", resourceCulture);
            }
        }
        
        public static string SeedExecuteMaintenancePermissionCategory_ReloadCurrentUserInformationSuccessfully {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionCategory_ReloadCurrentUserInformationSuccessfully", resourceCulture);
            }
        }
        
        public static string SeedExecuteMaintenancePermissionCategory_SeededNewPermissionIntoAdministratorProfileFailed {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionCategory_SeededNewPermissionIntoAdministratorProfileFailed", resourceCulture);
            }
        }
        
        public static string SeedExecuteMaintenancePermissionCategory_SeededNewPermissionIntoAdministratorProfileSuccessfully {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionCategory_SeededNewPermissionIntoAdministratorProfileSuccessfully", resourceCulture);
            }
        }
        
        public static string SeedExecuteMaintenancePermissionSummary_Failed {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionSummary_Failed", resourceCulture);
            }
        }
        
        public static string SeedExecuteMaintenancePermissionSummary_JobTitleText {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionSummary_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedExecuteMaintenancePermissionSummary_Successfully {
            get {
                return ResourceManager.GetString("SeedExecuteMaintenancePermissionSummary_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionCategory_Failure {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionCategory_Failure", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionCategory_ReloadCurrentUserInformationFailed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionCategory_ReloadCurrentUserInformationFailed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionCategory_ReloadCurrentUserInformationSuccessfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionCategory_ReloadCurrentUserInformationSuccessfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionCategory_SeededNewAcessPermissionIntoAdministratorProfileSuccessfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionCategory_SeededNewAcessPermissionIntoAdministratorProfileSuccessfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionCategory_SeededNewPermissionIntoAdministratorProfileFailed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionCategory_SeededNewPermissionIntoAdministratorProfileFailed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCamera_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCamera_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCamera_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCamera_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCameraSuccessfully_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_QScreenSeedAllowUsageOfPhotoCameraSuccessfully_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_QScreenUseQrAndBarCodeScanner_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedAlgoAddPatient_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedAlgoAddPatient_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedAlgoAddPatient_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedAlgoAddPatient_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedAlgoAddPatient_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedAlgoAddPatient_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedAlgoEditPatientsWithoutTests_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedEditAuditTrailConfiguration_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenAddPatient_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenAddPatient_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenAddPatient_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenAddPatient_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenAddPatient_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenAddPatient_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenAllowEnhancedScreening_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedQScreenEditPatientsWithoutTests_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedRunMaintenanceJobs_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedRunMaintenanceJobs_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedRunMaintenanceJobsSuccessfully_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedRunMaintenanceJobsSuccessfully_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedRunMaintenanceJobsSuccessfully_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedRunMaintenanceJobsSuccessfully_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSentieroAddPatient_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSentieroAddPatient_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSentieroAddPatient_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSentieroAddPatient_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSentieroAddPatient_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSentieroAddPatient_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSentieroEditPatientsWithoutTests_Successfully", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatient_JobTitleText {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatient_JobTitleText", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatientSuccessfully_Failed {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatientSuccessfully_Failed", resourceCulture);
            }
        }
        
        public static string SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatientSuccessfully_Successfully {
            get {
                return ResourceManager.GetString("SeedNewAccessPermissionSummary_SeedSplitAddAndEditPatientSuccessfully_Successfully", resourceCulture);
            }
        }

        public static string SystemRecovery_Backup_AuditTrailDataBackedUpFailed {
            get {
                return ResourceManager.GetString("SystemRecovery_Backup_AuditTrailDataBackedUpFailed", resourceCulture);
            }
        }
        
        public static string SystemRecovery_Backup_AuditTrailDataBackedUpSuccessfully {
            get {
                return ResourceManager.GetString("SystemRecovery_Backup_AuditTrailDataBackedUpSuccessfully", resourceCulture);
            }
        }
        
        public static string SystemRecovery_Backup_ConfigurationDataBackedUpFailed {
            get {
                return ResourceManager.GetString("SystemRecovery_Backup_ConfigurationDataBackedUpFailed", resourceCulture);
            }
        }
        
        public static string SystemRecovery_Backup_ConfigurationDataBackedUpSuccessfully {
            get {
                return ResourceManager.GetString("SystemRecovery_Backup_ConfigurationDataBackedUpSuccessfully", resourceCulture);
            }
        }

        public static string SystemRecovery_Backup_ConfiguredBackupFolderNotAvailable {
            get {
                return ResourceManager.GetString("SystemRecovery_Backup_ConfiguredBackupFolderNotAvailable", resourceCulture);
            }
        }

        public static string SystemRecovery_Backup_PatientAndTestDataBackedUpFailed {
            get {
                return ResourceManager.GetString("SystemRecovery_Backup_PatientAndTestDataBackedUpFailed", resourceCulture);
            }
        }
        
        public static string SystemRecovery_Backup_PatientAndTestDataBackedUpSuccessfully {
            get {
                return ResourceManager.GetString("SystemRecovery_Backup_PatientAndTestDataBackedUpSuccessfully", resourceCulture);
            }
        }
        
        public static string SystemRecovery_BackupSummary_BackupFailed {
            get {
                return ResourceManager.GetString("SystemRecovery_BackupSummary_BackupFailed", resourceCulture);
            }
        }
        
        public static string SystemRecovery_BackupSummary_BackupFailedDetails {
            get {
                return ResourceManager.GetString("SystemRecovery_BackupSummary_BackupFailedDetails", resourceCulture);
            }
        }
        
        public static string SystemRecovery_BackupSummary_BackupSuccessfully {
            get {
                return ResourceManager.GetString("SystemRecovery_BackupSummary_BackupSuccessfully", resourceCulture);
            }
        }
        
        public static string SystemRecovery_BackupSummary_BackupSuccessfullyDetails {
            get {
                return ResourceManager.GetString("SystemRecovery_BackupSummary_BackupSuccessfullyDetails", resourceCulture);
            }
        }

        public static string TrackingSystemPreperation_Failed {
            get {
                return ResourceManager.GetString("TrackingSystemPreperation_Failed", resourceCulture);
            }
        }
        
        public static string UserManual_OpenFailure {
            get {
                return ResourceManager.GetString("UserManual_OpenFailure", resourceCulture);
            }
        }
        
        public static string XML_DataExchange_SummaryDescription {
            get {
                return ResourceManager.GetString("XML_DataExchange_SummaryDescription", resourceCulture);
            }
        }
        
        public static string XML_DataExchange_SummaryText {
            get {
                return ResourceManager.GetString("XML_DataExchange_SummaryText", resourceCulture);
            }
        }
    }
}
