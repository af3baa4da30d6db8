/*
 * Asks the device to remove its duplicate records by sending one command through the shared
 * command execution service, and reports whether the device performed it. The channel is assigned
 * to the execution service before the command runs, so each call sets it first.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core;

internal class DeleteDuplicateDeviceRecordsService : IDeleteDuplicateDeviceRecordsService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

    public DeleteDuplicateDeviceRecordsService(IDeviceCommandExecutionService deviceCommandExecutionService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
    }

    public async Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
    {
        // A null channel throws before anything is sent. Exceptions from ExecuteAsync are not
        // caught here and reach the caller.
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService ?? throw new ArgumentNullException(nameof(communicationChannelService));

        var deleteDuplicateRecordsCommand = DeviceCommands.DeleteDuplicates;
        await _deviceCommandExecutionService.ExecuteAsync(deleteDuplicateRecordsCommand, cancellationToken);
        return deleteDuplicateRecordsCommand.ExecutionState == DeviceCommandState.Performed;
    }
}
