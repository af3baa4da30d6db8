/*
 * Transfers comment photos between a device and a data exchange result set for `FreeTextComment`
 * entities, keeping the bytes on the comment itself. Download first collects the distinct
 * non-empty ids of photo-flagged comments and asks `ILoadMissingFreeTextCommentIdsService` which
 * of them are missing. Unless the download is forced, it then skips every comment whose id is not
 * in that missing list. Fetched bytes are assigned to the comment's `PhotoRawData`. Upload sends
 * each photo-flagged comment that has bytes, checking the device first unless forced. A failed
 * missing-id lookup or any exception is logged and yields `(false, null)`.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Model;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
    /// <summary>
    /// Stateless per call: it holds only the logger and the two services, and each method builds
    /// its own result list.
    /// </summary>
    internal class FreeTextCommentPhotoDeviceTransmissionProviderService : IProvideCommentPhotoDeviceTransmissionService
    {
        #region Fields
        private readonly ILogger _logger;
        /// <summary>
        /// Used only by the download path, and called once per download before any device traffic.
        /// </summary>
        private readonly ILoadMissingFreeTextCommentIdsService _loadMissingFreeTextCommentIdsService;
        private readonly IProvideCommentPhotoDeviceCommunicationService _commentPhotoDeviceCommunicationProviderService;
        #endregion

        #region Constructor
        public FreeTextCommentPhotoDeviceTransmissionProviderService(
            ILogFactoryService logFactoryService,
            ILoadMissingFreeTextCommentIdsService loadMissingFreeTextCommentIdsService,
            IProvideCommentPhotoDeviceCommunicationService commentPhotoDeviceCommunicationProviderService)
        {
            // Checked explicitly because the factory is used once for the logger and is not kept.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _loadMissingFreeTextCommentIdsService = loadMissingFreeTextCommentIdsService ?? throw new ArgumentNullException(nameof(loadMissingFreeTextCommentIdsService));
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
            // These checks are outside the `try`, so null arguments throw instead of being
            // reported as `(false, null)`.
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
                // Unlike the flash-record variant, `HasPhoto` is a boolean here, and photos live
                // on the comment rather than in a separate entity.
                var freeTextCommentsWithPhoto = dataExchangeResultSet
                    .GetEntities<FreeTextComment>()
                    .Where(i => i.HasPhoto)
                    .ToList();
                // Null entries and `Guid.Empty` ids are left out, and duplicates are collapsed, so
                // the lookup receives each real id once.
                var freeTextCommentIds = freeTextCommentsWithPhoto
                    .Where(at => at != null && at.Id != Guid.Empty)
                    .Select(at => at.Id)
                    .Distinct()
                    .ToList();

                // This single batch query, made before the loop, replaces one query per comment.
                var loadMissingFreeTextCommentIdsResult = await _loadMissingFreeTextCommentIdsService.GetMissingFreeTextIdsAsync(freeTextCommentIds, cancellationToken);
                // If the lookup fails, nothing is fetched from the device, and no outcome entries
                // are returned.
                if (!loadMissingFreeTextCommentIdsResult.IsOperationSuccessful)
                {
                    _logger.Error("Failed to find missing free text comment IDs in database");
                    return (false, null);
                }

                // This loop runs over the comments, not the distinct ids, so two comments sharing
                // an id each get their own entry and their own fetch.
                foreach (var freeTextComment in freeTextCommentsWithPhoto)
                {
                    if (freeTextComment == null)
                    {
                        continue;
                    }

                    var downloadResultInformation = new CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceDownloadResultStateType>
                    {
                        Id = freeTextComment.Id
                    };
                    resultList.Add(downloadResultInformation);

                    if (!forceDownload)
                    {
                        //Is missing photo?
                        var hasEntryInDatabase = !loadMissingFreeTextCommentIdsResult.Values.Contains(freeTextComment.Id);

                        if (hasEntryInDatabase)
                        {
                            downloadResultInformation.TransmissionResult = CommentPhotoDeviceDownloadResultStateType.Skipped;
                            continue;
                        }
                    }

                    // Reached for missing ids, or for every comment when `forceDownload` is true.
                    var (operationSucceeded, photoRawData) = await _commentPhotoDeviceCommunicationProviderService.GetDeviceCommentPhotoAsync(communicationChannelService, freeTextComment.Id, cancellationToken);
                    if (!operationSucceeded)
                    {
                        downloadResultInformation.TransmissionResult = CommentPhotoDeviceDownloadResultStateType.DownloadFailed;
                        continue;
                    }
                    // A successful fetch with no bytes is reported as `EmptyRawData`, and the
                    // comment's existing `PhotoRawData` is left untouched.
                    if (photoRawData == null || !photoRawData.Any())
                    {
                        downloadResultInformation.TransmissionResult = CommentPhotoDeviceDownloadResultStateType.EmptyRawData;
                        continue;
                    }

                    //Add to result set
                    freeTextComment.PhotoRawData = photoRawData;

                    downloadResultInformation.TransmissionResult = CommentPhotoDeviceDownloadResultStateType.Successful;
                }
                // `true` only means the loop completed; each entry's `TransmissionResult` tells
                // which photos actually arrived.
                return (true, resultList);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while downloading comment photos");
            }
            return (false, null);
        }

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
                // There is no missing-id lookup on upload; only the device existence check below
                // can stop a send.
                var freeTextComments = dataExchangeResultSet
                    .GetEntities<FreeTextComment>()
                    .Where(i => i.HasPhoto)
                    .ToList();
                foreach (var freeTextComment in freeTextComments)
                {
                    if (freeTextComment == null)
                    {
                        continue;
                    }
                    // Comments flagged as having a photo but with no bytes are skipped silently
                    // and get no result entry.
                    if (freeTextComment.PhotoRawData == null || !freeTextComment.PhotoRawData.Any())
                    {
                        continue;
                    }

                    var uploadResultInformation = new CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>
                    {
                        Id = freeTextComment.Id
                    };
                    resultList.Add(uploadResultInformation);

                    // With `forceUpload` the device's current photo is not checked, and the stored
                    // bytes are sent regardless.
                    if (!forceUpload)
                    {
                        var (operationSucceeded, hasPhoto) = await _commentPhotoDeviceCommunicationProviderService.DoesDeviceCommentPhotoExistsAsync(communicationChannelService, freeTextComment.Id, cancellationToken);
                        // A failed call, or an answer that is neither yes nor no, is treated as
                        // `UploadFailed` without attempting a send.
                        if (!operationSucceeded || !hasPhoto.HasValue)
                        {
                            uploadResultInformation.TransmissionResult = CommentPhotoDeviceUploadResultStateType.UploadFailed;
                            continue;
                        }
                        // The device already has a photo for this comment id, so it is marked
                        // `Skipped`.
                        if (hasPhoto.GetValueOrDefault())
                        {
                            uploadResultInformation.TransmissionResult = CommentPhotoDeviceUploadResultStateType.Skipped;
                            continue;
                        }
                    }

                    // Sends under the comment's `Id`, the same key the download uses to fetch.
                    var photoSent = await _commentPhotoDeviceCommunicationProviderService.SendDeviceCommentPhotoAsync(communicationChannelService, freeTextComment.Id, freeTextComment.PhotoRawData, cancellationToken);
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
