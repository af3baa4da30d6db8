/*
 * Sends the switch-off command to the device and posts the result to a message container created
 * for the given source id. SwitchOffDevice is posted after a one-second wait when the command is
 * performed, and SwitchOffDeviceFailed otherwise. The returned code follows that choice, None or
 * CommandExecutionError.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement;

internal class SwitchOffDeviceService : ISwitchOffDeviceService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly IMessagingContainerManagerService _containerManagerService;

    public SwitchOffDeviceService(IDeviceCommandExecutionService deviceCommandExecutionService,
        IMessagingContainerManagerService containerManagerService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
    }

    public async Task<DeviceErrorCode> SwitchOffAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken)
    {
        var messageContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerSourceId);
        // The channel is handed to the shared execution service first, so the command runs over
        // this call's channel.
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
        var isRebootSuccessfully = true;
        
        var rebootCommand = DeviceCommands.SwitchOff;
        await _deviceCommandExecutionService.ExecuteAsync(rebootCommand, cancellationToken);
        // Any execution state other than Performed counts as failure and skips the wait.
        if (rebootCommand.ExecutionState != DeviceCommandState.Performed)
        {
            isRebootSuccessfully = false;
            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.SwitchOffDeviceFailed);
        }
        else
        {
            // Cancellation during this wait throws from Task.Delay, so no category is added and no
            // code is returned.
            await Task.Delay(1000, cancellationToken);
            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.SwitchOffDevice);
        }

        return isRebootSuccessfully ? DeviceErrorCode.None : DeviceErrorCode.CommandExecutionError;
    }
}
