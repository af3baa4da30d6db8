/*
 * Checks whether a device answers by sending a one-byte echo command, retrying until one attempt
 * is performed or the retry count is used up. The channel is assigned to the shared execution
 * service before the loop. Each attempt applies the caller's timeout as the first acknowledge
 * timeout.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement;

internal class PingDeviceService : IPingDeviceService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

    public PingDeviceService(IDeviceCommandExecutionService deviceCommandExecutionService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
    }

    public async Task<bool> CanPingAsync(ICommunicationChannelService communicationChannelService, ushort maxPingRetries, ushort maxTimeoutMs, CancellationToken cancellationToken)
    {
        if (communicationChannelService == null) throw new ArgumentNullException(nameof(communicationChannelService));
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
        
        var currentPingRetries = 0;
        var pingDataPackage = new List<byte>()
        {
            (byte)'A'
        };

        var isPingSuccessfully = false;
        // The do-while always makes at least one attempt. For example, maxPingRetries 3 gives
        // attempts at counts 0, 1 and 2, and 0 still gives one attempt, since the count becomes 1
        // before the test.
        do
        {
            var pingCommand = DeviceCommands.EchoPayload;
            pingCommand.DeviceRawDataPayLoad = pingDataPackage;
            pingCommand.FirstAcknowledgeTimeout = maxTimeoutMs;
            // There is no pause between attempts, and the loop does not check the token itself;
            // cancellation is left to ExecuteAsync.
            await _deviceCommandExecutionService.ExecuteAsync(pingCommand, cancellationToken);
            
            if (pingCommand.ExecutionState == DeviceCommandState.Performed)
            {
                isPingSuccessfully = true;
                break;
            }

            currentPingRetries++;
        } while (currentPingRetries < maxPingRetries);

        return isPingSuccessfully;
    }
}
