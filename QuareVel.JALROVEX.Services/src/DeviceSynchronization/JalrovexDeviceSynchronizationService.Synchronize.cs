/*
 * SynchronizeAsync runs as a straight sequence: each step first raises ProgressChanged, and any
 * failed check returns through Fail. The summary data object is filled in as the run goes, so a
 * failure summary carries whatever device and flash data were gathered up to that point. Device
 * discovery is paused for the connection string on entry and resumed in the finally block however
 * the run ends. A channel already in the context is borrowed; otherwise one is obtained here and
 * disposed at the end.
 */
namespace QuareVel.JALROVEX.Services.DeviceSynchronization;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Contracts.DeviceSynchronization.Model;
using Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using JALROVEX.Model;
using JALROVEX.Model.DeviceManagement;
using JALROVEX.Model.DeviceSynchronization;
using JALROVEX.Model.FileSystem;
using JALROVEX.Model.Firmwares;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using Resources;

/// <summary>
/// One synchronization run of a connected device, in the order of its progress steps: readiness,
/// an urgent firmware update, communication options and device information, the download of
/// patients and tests into the database, the configuration upload, a firmware update, a docking
/// station update and the unlocking of the device users.
/// </summary>
internal partial class JalrovexDeviceSynchronizationService
{
    /// <summary>
    /// Every progress event receives this step list: every enum member except None and Cancelling,
    /// ordered by numeric value, so listeners can place the current step among all steps.
    /// </summary>
    private static readonly AsagDeviceSynchronizationProgressStep[] SynchronizationSteps =
        Enum.GetValues(typeof(AsagDeviceSynchronizationProgressStep)).Cast<AsagDeviceSynchronizationProgressStep>()
            .Where(step => step is not AsagDeviceSynchronizationProgressStep.None and not AsagDeviceSynchronizationProgressStep.Cancelling)
            .ToArray();

