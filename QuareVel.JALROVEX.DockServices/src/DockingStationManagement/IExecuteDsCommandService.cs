using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.DockServices.Model.DsCommandManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement;

/// <summary>
/// Command execution service.
/// </summary>
internal interface IExecuteDsCommandService
{

    /// <summary>
    /// Executes docking station commamd using dock device (synchronous).
    /// </summary>
    /// <param name="deviceSynchronizationContext">The device synchronization context.</param>
    /// <param name="dsCommand">The command to execute on the device.</param>
    /// <returns>The command execution result: <see cref="DsCommandState"/> and command execution result bytes.</returns>
    (DsCommandState Result, byte[] ResultBytes) Execute(IAsagDeviceSynchronizationContext deviceSynchronizationContext, DsCommandBase dsCommand);

    /// <summary>
    /// Executes docking station commamd using dock device (asynchronous).
    /// </summary>
    /// <param name="deviceSynchronizationContext">The device synchronization context.</param>
    /// <param name="dsCommand">The command to execute on the device.</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns>The task with the command execution result: <see cref="DsCommandState"/> and command execution result bytes.</returns>
    Task<(DsCommandState Result, byte[] ResultBytes)> ExecuteAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, DsCommandBase dsCommand, CancellationToken cancellationToken);
}
