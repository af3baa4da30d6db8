/*
 * Runs one device download as a fixed sequence over a single communication channel: readiness
 * check, patient data download, comment photo download, optional device-side cleanup, then device
 * garbage collection. A new result set collects only the downloaded records that are valid flash
 * data records, and that same set is handed to the comment photo step. The readiness check,
 * patient download and cleanup all receive one shared source id. Any failing step stops the
 * sequence and returns an error code with a null result set, so only a full pass returns
 * DeviceErrorCode.None together with the filled set.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.JALROVEX.Model.Contracts.FlashData;

namespace QuareVel.JALROVEX.DeviceServices.PatientManagement
{
	internal class DeviceApiDownloadDataService : IDeviceApiDownloadDataService
	{
		#region private fields

		private readonly IVerifyDeviceReadinessService _deviceReadinessVerificationService;

		private readonly IDownloadAllPatientDataService _downloadAllPatientDataService;

		private readonly ICleanupPatientAndTestsService _devicePatientAndTestsCleanupService;

		private readonly ICollectDeviceDataGarbageService _deviceGarbageCollectorService;

		private readonly IProvideCommentPhotoDeviceTransmissionService _commentPhotoDeviceTransmissionService;

		private readonly ILoadConfigurationService<AlgoCommonSettings> _loadAlgoCommonSettingsService;

		private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;

		#endregion

		#region ctors

		/// <summary>
		/// Every dependency is required, and a null argument throws ArgumentNullException, so the
		/// download method never checks its fields for null.
		/// </summary>
		public DeviceApiDownloadDataService(IVerifyDeviceReadinessService deviceReadinessVerificationService, IDownloadAllPatientDataService downloadAllPatientDataService, ICleanupPatientAndTestsService devicePatientAndTestsCleanupService, ICollectDeviceDataGarbageService deviceGarbageCollectorService, IProvideCommentPhotoDeviceTransmissionService commentPhotoDeviceTransmissionService, ILoadConfigurationService<AlgoCommonSettings> loadAlgoCommonSettingsService, ICreateDataExchangeResultSetService createDataExchangeResultSetService)
		{
			_deviceReadinessVerificationService = deviceReadinessVerificationService ?? throw new ArgumentNullException(nameof(deviceReadinessVerificationService));
			_downloadAllPatientDataService = downloadAllPatientDataService ?? throw new ArgumentNullException(nameof(downloadAllPatientDataService));
			_devicePatientAndTestsCleanupService = devicePatientAndTestsCleanupService ?? throw new ArgumentNullException(nameof(devicePatientAndTestsCleanupService));
			_deviceGarbageCollectorService = deviceGarbageCollectorService ?? throw new ArgumentNullException(nameof(deviceGarbageCollectorService));
			_commentPhotoDeviceTransmissionService = commentPhotoDeviceTransmissionService ?? throw new ArgumentNullException(nameof(commentPhotoDeviceTransmissionService));
			_loadAlgoCommonSettingsService = loadAlgoCommonSettingsService ?? throw new ArgumentNullException(nameof(loadAlgoCommonSettingsService));
			_createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));
		}

		#endregion

		#region interface methods

		public async Task<(DeviceErrorCode, IDataExchangeResultSet)> TryDownloadAllDeviceDataAsync(ICommunicationChannelService communicationChannelService, AsagDevice device, CancellationToken cancellationToken)
		{
			// This is the set returned on success; it starts empty, is filled only by the filtered
			// patient records, and is passed to the comment photo download.
			var downloadResultSet = _createDataExchangeResultSetService.Create();
			// A new id per call, passed to readiness, patient download and cleanup, so all three
			// receive the same value within one run.
			var sourceId = Guid.NewGuid();

			//	Verify Readiness
			var verifyDeviceReadinessDeviceErrorCode = await _deviceReadinessVerificationService.VerifyAsync(communicationChannelService, sourceId, cancellationToken);
			// Any code other than None is returned unchanged, so the caller sees the specific
			// readiness failure rather than a generic communication error.
			if (verifyDeviceReadinessDeviceErrorCode != DeviceErrorCode.None)
			{
				return (verifyDeviceReadinessDeviceErrorCode, null);
			}

			//	Step 1. Download All Patients
			var (tryDownloadAllPatientsSucceeded, downloadDataExchangeResultSet, _) = await _downloadAllPatientDataService.TryDownloadAllPatientsAsync(communicationChannelService, device!, sourceId, cancellationToken);
			// Records are copied before the success flag is checked, but a failed download returns
			// null, so the copied records are only used after a successful download.
			if (downloadDataExchangeResultSet is not null)
			{
				Parallel.ForEach(downloadDataExchangeResultSet.GetEntityTypes(), type =>
				{
					if (type is null)
					{
						return;
					}

					// Entities that are not IFlashDataRecord map to false through the
					// null-conditional and ?? false, so they are dropped along with records whose
					// IsValid is false.
					var dataExchangeData = downloadDataExchangeResultSet.GetEntities(type).Where(records => (records as IFlashDataRecord)?.IsValid ?? false);

					downloadResultSet.AddEntityRange(type, dataExchangeData);
				});
			}

			if (tryDownloadAllPatientsSucceeded is false)
			{
				return (DeviceErrorCode.CommunicationError, null);
			}


			//	Step 4. Download Comments Photos, Settings and all revision stamps.
			try
			{
				var (tryReceiveCommentPhotosSucceeded, receivedContentInformationEnumerable) = await _commentPhotoDeviceTransmissionService.TryDownloadCommentPhotosAsync(communicationChannelService, downloadResultSet, false, cancellationToken);
				// A null enumerable becomes an empty list, so the scan below runs zero times and
				// the step counts as successful.
				var receivedContentInformationList = receivedContentInformationEnumerable?.ToList() ?? new List<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceDownloadResultStateType>>();
				if (tryReceiveCommentPhotosSucceeded is false)
				{
					return (DeviceErrorCode.CommunicationError, null);
				}

				foreach (var receivedContentInformation in receivedContentInformationList)
				{
					if (receivedContentInformation is null)
					{
						continue;
					}

					// Only a failed download stops the export; any other state, including unknown
					// ones, is ignored.
					switch (receivedContentInformation.TransmissionResult)
					{
						case CommentPhotoDeviceDownloadResultStateType.DownloadFailed:
						{
							// A single failed photo download fails the whole run with
							// FlashDataError, which keeps it distinct from channel failures.
							return (DeviceErrorCode.FlashDataError, null);
						}
					}
				}
			}
			catch (Exception)
			{
				// Any exception from the photo download or the result scan becomes
				// CommunicationError instead of propagating to the caller.
				return (DeviceErrorCode.CommunicationError, null);
			}


			//	Step 7. Cleanup.
			var algoCommonSettings = _loadAlgoCommonSettingsService.Load();
			// Device patient and test data are deleted only under this rule, and only after
			// patients and photos downloaded without error; under any other rule the run goes
			// straight to garbage collection.
			if (algoCommonSettings.DataDeletionRule == InstrumentDataDeletionRule.AfterSuccessfullDownload)
			{
				var tryPatientAndTestCleanupSucceeded = await _devicePatientAndTestsCleanupService.TryCleanupAsync(communicationChannelService, sourceId, cancellationToken);
				if (tryPatientAndTestCleanupSucceeded is false)
				{
					return (DeviceErrorCode.CommunicationError, null);
				}
			}


			//	Step 8. Garbage Collect.
			var tryCollectGarbageSucceeded = await _deviceGarbageCollectorService.TryCollectAsync(communicationChannelService, cancellationToken);
			// Collection runs whether or not cleanup ran, and its failure also discards the
			// downloaded set, even if the device data was already deleted.
			if (tryCollectGarbageSucceeded is false)
			{
				return (DeviceErrorCode.CommunicationError, null);
			}


			//	Exit.
			return (DeviceErrorCode.None, downloadResultSet);
		}
		#endregion
	}
}
