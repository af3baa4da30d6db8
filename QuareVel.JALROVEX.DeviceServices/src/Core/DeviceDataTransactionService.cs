/*
 * Starts and commits a configuration transaction on a device, over a channel the caller supplies.
 * Each method stores the channel on the shared execution service, runs its command, and reports
 * true only when the command ends as Performed. Nothing here tracks whether a transaction is open,
 * so running start before commit is left to the caller. A null channel throws, and exceptions from
 * execution pass through.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core;

internal class DeviceDataTransactionService : IProvideDeviceDataTransactionService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;

    public DeviceDataTransactionService(IDeviceCommandExecutionService deviceCommandExecutionService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
    }

    /// <summary>
    /// A failed or unfinished start command gives false rather than an exception; only Performed
    /// counts as success.
    /// </summary>
    public async Task<bool> StartAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
    {
        if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        var startConfigurationTranscationCommand = DeviceCommands.StartConfigurationTransaction;

        await _deviceCommandExecutionService.ExecuteAsync(startConfigurationTranscationCommand, cancellationToken);

        return startConfigurationTranscationCommand.ExecutionState == DeviceCommandState.Performed;
    }

    /// <summary>
    /// Mirrors StartAsync with the commit command and does not check that StartAsync ran before it.
    /// </summary>
    public async Task<bool> CommitAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken)
    {
        if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        var commitConfigurationCommand = DeviceCommands.CommitConfigurationTransaction;

        await _deviceCommandExecutionService.ExecuteAsync(commitConfigurationCommand, cancellationToken);

        return commitConfigurationCommand.ExecutionState == DeviceCommandState.Performed;
    }
}
