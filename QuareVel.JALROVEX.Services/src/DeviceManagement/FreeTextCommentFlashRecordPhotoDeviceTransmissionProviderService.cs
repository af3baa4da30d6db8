/*
 * Moves comment photos between a device and a data exchange result set for
 * `FreeTextCommentFlashRecord` entries. Download walks the records flagged as having a photo and
 * fetches each photo by its primary record id over the given channel. It then adds each fetched
 * photo as a new `PhotoFreeTextCommentFlashRecord` to the same result set. Upload walks those
 * photo records and sends each one, but first asks the device whether it already holds a photo
 * unless the upload is forced. Both methods report one outcome entry per record that passes their
 * checks. Any exception is logged and turns the whole call into `(false, null)`, so partial
 * outcomes are lost.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Model;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Model.FlashData;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
    /// <summary>
    /// Keeps no per-call state: the logger and the device communication service are the only
    /// fields, and each method builds its own result list.
    /// </summary>
    internal class FreeTextCommentFlashRecordPhotoDeviceTransmissionProviderService : IProvideCommentPhotoDeviceTransmissionService
    {
        #region Fields
        /// <summary>
        /// Created in the constructor from the factory with `Constants.LoggerName`; used only in
        /// the catch blocks.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Performs every device round trip (fetch, existence check, send); this class only decides
        /// which records to send and how to classify the answers.
        /// </summary>
        private readonly IProvideCommentPhotoDeviceCommunicationService _commentPhotoDeviceCommunicationProviderService;
        #endregion

        #region Constructor
        public FreeTextCommentFlashRecordPhotoDeviceTransmissionProviderService(
            ILogFactoryService logFactoryService,
            IProvideCommentPhotoDeviceCommunicationService commentPhotoDeviceCommunicationProviderService)
        {
            // The factory is checked here rather than with `??` because it is not stored, only
            // used once below to create the logger.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _commentPhotoDeviceCommunicationProviderService = commentPhotoDeviceCommunicationProviderService ?? throw new ArgumentNullException(nameof(commentPhotoDeviceCommunicationProviderService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion

        #region Methods
        public async Task<(bool operationSucceeded, IEnumerable<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceDownloadResultStateType>> resultInformationList)> TryDownloadCommentPhotosAsync(
            ICommunicationChannelService communicationChannelService,
            IDataExchangeResultSet dataExchangeResultSet,
            bool forceDownload,
            CancellationToken cancellationToken)
        {
            // The argument checks sit outside the `try`, so they throw to the caller instead of
            // being logged and turned into `(false, null)`.
            if (communicationChannelService == null)
            {
                throw new ArgumentNullException(nameof(communicationChannelService));
            }
            if (dataExchangeResultSet == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeResultSet));
            }

            var resultList = new List<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceDownloadResultStateType>>();
            try
            {
                // `HasPhoto` is numeric here: a record with 1 is fetched, while 0 or a negative
                // value is never queried on the device and gets no result entry. `ToList` fixes
                // the set of records before the loop adds new entities to the result set.
                var freeTextComments = dataExchangeResultSet
                    .GetEntities<FreeTextCommentFlashRecord>()
                    .Where(i => i.HasPhoto > 0)
                    .ToList();
                foreach (var freeTextComment in freeTextComments)
                {
                    // Records skipped by these three checks get no result entry, so the returned
                    // list can be shorter than the number of flagged records.
                    if (freeTextComment == null)
                    {
                        continue;
                    }
                    if (!freeTextComment.PrimaryRecordId.HasValue)
                    {
                        continue;
                    }
                    if (!freeTextComment.ReferenceId.HasValue)
                    {
                        continue;
                    }

                    // The entry is added before the device call so that every fetch attempt,
                    // failed or not, appears in the result; its state is set on each path below.
                    var downloadResultInformation = new CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceDownloadResultStateType>
                    {
                        Id = freeTextComment.PrimaryRecordId.Value
                    };
                    resultList.Add(downloadResultInformation);

                    // The photo is looked up by `PrimaryRecordId`; the `ReferenceId` is only
                    // copied into the new record.
                    var (operationSucceeded, photoRawData) = await _commentPhotoDeviceCommunicationProviderService.GetDeviceCommentPhotoAsync(communicationChannelService, freeTextComment.PrimaryRecordId.Value, cancellationToken);
                    if (!operationSucceeded)
                    {
                        downloadResultInformation.TransmissionResult = CommentPhotoDeviceDownloadResultStateType.DownloadFailed;
                        continue;
                    }
                    // A successful call that returns no bytes is reported as `EmptyRawData`, and
                    // no photo record is added for it.
                    if (photoRawData == null || !photoRawData.Any())
                    {
                        downloadResultInformation.TransmissionResult = CommentPhotoDeviceDownloadResultStateType.EmptyRawData;
                        continue;
                    }

                    //Add to result set
                    var photoFreeTextCommentFlashRecord = new PhotoFreeTextCommentFlashRecord
                    {
                        PrimaryRecordId = freeTextComment.PrimaryRecordId.Value,
                        ReferenceId = freeTextComment.ReferenceId.Value,
                        PhotoRawData = photoRawData
                    };
                    // The photo goes into the result set as a separate entity; the original
                    // comment record is left unchanged.
                    dataExchangeResultSet.AddEntity(photoFreeTextCommentFlashRecord);

                    downloadResultInformation.TransmissionResult = CommentPhotoDeviceDownloadResultStateType.Successful;
                }
                // `true` means the loop finished, not that every photo was fetched; callers must
                // read each entry's `TransmissionResult`.
                return (true, resultList);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while downloading comment photos");
            }
            return (false, null);
        }

        /// <summary>
        /// Mirrors the download: it reads the `PhotoFreeTextCommentFlashRecord` entities, typically
        /// those the download added, and pushes their bytes to the device.
        /// </summary>
        public async Task<(bool operationSucceeded, IEnumerable<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>> resultInformationList)> TryUploadCommentPhotosAsync(
            ICommunicationChannelService communicationChannelService,
            IDataExchangeResultSet dataExchangeResultSet,
            bool forceUpload,
            CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
            {
                throw new ArgumentNullException(nameof(communicationChannelService));
            }
            if (dataExchangeResultSet == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeResultSet));
            }

            var resultList = new List<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>>();
            try
            {
                var photoFreeTextComments = dataExchangeResultSet
                    .GetEntities<PhotoFreeTextCommentFlashRecord>()
                    .ToList();
                foreach (var photoFreeTextCommentFlashRecord in photoFreeTextComments)
                {
                    if (photoFreeTextCommentFlashRecord == null)
                    {
                        continue;
                    }
                    if (!photoFreeTextCommentFlashRecord.PrimaryRecordId.HasValue)
                    {
                        continue;
                    }
                    if (!photoFreeTextCommentFlashRecord.ReferenceId.HasValue)
                    {
                        continue;
                    }
                    // Records without photo bytes are skipped silently and get no result entry,
                    // unlike on download, where empty data is reported.
                    if (photoFreeTextCommentFlashRecord.PhotoRawData == null || !photoFreeTextCommentFlashRecord.PhotoRawData.Any())
                    {
                        continue;
                    }

                    var uploadResultInformation = new CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>
                    {
                        Id = photoFreeTextCommentFlashRecord.PrimaryRecordId.Value
                    };
                    resultList.Add(uploadResultInformation);

                    // With `forceUpload` the existence check is skipped, and the photo is sent
                    // even if the device already has one.
                    if (!forceUpload)
                    {
                        var (operationSucceeded, hasPhoto) = await _commentPhotoDeviceCommunicationProviderService.DoesDeviceCommentPhotoExistsAsync(communicationChannelService, photoFreeTextCommentFlashRecord.PrimaryRecordId.Value, cancellationToken);
                        // An inconclusive answer (the call failed, or it succeeded but gave no yes
                        // or no) counts as `UploadFailed`, and nothing is sent.
                        if (!operationSucceeded || !hasPhoto.HasValue)
                        {
                            uploadResultInformation.TransmissionResult = CommentPhotoDeviceUploadResultStateType.UploadFailed;
                            continue;
                        }
                        // The device already holds a photo for this id, so it is marked `Skipped`
                        // rather than overwritten.
                        if (hasPhoto.GetValueOrDefault())
                        {
                            uploadResultInformation.TransmissionResult = CommentPhotoDeviceUploadResultStateType.Skipped;
                            continue;
                        }
                    }

                    // Sends the stored bytes under the same `PrimaryRecordId` that the download
                    // used to fetch them.
                    var photoSent = await _commentPhotoDeviceCommunicationProviderService.SendDeviceCommentPhotoAsync(communicationChannelService, photoFreeTextCommentFlashRecord.PrimaryRecordId.Value, photoFreeTextCommentFlashRecord.PhotoRawData, cancellationToken);
                    if (!photoSent)
                    {
                        uploadResultInformation.TransmissionResult = CommentPhotoDeviceUploadResultStateType.UploadFailed;
                        continue;
                    }

                    uploadResultInformation.TransmissionResult = CommentPhotoDeviceUploadResultStateType.Successful;
                }
                return (true, resultList);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while uploading comment photos");
            }
            return (false, null);
        }
        #endregion
    }
}
