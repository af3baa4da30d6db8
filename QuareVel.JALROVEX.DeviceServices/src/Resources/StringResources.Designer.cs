#pragma warning disable 1591

namespace QuareVel.JALROVEX.DeviceServices.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class StringResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StringResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ASAG.DeviceServices.Resources.StringResources", typeof(StringResources).Assembly);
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

        public static string AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadEmptyRawData {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadEmptyRawData", resourceCulture);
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

        public static string AsagDeviceDataSynchronizationCategory_DatadownloadFailed_EncryptedDataDownloadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DatadownloadFailed_EncryptedDataDownloadFailed", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DatadownloadFailed_NoCommunicationLicenseMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DatadownloadFailed_NoCommunicationLicenseMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DatadownloadFailed_SetCommunicationOptionsFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DatadownloadFailed_SetCommunicationOptionsFailed" +
                        "", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DatadownloadFailed_UnencryptedDataDownloadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DatadownloadFailed_UnencryptedDataDownloadFailed", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeletedFlashRecordIdFailed_ConfigurationRecordIdDeleteFailedMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeletedFlashRecordIdFailed_ConfigurationRecordI" +
                        "dDeleteFailedMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeletedFlashRecordTypeFailed_ConfigurationRecordTypeDeleteFailedMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeletedFlashRecordTypeFailed_ConfigurationRecord" +
                        "TypeDeleteFailedMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationCompletedSuccessfully_UploadOkMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationCompletedSuccessfully_Upload" +
                        "OkMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationDeletingPatient_CountMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationDeletingPatient_CountMessage" +
                        "", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_CantPrepareTransactionMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_CantPrepareTransaction" +
                        "Message", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_FailedToUploadDeviceConfigMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_FailedToUploadDeviceCo" +
                        "nfigMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedSetDateTimeMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedSetD" +
                        "ateTimeMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedToRemoveConfigurationDataMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedToRe" +
                        "moveConfigurationDataMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedToRemovePatientsAndTestsMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedToRe" +
                        "movePatientsAndTestsMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_DownloadFailed {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_DownloadFailed", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdate_FirmwareFilesCopiedSummary {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdate_FirmwareFilesCopiedSummary", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_FirmwareUploadedSuccessfullyButDeviceReportsDifferentBuildMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_FirmwareUploade" +
                        "dSuccessfullyButDeviceReportsDifferentBuildMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_NoResponseFromDeviceAfterReboot {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_NoResponseFromD" +
                        "eviceAfterReboot", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_NotAllFilesCopiedMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_NotAllFilesCopiedMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdatedCompletedSuccessfully_CompletedWithNoIssuesMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdatedCompletedSuccessfully_CompletedWit" +
                        "hNoIssuesMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_FileUploadFailedMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_FileUploadFailedMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_FirmwareUploadFailedMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_FirmwareUploadFailedMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_InsufficientPowerToInstallMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_InsufficientPowerToInstallMes" +
                        "sage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_QueryDeviceInfoFailedMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_QueryDeviceInfoFailedMessage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_FlashDataDeserializationFailed_RawDataParsingFailedMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_FlashDataDeserializationFailed_RawDataParsingFailedM" +
                        "essage", resourceCulture);
            }
        }

        public static string AsagDeviceDataSynchronizationCategory_GarbageCollectorEmptyOrphanFailed_FailedToEmptyOrphanMessage {
            get {
                return ResourceManager.GetString("AsagDeviceDataSynchronizationCategory_GarbageCollectorEmptyOrphanFailed_FailedToEmptyOrp" +
                        "hanMessage", resourceCulture);
            }
        }

        public static string DeviceCofniguration_ExecutingFirmwareUpdate {
            get {
                return ResourceManager.GetString("DeviceCofniguration_ExecutingFirmwareUpdate", resourceCulture);
            }
        }

        public static string DeviceCofniguration_UpdateFirmwareFilesMessage {
            get {
                return ResourceManager.GetString("DeviceCofniguration_UpdateFirmwareFilesMessage", resourceCulture);
            }
        }

        public static string DeviceCofniguration_UpdateFirmwareMessage {
            get {
                return ResourceManager.GetString("DeviceCofniguration_UpdateFirmwareMessage", resourceCulture);
            }
        }

        public static string DeviceConfiguration_DeviceUploadMessage {
            get {
                return ResourceManager.GetString("DeviceConfiguration_DeviceUploadMessage", resourceCulture);
            }
        }

        public static string DeviceStorageInformationProviderService_VerifyDeviceAddtionalFileHash {
            get {
                return ResourceManager.GetString("DeviceStorageInformationProviderService_VerifyDeviceAddtionalFileHash", resourceCulture);
            }
        }

        public static string DeviceSynchronization_DownloadPatientData {
            get {
                return ResourceManager.GetString("DeviceSynchronization_DownloadPatientData", resourceCulture);
            }
        }

        public static string FirmwareFilesUpdateVerificationService_AdditionalFileChecksumMismatch {
            get {
                return ResourceManager.GetString("FirmwareFilesUpdateVerificationService_AdditionalFileChecksumMismatch", resourceCulture);
            }
        }

        public static string FirmwareUpdate_FirmwareUpdateRequired_InsufficientPowerToInstall {
            get {
                return ResourceManager.GetString("FirmwareUpdate_FirmwareUpdateRequired_InsufficientPowerToInstall", resourceCulture);
            }
        }

        public static string FirmwareUploadService_FirmwareBuildInfo {
            get {
                return ResourceManager.GetString("FirmwareUploadService_FirmwareBuildInfo", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
