/*
 * Changes the communication speed in step with the device. Each method sends a set-baud-rate
 * command carrying the target speed as a serialized uint over the channel's current speed, and
 * switches the channel's own speed only after the device reports the command as performed.
 * SwitchToMaxSpeedAsync and SwitchToDefaultSpeedAsync take their target from the channel,
 * SwitchSpeedAsync from its argument, and only the max-speed path also consults the
 * synchronization settings. The injected command execution service is shared state: each method
 * assigns the channel to it before executing, so a call leaves that service pointing at the last
 * channel used. No method reports failure; when the command is not performed the channel keeps its
 * old speed.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;

using QuareVel.Configuration.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core
{
  /// <summary>
  ///   <para>Describes the <see cref="SwitchCommunicationSpeedService" /> class</para>
  /// </summary>
  /// <remarks>
  ///   <para>The <see cref="SwitchCommunicationSpeedService" /> class implements the <see cref="ISwitchCommunicationSpeedService" /> interface.</para>
  /// </remarks>
  internal class SwitchCommunicationSpeedService : ISwitchCommunicationSpeedService
  {
    #region private readonly Fields

    /// <summary>
    /// Turns the target speed into the raw byte payload of the baud-rate command.
    /// </summary>
    private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;
    /// <summary>
    /// Sends commands over whatever channel was last assigned to its CommunicationChannelService
    /// property.
    /// </summary>
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    /// <summary>
    /// Supplies UseHighSpeedMode, which gates only the switch to maximum speed.
    /// </summary>
    private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings> _loadDeviceSynchronizationSettingsService;

    #endregion

    #region Defaults

    /// <summary>Initializes a new instance of the <see cref="SwitchCommunicationSpeedService" /> class</summary>
    public SwitchCommunicationSpeedService(ISerializeDeviceRawDataService deviceRawDataSerializationService, IDeviceCommandExecutionService deviceCommandExecutionService, ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService)
    {
      _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException("deviceRawDataSerializationService");
      _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException("deviceCommandExecutionService");
      _loadDeviceSynchronizationSettingsService = loadDeviceSynchronizationSettingsService ?? throw new ArgumentNullException("loadDeviceSynchronizationSettingsService");
    }

    #endregion

    #region ISwitchCommunicationSpeedService

    /// <summary>Executes set maximum speed process</summary>
    /// <param name="communicationChannelService">The communication service</param>
    /// <param name="messageContainerSourceId">The message container source Guid</param>
    /// <param name="cancellationToken">The cancellation token</param>
    public async Task SwitchToMaxSpeedAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken)
    {      
      if (communicationChannelService == null)
      {
        throw new ArgumentNullException("communicationChannelService");
      }

      // When the channel is already at maximum, no command is sent, so repeated calls leave the
      // device untouched.
      if (communicationChannelService.Speed == communicationChannelService.MaxSpeed)
      {
        return;
      }

      var asagDeviceSynchronizationSettings = _loadDeviceSynchronizationSettingsService.Load();
      // With high-speed mode turned off in the settings, the channel stays at its current speed
      // even though it is below maximum.
      if (!asagDeviceSynchronizationSettings.UseHighSpeedMode)
      {
        return;
      }

      // Must come before ExecuteAsync, since the execution service sends over the channel held in
      // this property.
      _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

      var setConnectionSpeedCommand = DeviceCommands.SetBaudRate;
      // The speed enum is cast to uint and serialized; a null serializer result gives an empty
      // payload rather than an exception here.
      setConnectionSpeedCommand.DeviceRawDataPayLoad = _deviceRawDataSerializationService.Serialize<uint>((uint)communicationChannelService.MaxSpeed)?.ToList() ?? new List<byte>();
      await _deviceCommandExecutionService.ExecuteAsync(setConnectionSpeedCommand, cancellationToken);

      // The command goes out at the old speed, so the local speed changes only after the device
      // confirms it; on any other state both sides stay at the old speed.
      if (setConnectionSpeedCommand.ExecutionState == DeviceCommandState.Performed)
      {
        //switch communication speed
        communicationChannelService.Speed = communicationChannelService.MaxSpeed;
        // Pauses 100 ms after the switch before returning; a token cancelled during this wait
        // makes Task.Delay throw even though the speed has already changed.
        await Task.Delay(100, cancellationToken);
      }
    }

    /// <summary>Executes set default speed process</summary>
    /// <param name="communicationChannelService">The communication service</param>
    /// <param name="messageContainerSourceId">The message container source Guid</param>
    /// <param name="cancellationToken">The cancellation token</param>
    public async Task SwitchToDefaultSpeedAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken)
    {      
      if (communicationChannelService == null)
      {
        throw new ArgumentNullException("communicationChannelService");
      }

      // Same short-circuit as the max-speed path, but with no settings check, so a return to
      // default speed is always attempted.
      if (communicationChannelService.Speed == communicationChannelService.DefaultSpeed)
      {
        return;
      }

      // Re-points the shared execution service at this channel before sending.
      _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

      var setConnectionSpeedCommand = DeviceCommands.SetBaudRate;
      setConnectionSpeedCommand.DeviceRawDataPayLoad = _deviceRawDataSerializationService.Serialize<uint>((uint)communicationChannelService.DefaultSpeed)?.ToList() ?? new List<byte>();
      await _deviceCommandExecutionService.ExecuteAsync(setConnectionSpeedCommand, cancellationToken);

      if (setConnectionSpeedCommand.ExecutionState == DeviceCommandState.Performed)
      {
        //switch communication speed
        communicationChannelService.Speed = communicationChannelService.DefaultSpeed;
        await Task.Delay(100, cancellationToken);
      }
    }

    /// <summary>Executes set speed process</summary>
    /// <param name="communicationChannelService">The communication service</param>
    /// <param name="communicationChannelSpeed">THe communication channel speed</param>
    /// <param name="messageContainerSourceId">The message container source Guid</param>
    /// <param name="cancellationToken">The cancellation token</param>
    public async Task SwitchSpeedAsync(ICommunicationChannelService communicationChannelService, CommunicationSpeedType communicationChannelSpeed, Guid messageContainerSourceId, CancellationToken cancellationToken)
    {      
      if (communicationChannelService == null)
      {
        throw new ArgumentNullException("communicationChannelService");
      }

      // Any speed value can be requested here; a request for the current speed does nothing.
      if (communicationChannelService.Speed == communicationChannelSpeed)
      {
        return;
      }

      _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

      var setConnectionSpeedCommand = DeviceCommands.SetBaudRate;
      setConnectionSpeedCommand.DeviceRawDataPayLoad = _deviceRawDataSerializationService.Serialize<uint>((uint)communicationChannelSpeed)?.ToList() ?? new List<byte>();
      await _deviceCommandExecutionService.ExecuteAsync(setConnectionSpeedCommand, cancellationToken);

      // As in the other two methods, the channel speed follows the device only when the command
      // was performed.
      if (setConnectionSpeedCommand.ExecutionState == DeviceCommandState.Performed)
      {
        //switch communication speed
        communicationChannelService.Speed = communicationChannelSpeed;
        await Task.Delay(100, cancellationToken);
      }
    }

    #endregion
  }
}
