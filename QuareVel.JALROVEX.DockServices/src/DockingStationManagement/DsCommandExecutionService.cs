/*
 * Sends one docking-station command over the channel held by a device synchronization context and
 * collects the reply bytes. Execute and ExecuteAsync follow the same path: copy the payload, pick
 * a watchdog by command kind, subscribe a handler that appends incoming bytes to a locked list,
 * activate the watchdog, write, then poll every 50 ms until bytes arrive, the timeout flag is set
 * or the watchdog stops. Afterwards the watchdog is deactivated, the outcome is classified, and
 * the handler is removed in a finally block. Unexpected exceptions are logged and rethrown, while
 * cancellation passes through unlogged.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.JALROVEX.DockServices.Model.DsCommandManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;
using QuareVel.JALROVEX.DockServices.Model;
using QuareVel.Timer.Contracts.Services;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement;

/// <summary>
/// Only the logger and watchdog factory live between calls; each call builds its own buffer,
/// timeout flag, handler and watchdog.
/// </summary>
internal class DsCommandExecutionService : IExecuteDsCommandService
{
    #region private fields

    private readonly ILogger _logger;
    private readonly IWatchdogFactoryService _watchDogFactoryService;

    #endregion

    #region constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DsCommandExecutionService" /> class.
    /// </summary>
    public DsCommandExecutionService(
        ILogFactoryService logFactory,
        IWatchdogFactoryService watchdogFactoryService)
    {
        // The log factory is only used here to create the logger and is not stored.
        if (logFactory == null) throw new ArgumentNullException(nameof(logFactory));

        _watchDogFactoryService = watchdogFactoryService ??
                                  throw new ArgumentNullException(nameof(watchdogFactoryService));

        _logger = logFactory.Create(Constants.LoggerName);
    }

    #endregion

    #region public members

    /// <inheritdoc />
    public (DsCommandState Result, byte[] ResultBytes) Execute(IAsagDeviceSynchronizationContext deviceSynchronizationContext, DsCommandBase dsCommand)
    {
        //get communication service
        var communicationService = deviceSynchronizationContext.CommunicationChannelService
                                   ?? throw new InvalidOperationException("No communication channel in device synchronization context available.");

        //get watchdog for qvs communication error detection
        IWatchdogService watchDog = null;

        //create new list for command response buffering
        var receivedCommandData = new List<byte>();

        // Declared before the try so the outer finally can unsubscribe it, including on the early
        // empty-payload return where it is still null.
        EventHandler<ChannelDataReceivedEventArgs> channelDataReceived = null;
        // Set by the watchdog callback and read by the polling loop through the closure.
        var isCommandTimedOut = false;
        try
        {
            // Copied once so the emptiness check and the write see the same bytes.
            var fullCommand = dsCommand.RawDataPayLoad.ToArray();

            //if no raw command data just return - this can be checked outside before executing the command :)
            if (!fullCommand.Any()) return (DsCommandState.None, Array.Empty<byte>());

            // Sending commands use the acknowledge timeout cast to int, and receiving commands use
            // the receive timeout. Any other subtype gets no watchdog, so the polling loop is
            // skipped and the buffer is checked right after the write.
            if (dsCommand is DsSendingCommand qVSSendingCommand)
            {
                watchDog = _watchDogFactoryService.Create((int)qVSSendingCommand.AcknowledgeTimeoutMs, () => { isCommandTimedOut = true; });
            }
            else if (dsCommand is DsReceivingCommand qVSReceivingCommand)
            {
                watchDog = _watchDogFactoryService.Create(qVSReceivingCommand.ReceiveTimeoutMs, () => { isCommandTimedOut = true; });
            }

            // Ignores null arguments and empty chunks; locks the same list the loop reads so
            // appends and checks do not interleave.
            channelDataReceived = (s, e) =>
            {
                if (e is not { } received || !received.RawData.Any()) return;
                lock (receivedCommandData) receivedCommandData.AddRange(received.RawData);
            };
            // Subscribed before the write so a reply arriving straight after it is not lost.
            communicationService.ChannelDataReceivedEventHandler += channelDataReceived;

            try
            {
                _logger.Info($"QDock command \"{dsCommand.ExecutionCommand}\" is being executed...");

                //activate watchdog
                watchDog?.Activate();

                communicationService.Write(fullCommand);

                //wiat until watchdog is in alarm state or response received
                while (watchDog?.IsRunning ?? false)
                {
                    // The loop leaves as soon as any byte is buffered, not when a whole reply is
                    // in; later chunks keep being appended until the handler is removed in
                    // finally, so they can still appear in the result.
                    Thread.Sleep(50);
                    lock (receivedCommandData) if (receivedCommandData.Any() || isCommandTimedOut) break;
                }

            }
            finally
            {
                // In finally so the watchdog stops even when Write throws.
                watchDog?.DeActivate();
            }

            // Checked before the timeout flag, so a timeout with nothing received reports Failed;
            // TimedOut is only returned when some bytes arrived and the flag was also set.
            lock (receivedCommandData) if (!receivedCommandData.Any())
            {
                _logger.Error($"QDock command \"{dsCommand.ExecutionCommand}\" failed (sync). No data received from docking station.");
                return (DsCommandState.Failed, Array.Empty<byte>());
            }

            if (isCommandTimedOut)
            {
                _logger.Error($"QDock raised a timeout for command \"{dsCommand.ExecutionCommand}\" (sync).");
                return (DsCommandState.TimedOut, Array.Empty<byte>());
            }

            if (dsCommand is DsSendingCommand sendingCommand)
            {
                //check ack value
                var acknowledge = receivedCommandData[0];
                // Only the first received byte is compared with the expected acknowledge; the
                // returned array still starts with that byte.
                if (sendingCommand.CommandExecutionAcknowledge != acknowledge)
                {
                    _logger.Error($"QDock returned invald acknowledge 0x{acknowledge:X4} for command \"{dsCommand.ExecutionCommand}\" (sync).");
                    return (DsCommandState.Failed, Array.Empty<byte>());
                }
            }

            _logger.Info($"QDock command \"{dsCommand.ExecutionCommand}\" has been executed successfully (sync).");
            // Returns a copy taken under the lock, so later appends by a still-subscribed handler
            // do not change it.
            lock (receivedCommandData) return (DsCommandState.Successfully, receivedCommandData.ToArray());
        }
        catch (Exception e)  when (!(e is OperationCanceledException))
        {
            // Logged once here and rethrown unchanged; OperationCanceledException is excluded by
            // the filter so cancellation is not logged as a failure.
            _logger.Error(e, $"Failure while sending docking station command \"{dsCommand.ExecutionCommand}\" (sync)");
            throw;
        }
        finally
        {
            // Always removed, so the handler does not keep appending to this call's buffer after
            // it returns.
            communicationService.ChannelDataReceivedEventHandler -= channelDataReceived;
        }
    }

    /// <inheritdoc />
    public async Task<(DsCommandState Result, byte[] ResultBytes)> ExecuteAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, DsCommandBase dsCommand, CancellationToken cancellationToken)
    {
        //get communication service
        var communicationChannelService = deviceSynchronizationContext.CommunicationChannelService
                                          ?? throw new InvalidOperationException("No communication channel in device synchronization context available.");

        //get watchdog for qvs communication error detection
        IWatchdogService watchDog = null;

        //create new list for command response buffering
        var receivedCommandData = new List<byte>();

        // Same role as in Execute: kept outside the try for the final unsubscription.
        EventHandler<ChannelDataReceivedEventArgs> channelDataReceived = null;
        var isCommandTimedOut = false;
        try
        {
            var fullCommand = dsCommand.RawDataPayLoad.ToArray();

            //if no raw command data just return - this can be checked outside before executing the command :)
            if (!fullCommand.Any()) return (DsCommandState.None, Array.Empty<byte>());

            if (dsCommand is DsSendingCommand qVSSendingCommand)
            {
                // Same watchdog choice as Execute; other command kinds skip waiting entirely.
                watchDog = _watchDogFactoryService.Create((int)qVSSendingCommand.AcknowledgeTimeoutMs, () => { isCommandTimedOut = true; });
            }
            else if (dsCommand is DsReceivingCommand qVSReceivingCommand)
            {
                watchDog = _watchDogFactoryService.Create(qVSReceivingCommand.ReceiveTimeoutMs, () => { isCommandTimedOut = true; });
            }

            channelDataReceived = (s, e) =>
            {
                if (e is not { } received || !received.RawData.Any()) return;
                lock (receivedCommandData) receivedCommandData.AddRange(received.RawData);
            };
            // Subscribed before WriteAsync for the same reason as in Execute.
            communicationChannelService.ChannelDataReceivedEventHandler += channelDataReceived;

            try
            {
                _logger.Info($"QDock command \"{dsCommand.ExecutionCommand}\" is being executed...");

                //activate watchdog
                watchDog?.Activate();

                // The token is passed to the write, so cancellation can surface here as an
                // exception that bypasses the logging catch.
                await communicationChannelService.WriteAsync(fullCommand, cancellationToken);

                //wiat until watchdog is in alarm state or response received
                while (watchDog?.IsRunning ?? false)
                {
                    // Checked before each delay; Task.Delay also throws if the token is cancelled
                    // while waiting.
                    cancellationToken.ThrowIfCancellationRequested();
                    await Task.Delay(50, cancellationToken);
                    lock (receivedCommandData) if (receivedCommandData.Any() || isCommandTimedOut) break;
                }

            }
            finally
            {
                watchDog?.DeActivate();
            }

            // Reached only when cancellation was requested but the loop ended without throwing,
            // for example right after bytes arrived or when no watchdog existed; any buffered data
            // is discarded and Failed is returned.
            if (cancellationToken.IsCancellationRequested)
            {
                _logger.Error($"QDock command \"{dsCommand.ExecutionCommand}\" cancelled (async).");
                return (DsCommandState.Failed, Array.Empty<byte>());
            }

            // As in Execute, empty takes precedence over timeout, giving Failed rather than
            // TimedOut.
            lock (receivedCommandData) if (!receivedCommandData.Any())
            {
                _logger.Error($"QDock command \"{dsCommand.ExecutionCommand}\" failed (async). No data received from docking station.");
                return (DsCommandState.Failed, Array.Empty<byte>());
            }

            if (isCommandTimedOut)
            {
                _logger.Error($"QDock raised a timeout for command \"{dsCommand.ExecutionCommand}\" (async).");
                return (DsCommandState.TimedOut, Array.Empty<byte>());
            }

            if (dsCommand is DsSendingCommand sendingCommand)
            {
                //check ack value
                var acknowledge = receivedCommandData[0];
                // Compares only the first byte against the expected acknowledge.
                if (sendingCommand.CommandExecutionAcknowledge != acknowledge)
                {
                    _logger.Error($"QDock returned invald acknowledge 0x{acknowledge:X4} for command \"{dsCommand.ExecutionCommand}\" (async).");
                    return (DsCommandState.Failed, Array.Empty<byte>());
                }
            }

            _logger.Info($"QDock command \"{dsCommand.ExecutionCommand}\" has been executed successfully (async).");
            // Copy under the lock, acknowledge byte included.
            lock (receivedCommandData) return (DsCommandState.Successfully, receivedCommandData.ToArray());
        }
        catch (Exception e)  when (!(e is OperationCanceledException))
        {
            _logger.Error(e, $"Failure while sending docking station command \"{dsCommand.ExecutionCommand}\" (async)");
            throw;
        }
        finally
        {
            // Removed on every exit path, including cancellation exceptions.
            communicationChannelService.ChannelDataReceivedEventHandler -= channelDataReceived;
        }
    }

    #endregion
}