    public async Task<DtoBusinessEntity?> SynchronizeAsync(IAsagDeviceSynchronizationContext asagSynchronizationContext, CancellationToken cancellationToken)
    {
        var messageContainerId = asagSynchronizationContext.MessageServiceContainerId;
        // A context device that is not an AsagDevice ends the run at once, before discovery is
        // paused and without setting any summary.
        var asagDevice = asagSynchronizationContext.Device as AsagDevice;
        var synchronizationSummaryData = new AsagDeviceSynchronizationSummaryData { AsagDevice = asagDevice };
        if (asagDevice == null)
            return new DtoBusinessEntity(false);

        var synchronizationMessages = _messagingContainerManager.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerId);
        // Recorded before the channel may be assigned below, so the finally block knows whether
        // the channel belongs to the caller and must stay open.
        var hasActiveCommunicationChannel = asagSynchronizationContext.CommunicationChannelService != null;
        _deviceDiscoveryService.PauseDevice(asagSynchronizationContext.DeviceConnectionString);
        try
        {
            ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.PreparingSync);
            // Only when the caller supplied no channel is a new one awaited for the connection
            // string; a null result fails the run at the next check.
            asagSynchronizationContext.CommunicationChannelService ??=
                await _communicationChannelFactoryService.GetWhenAvailable(asagSynchronizationContext.DeviceConnectionString, cancellationToken);
            var communicationChannel = asagSynchronizationContext.CommunicationChannelService;
            // A missing channel, or any readiness code other than None, stops the run before
            // firmware is checked.
            if (communicationChannel == null
                || await _deviceReadinessVerificationService.VerifyAsync(communicationChannel, messageContainerId, cancellationToken) != DeviceErrorCode.None)
                return Fail(messageContainerId, synchronizationSummaryData);

            ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.CheckingDeviceFirmware);
            var deviceStorage = await _deviceStorageInformationService.GetAsync(asagSynchronizationContext, cancellationToken);
            var firmwarePackage = await _deviceFirmwareProviderService.GetLatestAsync(asagDevice, cancellationToken);
            // Without a package from the provider, no update is considered. The value computed
            // here is used twice: for the urgent update now, and for a regular update after the
            // configuration upload.
            var firmwareUpdateAvailability = firmwarePackage == null
                ? FirmwareUpdateAvailability.NoFirmwareUpdateAvailable
                : _jalrovexFirmwareUpdateVerificationService.IsUpdateAvailable(asagSynchronizationContext, deviceStorage, firmwarePackage);
            // An urgent update runs before communication options are applied and any data is
            // exchanged, and its failure aborts the whole run.
            if (firmwareUpdateAvailability == FirmwareUpdateAvailability.UrgentFirmwareUpdateRequired)
            {
                ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.RunningUrgentFirmwareUpdate);
                if (!await TryPerformFirmwareUpdateAsync(asagSynchronizationContext, asagDevice, deviceStorage, cancellationToken))
                    return Fail(messageContainerId, synchronizationSummaryData);
            }

            ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.InitializingCommunication);
            await _jalrovexCommunicationOptionsSetupService.ApplyOptionsAsync(communicationChannel, messageContainerId, cancellationToken);
            // Device information is read after the optional urgent update, and the freshly read
            // device replaces the context device for the rest of the run and in the summary.
            var (deviceInformation, deviceInformationResult) = await _jalrovexDeviceInformationService.TryGetAsync(communicationChannel, cancellationToken);
            if (deviceInformation == null || deviceInformationResult != DeviceErrorCode.None)
                return Fail(messageContainerId, synchronizationSummaryData);
            asagDevice = deviceInformation;
            synchronizationSummaryData.AsagDevice = asagDevice;

            // Patients and tests come down only from a device with communication licence; without
            // it the configuration is still uploaded (the upload leaves out the work-list patients).
            var storedPatientIds = Enumerable.Empty<Guid>();
            // A null licence is treated like one without the communication licence, because the
            // comparison is against true.
            var license = await _deviceLicenseInformationService.GetLicenseAsync(communicationChannel, cancellationToken);
            if (license?.HasCommunicationLicense == true)
            {
                ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.DownloadingData);
                var (isDownloaded, downloadedData, downloadedFlashData) =
                    await _jalrovexPatientDataDownloadService.TryDownloadAllPatientsAsync(communicationChannel, asagDevice, messageContainerId, cancellationToken);
                // Set before the success check, so the flash data that was read also appears in a
                // failure summary.
                synchronizationSummaryData.DownloadedFlashData = downloadedFlashData;
                if (!isDownloaded || downloadedData == null)
                    return Fail(messageContainerId, synchronizationSummaryData);

                ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.IntegratingData);
                var storeResult = await _storeDataExchangeResultSetService.StoreAsync(asagDevice, downloadedData, messageContainerId, cancellationToken);
                if (!storeResult.IsOperationSuccessful)
                    return Fail(messageContainerId, synchronizationSummaryData);
                // The identifiers the store returned go to the configuration upload; if Entities
                // is null, the empty sequence is kept.
                storedPatientIds = storeResult.Entities ?? storedPatientIds;
            }
            else
                synchronizationMessages.Add(JalrovexDeviceDataSynchronizationCategory.NoCommunicationLicense);

            ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.SendingConfigurationData);
            // The registration is looked up by the serial just read from the device; with no match
            // it is null, and the instrument id passed on is null too.
            var instrumentRegistration = (await _loadInstrumentService.LoadByFilterAsync(new DtoInstrumentLoadFilter { Serial = asagDevice.Serial }, cancellationToken))
                .FirstOrDefault();
            // A device without a type asks the platform provider for the type with value 0.
            var configuration = await _deviceConfigurationAcquisitionService.GetAsync(asagDevice,
                _deviceApplicationPlatformProviderService.Get(asagDevice.DeviceType ?? 0), instrumentRegistration, asagDevice,
                instrumentRegistration?.Instrument?.Id, asagDevice, asagDevice, asagDevice, cancellationToken);
            if (!configuration.IsOperationSuccessful || configuration.Entity == null)
                return Fail(messageContainerId, synchronizationSummaryData);
            var (isUploaded, uploadedData) = await _jalrovexUploadConfigurationService.TryUploadConfigurationDataAsync(communicationChannel,
                configuration.Entity, asagDevice, storedPatientIds, messageContainerId, cancellationToken);
            // Stored before the check, like the downloaded data, so the uploaded flash data is in
            // the summary even when the upload fails.
            synchronizationSummaryData.ConfigurationFlashData = uploadedData;
            if (!isUploaded)
                return Fail(messageContainerId, synchronizationSummaryData);

            // Regular and additional-content updates run only after the configuration upload. The
            // urgent case is not in this set, so an update already run earlier is not repeated
            // here.
            if (firmwareUpdateAvailability is FirmwareUpdateAvailability.NewFirmwareAvailable or FirmwareUpdateAvailability.UpdatedAdditionalContentAvailable)
            {
                ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.RunningFirmwareUpdate);
                if (!await TryPerformFirmwareUpdateAsync(asagSynchronizationContext, asagDevice, deviceStorage, cancellationToken))
                    return Fail(messageContainerId, synchronizationSummaryData);
            }

            if (await IsDockingStationUpdateRequiredAsync(asagSynchronizationContext, cancellationToken))
            {
                ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.RunningDockingStationUpdate);
                if (!await _dockingStationSoftwareSynchronizationService.UpdateDockingStationAsync(asagSynchronizationContext, cancellationToken))
                    return Fail(messageContainerId, synchronizationSummaryData);
            }

            ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.UnlockingDeviceUsers);
            // The results of unlocking and of closing the message panel are not checked, so
            // neither step can fail the run.
            await _unlockDeviceUserService.TryUnlockDeviceUsersAsync(asagSynchronizationContext, cancellationToken);
            await TryCloseDeviceMessagePanel(communicationChannel, cancellationToken);

            ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.CompletedSync);
            // This is the only path that sets a successful summary; every other exit after the
            // device check goes through Fail.
            _messagingContainerManager.SetSummary(messageContainerId, JalrovexDeviceSynchronizationSummary.DeviceSynchronizationSuccessfully,
                synchronizationSummaryData, true);
            return new DtoBusinessEntity(true);
        }
        catch (OperationCanceledException)
        {
            // Cancellation thrown by any awaited step lands here. It adds a two-line cancellation
            // message and then fails the run, without logging.
            ReportProgress(asagSynchronizationContext, AsagDeviceSynchronizationProgressStep.Cancelling);
            synchronizationMessages.Add(JalrovexDeviceDataSynchronizationCategory.DeviceGeneralError, StringResources.DeviceSynchronization_OperationCancelled1
                + Environment.NewLine + StringResources.DeviceSynchronization_OperationCancelled2);
            return Fail(messageContainerId, synchronizationSummaryData);
        }
        catch (Exception exception)
        {
            // Any other exception is logged and turned into a failed result rather than passed on
            // to the caller.
            _logger.Error(exception, "Failure while synchronizing device.");
            return Fail(messageContainerId, synchronizationSummaryData);
        }
        finally
        {
            // Only a channel opened here is closed here.
            if (!hasActiveCommunicationChannel && asagSynchronizationContext.CommunicationChannelService != null)
            {
                // Clearing the context's channel after disposing it means a later run with the
                // same context opens a new one.
                asagSynchronizationContext.CommunicationChannelService.Dispose();
                asagSynchronizationContext.CommunicationChannelService = null;
            }

            _deviceDiscoveryService.ResumeDevice(asagSynchronizationContext.DeviceConnectionString);
        }
    }

    /// <summary>
    /// Records a failed summary with the data collected so far; callers return its result directly.
    /// </summary>
    private DtoBusinessEntity Fail(Guid messageContainerId, AsagDeviceSynchronizationSummaryData synchronizationSummaryData)
    {
        _messagingContainerManager.SetSummary(messageContainerId, JalrovexDeviceSynchronizationSummary.DeviceSynchronizationFailed, synchronizationSummaryData, false);
        return new DtoBusinessEntity(false);
    }

    /// <summary>
    /// Each event carries the context, the full step list and the current step; with no
    /// subscribers, nothing happens.
    /// </summary>
    private void ReportProgress(IAsagDeviceSynchronizationContext asagSynchronizationContext, AsagDeviceSynchronizationProgressStep currentStep) =>
        ProgressChanged?.Invoke(this, new AsagDeviceSynchronizationEventArgs(asagSynchronizationContext, SynchronizationSteps, currentStep));
}
