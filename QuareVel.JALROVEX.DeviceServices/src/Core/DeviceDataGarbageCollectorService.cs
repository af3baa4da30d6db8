/*
 * Runs two device housekeeping commands, CollectGarbage and EmptyOrphan, over a channel the caller
 * supplies. Each method stores the channel on the shared execution service, executes the matching
 * command from DeviceCommands, and returns true only if its execution state is Performed.
 * Exceptions from execution are not caught here and reach the caller.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core;

internal class DeviceDataGarbageCollectorService : ICollectDeviceDataGarbageService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

    public DeviceDataGarbageCollectorService(IDeviceCommandExecutionService deviceCommandExecutionService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
    }

    public async Task<bool> TryCollectAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
    {
        // The wait for the device's first acknowledgement is raised to 45000 ms (45 s); as a
        // ushort constant it must stay at or below 65535.
        const ushort gcTimeoutMs = 45000;

        if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        var collectGarbageCommand = DeviceCommands.CollectGarbage;
        collectGarbageCommand.FirstAcknowledgeTimeout = gcTimeoutMs;

        await _deviceCommandExecutionService.ExecuteAsync(collectGarbageCommand, cancellationToken);

        return collectGarbageCommand.ExecutionState == DeviceCommandState.Performed;
    }

    /// <summary>
    /// Unlike TryCollectAsync, this method leaves the command's timeouts at whatever DeviceCommands
    /// supplies.
    /// </summary>
    public async Task<bool> TryEmptyOrphanAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
    {
        if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        var collectGarbageCommand = DeviceCommands.EmptyOrphan;

        await _deviceCommandExecutionService.ExecuteAsync(collectGarbageCommand, cancellationToken);

        return collectGarbageCommand.ExecutionState == DeviceCommandState.Performed;
    }
}
