/*
 * Asks the device whether it is ready for synchronization and maps its answer to a
 * DeviceErrorCode, posting a matching category to a message container created for the given source
 * id. VerifyAsync runs the readiness command, then reads an optional ushort status from the reply
 * payload. CreateContainerMessageByDeviceErrorCode turns the blocking outcomes into container
 * entries. Each call sets the channel on the shared execution service before executing.
 */
using System.Linq;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement;

internal class DeviceReadinessVerificationService : IVerifyDeviceReadinessService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
    private readonly IMessagingContainerManagerService _containerManagerService;

    public DeviceReadinessVerificationService(IDeviceCommandExecutionService deviceCommandExecutionService,
        IDeserializeDeviceRawDataService deviceRawDataDeserializationService,
        IMessagingContainerManagerService containerManagerService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _deviceRawDataDeserializationService = deviceRawDataDeserializationService ?? throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
        _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
    }

    public async Task<DeviceErrorCode> VerifyAsync(ICommunicationChannelService communicationChannelService,
        Guid messageContainerSourceId,
        CancellationToken cancellationToken)
    {
        // A null channel throws before any container is created or any command is sent.
        if (communicationChannelService == null) throw new ArgumentNullException(nameof(communicationChannelService));

        var messageContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerSourceId);
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        var checkReadinessCommand = DeviceCommands.DeviceReady;
        await _deviceCommandExecutionService.ExecuteAsync(checkReadinessCommand, cancellationToken);

        // Any execution state other than Performed is reported as a communication error, whatever
        // the device may have sent.
        if (checkReadinessCommand.ExecutionState != DeviceCommandState.Performed)
        {
            CreateContainerMessageByDeviceErrorCode(messageContainer, DeviceErrorCode.CommunicationError);
            return DeviceErrorCode.CommunicationError;
        }

        // An empty reply means the device is ready but sent no status. It is recorded as
        // DeviceReadyWithoutTypeInformation and treated as success.
        if (!checkReadinessCommand.ReceivedPayloadData.Any())
        {
            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceReadyWithoutTypeInformation);
            return DeviceErrorCode.None;
        }

        // The payload bytes are read as one ushort and compared with the numeric values of the
        // enum members. Only the measuring-mode and user-login values block synchronization; any
        // other value falls through to success.
        var deserializedDeviceErrorCode = _deviceRawDataDeserializationService.Deserialize<ushort>(checkReadinessCommand.ReceivedPayloadData.ToArray());
        if (deserializedDeviceErrorCode == (int)DeviceErrorCode.DeviceInMeasuringMode)
        {
            CreateContainerMessageByDeviceErrorCode(messageContainer, DeviceErrorCode.DeviceInMeasuringMode);
            return DeviceErrorCode.DeviceInMeasuringMode;
        }

        if (deserializedDeviceErrorCode == (int)DeviceErrorCode.DeviceWaitsForUserLogin)
        {
            CreateContainerMessageByDeviceErrorCode(messageContainer, DeviceErrorCode.DeviceWaitsForUserLogin);
            return DeviceErrorCode.DeviceWaitsForUserLogin;
        }

        // Cancellation is checked only on this success path. The earlier returns give their code
        // even if the token was cancelled after the command finished.
        cancellationToken.ThrowIfCancellationRequested();
        return DeviceErrorCode.None;
    }

    /// <summary>
    /// Adds at most one category to the container per call. None and any code not listed add
    /// nothing.
    /// </summary>
    private void CreateContainerMessageByDeviceErrorCode(IMessagingService<JalrovexDeviceDataSynchronizationCategory> messageContainer, DeviceErrorCode deviceErrorCode)
    {
        switch (deviceErrorCode)
        {
            case DeviceErrorCode.CommunicationError:
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceCommunicationError);
                break;
            case DeviceErrorCode.CommonError:
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceGeneralError);
                break;
            case DeviceErrorCode.DeviceInMeasuringMode: // ERR_DataLogger_NewAnonData
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceTemporarilyNotAvailable);
                break;
            case DeviceErrorCode.DeviceWaitsForUserLogin: // ERR_DataLogger_ReconData
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceUserLoginRequired);
                break;
            case DeviceErrorCode.None:
            default:
                // do nothing
                break;
        }
    }
}
