/*
 * Turns each entry of a device synchronization messaging source into a message hub entity for
 * display. For every key/value pair, the key is the synchronization category and the value
 * supplies the message text and its stamp. Two separate switch expressions on that category pick
 * an icon from the icon resources and a localized title from the string resources. The icon is
 * converted to a byte array through ImageConverter, or left null when the category has no icon.
 * Each switch falls back to null on its own, so a new category needs an entry in both to get an
 * image and a title.
 */
using System.ComponentModel;
using System.Drawing;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using AsagDeviceDataSynchronizationCategory = QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory;
using QuareVel.Messaging.Contracts.Services;
namespace QuareVel.ANNA.Application.MessageHub.Services.DeviceSynchronization;
/// <summary>
/// Represents an instance of <see cref="AsagDeviceDataSynchronizationCategoryConverterService"/> which
/// converts all ASAG communication to messages.
/// </summary>
public class AsagDeviceDataSynchronizationCategoryConverterService :
    IConvertMessageCategoryService<
        AsagDeviceDataSynchronizationCategory,
        MessageHubMessageEntity>
{
    /// <summary>
    /// Gets the converted input content as <see cref="IEnumerable{T}"/> of <see cref="MessageHubMessageEntity"/>.
    /// </summary>
    /// <param name="containerContent">The input container content.</param>
    /// <returns>
    /// Returns all <see cref="MessageHubMessageEntity"/>.
    /// </returns>
    public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<AsagDeviceDataSynchronizationCategory> containerContent)
        =>
            from item in containerContent
            let category = item.Key
            let text = item.Value.Message
            let timestamp = item.Value.Stamp
            let icon =
                category switch
                {
                    AsagDeviceDataSynchronizationCategory.DeviceUserLoginRequired => IconResources.spy_48,
                    AsagDeviceDataSynchronizationCategory.StartDataDownloadEncrypted => IconResources.download_encrypted_48,
                    AsagDeviceDataSynchronizationCategory.EncryptedDataDownloadRejected => IconResources.warning_48,
                    AsagDeviceDataSynchronizationCategory.CompletedDataDownloadEncrypted => IconResources.download_encrypted_48,
                    AsagDeviceDataSynchronizationCategory.StartDataDownload => IconResources.download_48,
                    AsagDeviceDataSynchronizationCategory.DatadownloadFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.CompletedDataDownload => IconResources.download_48,
                    AsagDeviceDataSynchronizationCategory.CommentPhotoDownloadSkipped => IconResources.skip_48,
                    AsagDeviceDataSynchronizationCategory.CommentPhotoDownloadEmptyRawData => IconResources.warning_48,
                    AsagDeviceDataSynchronizationCategory.CommentPhotoDownloadFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoDownload => IconResources.download_48,
                    AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoDownloadFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeviceCommandExecutionError => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeviceCommunicationError => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeviceFlashDataError => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeviceGeneralError => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeviceTemporarilyNotAvailable => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.InvalidDeviceLicense => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.OperationCancelled => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.NoDataToDownloadOnDevice => IconResources.notification_48,
                    AsagDeviceDataSynchronizationCategory.FlashDataDeserializationCompleted => IconResources.flash_deserialized_sucessfully,
                    AsagDeviceDataSynchronizationCategory.FlashDataDeserializationFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.SwitchedToHighSpeed => IconResources.highspeed,
                    AsagDeviceDataSynchronizationCategory.SwitchedToNormalSpeed => IconResources.normalspeed,
                    AsagDeviceDataSynchronizationCategory.SwitchedSpeed => IconResources.normalspeed,
                    AsagDeviceDataSynchronizationCategory.StartingDownloadUsingConnectionString => IconResources.Instrument_Solo_32x32,
                    AsagDeviceDataSynchronizationCategory.StartEncryptedConfigurationDataUpload => IconResources.upload_encrypted_48,
                    AsagDeviceDataSynchronizationCategory.EncryptedConfigurationDataUploadRejected => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.CompletedEncryptedConfigurationDataUpload => IconResources.upload_encrypted_48,
                    AsagDeviceDataSynchronizationCategory.DeviceConfigurationCompletedSuccessfully => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DeviceConfigurationFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeviceConfigurationSynchronizationInfo => IconResources.info_48,
                    AsagDeviceDataSynchronizationCategory.SwitchOffDevice => IconResources.PowerDown,
                    AsagDeviceDataSynchronizationCategory.StartConfigurationDataUpload => IconResources.upload_48,
                    AsagDeviceDataSynchronizationCategory.ConfigurationDataUploadFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.CompletedConfigurationDataUpload => IconResources.upload_48,
                    AsagDeviceDataSynchronizationCategory.CommentPhotoUploadSkipped => IconResources.skip_48,
                    AsagDeviceDataSynchronizationCategory.CommentPhotoUploadExistsOnDeviceFailed => IconResources.warning_48,
                    AsagDeviceDataSynchronizationCategory.CommentPhotoUploadFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoUpload => IconResources.upload_48,
                    AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoUploadFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DisplayMessage => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DisplayMessageFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.SetDateTime => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.SetDateTimeFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeletedFlashRecordType => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DeletedFlashRecordTypeFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeletedFlashRecordByIdFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DeletedDuplicates => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DeleteDuplicatesFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.GargabeCollected => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.GarbageCollectorFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.GarbageCollectorEmptyOrphanFailed => IconResources.warning_48,
                    AsagDeviceDataSynchronizationCategory.ClosedMessagePanel => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.CloseMessagePanelFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.RebootDevice => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.RebootDeviceFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.StartConfigurationTransaction => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.StartConfigurationTransactionFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.CompletedConfigurationTransaction => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.CompletedConfigurationTransactionFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DataDownloadInfo => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.FirmwareUpdatedCompletedSuccessfully => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.FirmwareUpdateCompletedWithIssues => IconResources.warning_48,
                    AsagDeviceDataSynchronizationCategory.FirmwareUpdateInfo => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.FirmwareUpdateFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.FirmwareAdditionalFileMissing => IconResources.info_48,
                    AsagDeviceDataSynchronizationCategory.FirmwareAdditionalFileChecksumMismatch => IconResources.warning_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateSuccessfully => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateSkipped => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateSuccessfully => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateSkipped => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateSuccessfully => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateSkipped => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateSuccessfully => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateSkipped => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationEpromUpdateSuccessfully => IconResources.ok_48,
                    AsagDeviceDataSynchronizationCategory.DockingStationEpromUpdateFailed => IconResources.error,
                    AsagDeviceDataSynchronizationCategory.ResetDeviceUsersFailed => IconResources.warning_48,
                    _ => null,
                }
            let image = icon is null ? null : new ImageConverter().ConvertTo(icon, typeof(byte[])) as byte[]
        let title =
            category switch
            {
                AsagDeviceDataSynchronizationCategory.DeviceUserLoginRequired =>
                    $"{StringResources.AsagDeviceDataSynchronizationCategory_DeviceUserLoginRequired_Part1}{Environment.NewLine}{StringResources.AsagDeviceDataSynchronizationCategory_DeviceUserLoginRequired_Part2}",
                AsagDeviceDataSynchronizationCategory.StartingDownloadUsingConnectionString =>
                    StringResources.AsagDeviceDataSynchronizationCategory_StartingDownloadUsingConnectionString,
                AsagDeviceDataSynchronizationCategory.NoDataToDownloadOnDevice =>
                    StringResources.AsagDeviceDataSynchronizationCategory__NoDataToDownloadOnDevice,
                AsagDeviceDataSynchronizationCategory.StartDataDownloadEncrypted =>
                    StringResources.AsagDeviceDataSynchronizationCategory_StartDataDownloadEncrypted,
                AsagDeviceDataSynchronizationCategory.EncryptedDataDownloadRejected =>
                    $"{StringResources.AsagDeviceDataSynchronizationCategory_EncryptedDataDownloadRejected_Part1}{Environment.NewLine}{StringResources.AsagDeviceDataSynchronizationCategory_EncryptedDataDownloadRejected_Part2}",
                AsagDeviceDataSynchronizationCategory.CompletedDataDownloadEncrypted =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedDataDownloadEncrypted,
                AsagDeviceDataSynchronizationCategory.StartDataDownload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_StartDataDownload,
                AsagDeviceDataSynchronizationCategory.DatadownloadFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DatadownloadFailed,
                AsagDeviceDataSynchronizationCategory.CompletedDataDownload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedDataDownload,
                AsagDeviceDataSynchronizationCategory.CommentPhotoDownloadSkipped =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadSkipped,
                AsagDeviceDataSynchronizationCategory.CommentPhotoDownloadEmptyRawData =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadEmptyRawData,
                AsagDeviceDataSynchronizationCategory.CommentPhotoDownloadFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadFailed,
                AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoDownload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownload,
                AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoDownloadFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownloadFailed,
                AsagDeviceDataSynchronizationCategory.DeviceCommandExecutionError =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeviceCommandExecutionError,
                AsagDeviceDataSynchronizationCategory.DeviceCommunicationError =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeviceCommunicationError,
                AsagDeviceDataSynchronizationCategory.DeviceFlashDataError =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeviceFlashDataError,
                AsagDeviceDataSynchronizationCategory.DeviceGeneralError =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeviceGeneralError,
                AsagDeviceDataSynchronizationCategory.DeviceTemporarilyNotAvailable =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeviceTemporarilyNotAvailable,
                AsagDeviceDataSynchronizationCategory.InvalidDeviceLicense =>
                    StringResources.AsagDeviceDataSynchronizationCategory_InvalidDeviceLicense,
                AsagDeviceDataSynchronizationCategory.OperationCancelled =>
                    StringResources.AsagDeviceDataSynchronizationCategory_OperationCancelled,
                AsagDeviceDataSynchronizationCategory.FlashDataDeserializationCompleted =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FlashDataDeserializationCompleted,
                AsagDeviceDataSynchronizationCategory.FlashDataDeserializationFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FlashDataDeserializationFailed,
                AsagDeviceDataSynchronizationCategory.SwitchedToHighSpeed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_SwitchedToHighSpeed,
                AsagDeviceDataSynchronizationCategory.SwitchedToNormalSpeed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_SwitchedToNormalSpeed,
                AsagDeviceDataSynchronizationCategory.StartEncryptedConfigurationDataUpload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_StartEncryptedConfigurationDataUpload,
                AsagDeviceDataSynchronizationCategory.EncryptedConfigurationDataUploadRejected =>
                    StringResources.AsagDeviceDataSynchronizationCategory_EncryptedConfigurationDataUploadRejected,
                AsagDeviceDataSynchronizationCategory.CompletedEncryptedConfigurationDataUpload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedEncryptedConfigurationDataUpload,
                AsagDeviceDataSynchronizationCategory.DeviceConfigurationCompletedSuccessfully =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedDeviceConfiguration,
                AsagDeviceDataSynchronizationCategory.DeviceConfigurationFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed,
                AsagDeviceDataSynchronizationCategory.SwitchOffDevice =>
                    StringResources.AsagDeviceDataSynchronizationCategory_SwitchOffDevice,
                AsagDeviceDataSynchronizationCategory.StartConfigurationDataUpload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_StartConfigurationDataUpload,
                AsagDeviceDataSynchronizationCategory.ConfigurationDataUploadFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_ConfigurationDataUploadFailed,
                AsagDeviceDataSynchronizationCategory.CompletedConfigurationDataUpload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedConfigurationDataUpload,
                AsagDeviceDataSynchronizationCategory.CommentPhotoUploadSkipped =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoUploadSkipped,
                AsagDeviceDataSynchronizationCategory.CommentPhotoUploadExistsOnDeviceFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoUploadExistsOnDeviceFailed,
                AsagDeviceDataSynchronizationCategory.CommentPhotoUploadFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoUploadFailed,
                AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoUpload =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUpload,
                AsagDeviceDataSynchronizationCategory.CompletedCommentPhotoUploadFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUploadFailed,
                AsagDeviceDataSynchronizationCategory.DisplayMessage =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DisplayMessage,
                AsagDeviceDataSynchronizationCategory.DisplayMessageFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DisplayMessageFailed,
                AsagDeviceDataSynchronizationCategory.SetDateTime =>
                    StringResources.AsagDeviceDataSynchronizationCategory_SetDateTime,
                AsagDeviceDataSynchronizationCategory.SetDateTimeFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_SetDateTimeFailed,
                AsagDeviceDataSynchronizationCategory.DeletedFlashRecordType =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeletedFlashRecordType,
                AsagDeviceDataSynchronizationCategory.DeletedFlashRecordTypeFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeletedFlashRecordTypeFailed,
                AsagDeviceDataSynchronizationCategory.DeletedFlashRecordByIdFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeletedFlashRecordIdFailed,
                AsagDeviceDataSynchronizationCategory.DeletedDuplicates =>
                    StringResources._AsagDeviceDataSynchronizationCategory_DeletedDuplicates,
                AsagDeviceDataSynchronizationCategory.DeleteDuplicatesFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DeleteDuplicatesFailed,
                AsagDeviceDataSynchronizationCategory.GargabeCollected =>
                    StringResources.AsagDeviceDataSynchronizationCategory_GargabeCollected,
                AsagDeviceDataSynchronizationCategory.GarbageCollectorFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_GarbageCollectorFailed,
                AsagDeviceDataSynchronizationCategory.GarbageCollectorEmptyOrphanFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_GarbageCollectorEmptyOrphanFailed,
                AsagDeviceDataSynchronizationCategory.ClosedMessagePanel =>
                    StringResources.AsagDeviceDataSynchronizationCategory_ClosedMessagePanel,
                AsagDeviceDataSynchronizationCategory.CloseMessagePanelFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CloseMessagePanelFailed,
                AsagDeviceDataSynchronizationCategory.RebootDevice =>
                    StringResources.AsagDeviceDataSynchronizationCategory_RebootDevice,
                AsagDeviceDataSynchronizationCategory.RebootDeviceFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_RebootDeviceFailed,
                AsagDeviceDataSynchronizationCategory.StartConfigurationTransaction =>
                    StringResources.AsagDeviceDataSynchronizationCategory_StartConfigurationTransaction,
                AsagDeviceDataSynchronizationCategory.StartConfigurationTransactionFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_StartConfiguraitonTransactionFailed,
                AsagDeviceDataSynchronizationCategory.CompletedConfigurationTransaction =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedConfigurationTransaction,
                AsagDeviceDataSynchronizationCategory.CompletedConfigurationTransactionFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_CompletedConfigurationTransactionFailed,
                AsagDeviceDataSynchronizationCategory.DataDownloadInfo =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DataDownloadInfo,
                AsagDeviceDataSynchronizationCategory.FirmwareUpdatedCompletedSuccessfully =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdatedCompletedSuccessfully,
                AsagDeviceDataSynchronizationCategory.FirmwareUpdateCompletedWithIssues =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues,
                AsagDeviceDataSynchronizationCategory.FirmwareUpdateInfo =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateInfo,
                AsagDeviceDataSynchronizationCategory.FirmwareUpdateFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateFirmwareUpdateFailed,
                AsagDeviceDataSynchronizationCategory.FirmwareAdditionalFileMissing =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FirmwareAdditionalFileMissing,
                AsagDeviceDataSynchronizationCategory.FirmwareAdditionalFileChecksumMismatch =>
                    StringResources.AsagDeviceDataSynchronizationCategory_FirmwareAdditionalFileChecksumMismatch,
                AsagDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateSuccessfully =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DockingStationBridgeWareUpdateSuccessfully,
                AsagDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DockingStationBridgeWareUpdateFailed,
                AsagDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateSkipped =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationBridgeWareUpdateSkipped,
                AsagDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateSuccessfully =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateSuccessfully,
                AsagDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateFailed,
                AsagDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateSkipped =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationPackagesBundleUpdateSkipped,
                AsagDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateSuccessfully =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateSuccessfully,
                AsagDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateFailed,
                AsagDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateSkipped =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationDirectPrintUpdateSkipped,
                AsagDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateSuccessfully =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateSuccessfully,
                AsagDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateFailed,
                AsagDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateSkipped =>
                    StringResources.AsagDeviceDataSynchronizationCategoryConverterService_DockingStationReportLogoUpdateSkipped,
                AsagDeviceDataSynchronizationCategory.DockingStationEpromUpdateSuccessfully =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DockingStationEpromUpdateSuccessfully,
                AsagDeviceDataSynchronizationCategory.DockingStationEpromUpdateFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_DockingStationEpromUpdateFailed,
                AsagDeviceDataSynchronizationCategory.ResetDeviceUsersFailed =>
                    StringResources.AsagDeviceDataSynchronizationCategory_ResetDeviceUsersFailed,
                _ => default,
            }
        let textexistsviolation = !string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(text)
        let separator = textexistsviolation ? Environment.NewLine : string.Empty
        select new MessageHubMessageEntity
           {
            // Category holds the localized title rather than the enum value, and it is null for
            // any category the title switch does not list; SwitchedSpeed, for example, maps to an
            // icon but not to a title. Text puts a line break between title and message only when
            // both are non-whitespace. Title "T" with message "M" gives "T", a newline, then "M".
            // A null title with "M" gives just "M", because null interpolates as empty. Title "T"
            // with message " " gives "T " with no separator, since the message is still appended.
            // Timestamp is the value's Stamp, passed through unchanged.
            Category = title,
            Image = image,
            Text = $"{title}{separator}{text}",
            Timestamp = timestamp,
        };
}
