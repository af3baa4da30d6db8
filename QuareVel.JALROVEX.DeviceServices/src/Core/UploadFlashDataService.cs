/*
 * Writes a raw data block into the instrument's flash memory through the device command execution
 * service. It first derives an acknowledgement timeout for the final package from the block size,
 * the configured writing speed and the device's busy heartbeat, capped by a configured maximum.
 * When compression is enabled it sends a zlib-compressed copy, and falls back to sending the
 * uncompressed bytes with an append command if that attempt ends in the Failed state. With
 * compression off it goes straight to the append command. The result is true only when the last
 * command sent ends as Performed.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;

using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core
{
  /// <summary>
  ///   <para>Describes the <see cref="UploadFlashDataService" /> class</para>
  /// </summary>
  /// <remarks>
  ///   <para>The <see cref="UploadFlashDataService" /> class implements the <see cref="IUploadFlashDataService" /> interface.</para>
  /// </remarks>
  internal class UploadFlashDataService : IUploadFlashDataService
  {
    #region private readonly Fields

    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly IProvideZLibCompressionService _zlibCompressionService;
    private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings> _loadDeviceSynchronizationSettingsService;
    private readonly ILoadConfigurationService<DeviceCommandExecutionConfiguration> _loadDeviceCommandExecutionConfigurationService;

    #endregion

    #region Defaults

    /// <summary>Initializes a new instance of the <see cref="UploadFlashDataService" /> class</summary>
    public UploadFlashDataService(IDeviceCommandExecutionService deviceCommandExecutionService, IProvideZLibCompressionService zlibCompressionService, ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService,
      ILoadConfigurationService<DeviceCommandExecutionConfiguration> loadDeviceCommandExecutionConfigurationService)
    {
      _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException("deviceCommandExecutionService");
      _zlibCompressionService = zlibCompressionService ?? throw new ArgumentNullException("zlibCompressionService");
      _loadDeviceSynchronizationSettingsService = loadDeviceSynchronizationSettingsService ?? throw new ArgumentNullException("loadDeviceSynchronizationSettingsService");
      _loadDeviceCommandExecutionConfigurationService = loadDeviceCommandExecutionConfigurationService ?? throw new ArgumentNullException("loadDeviceCommandExecutionConfigurationService");
    }

    #endregion

    #region IUploadFlashDataService

    /// <summary>Uploads the device raw data to the flash memory of the instrument</summary>
    /// <param name="communicationChannelService">The communication service</param>
    /// <param name="asagDevice">The device instrument</param>
    /// <param name="deviceRawData">The device raw data to upload</param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns>A task of Boolean</returns>
    public async Task<bool> TryUploadAsync(ICommunicationChannelService communicationChannelService, AsagDevice asagDevice, byte[] deviceRawData, CancellationToken cancellationToken)
    {
      if (communicationChannelService == null)
      {
        throw new ArgumentNullException("communicationChannelService");
      }

      if (asagDevice == null)
      {
        throw new ArgumentNullException("asagDevice");
      }

      // Nothing to write counts as success, and no command is sent and no settings are loaded.
      if (deviceRawData == null || deviceRawData.Length == 0)
      {
        return true;
      }

      // The shared execution service sends over this channel for both the compressed and the
      // append command.
      _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

      var asagDeviceSynchronizationSettings = _loadDeviceSynchronizationSettingsService.Load();
      // A non-positive configured maximum falls back to 10000 ms; this value is the upper bound
      // for the timeout computed below.
      var lastAcknowledgeTimeout = asagDeviceSynchronizationSettings.MaxFlashDataWritingTimeoutMs > 0 ? asagDeviceSynchronizationSettings.MaxFlashDataWritingTimeoutMs : 10000;
      if (deviceRawData.Length > 0)
      {
        //We calculate a time to wait for the ACK
        //by defining the estimated writing time
        //and adding to that the busy heartbeat buffer.
        var deviceCommandExecutionConfiguration = _loadDeviceCommandExecutionConfigurationService.Load();
        var busyHeartBeatMs = 0;
        // Without a heartbeat value from the device, the heartbeat floor stays at 0 and only the
        // writing estimate counts.
        if (asagDevice.BusyHeartBeatsInMs != null)
        {
          busyHeartBeatMs = asagDevice.BusyHeartBeatsInMs.Value + deviceCommandExecutionConfiguration.DeviceProcessingHeartbeatBufferMs;
        }

        // A non-positive configured speed falls back to 10 KB per second.
        var writingSpeedInKBs = asagDeviceSynchronizationSettings.FlashDataWritingSpeedKBps > 0 ? asagDeviceSynchronizationSettings.FlashDataWritingSpeedKBps : 10;
        // Rounds up to whole seconds: 50000 bytes at 10 KB/s gives 50000 / 10240 = 4.88, ceiling
        // 5, so 5000 ms; a single byte still gives 1000 ms.
        var estimatedWritingTimeMs = (int)Math.Ceiling(deviceRawData.Length / (writingSpeedInKBs * 1024.0d)) * 1000;
        // The device's busy heartbeat plus buffer acts as a floor; for example, a 2000 ms
        // heartbeat with a 500 ms buffer lifts a 1000 ms estimate to 2500 ms.
        estimatedWritingTimeMs = Math.Max(estimatedWritingTimeMs, busyHeartBeatMs);
        // The configured maximum caps the result: with the default 10000 ms, the 5000 ms example
        // stays 5000, while a 40000 ms estimate is cut to 10000.
        lastAcknowledgeTimeout = Math.Min(lastAcknowledgeTimeout, estimatedWritingTimeMs);
      }

      // Stays null when compression is off, so the fallback check below relies on the
      // UseCompression flag for that case.
      DeviceCommand? deviceCommand = null;

      //Transfer data
      if (asagDeviceSynchronizationSettings.UseCompression)
      {
        //Compress
        var bytes = _zlibCompressionService.Compress(deviceRawData);

        //send compressed   
        deviceCommand = DeviceCommands.SendInstrumentFlashCompressed;
        // Both commands allow two package retransmissions and carry the same timeout and the
        // device's encryption flag.
        deviceCommand.MaximumNumberOfPackageRetransmissions = 2;
        deviceCommand.IsPayLoadEncrypted = asagDevice.IsEncryptionEnabled;
        deviceCommand.LastAcknowledgeTimeout = lastAcknowledgeTimeout;
        deviceCommand.DeviceRawDataPayLoad = bytes.ToList() ?? new List<byte>();
        await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);
      }

      //If compression is disabled or sending the data failed switch to append to flash
      if (!asagDeviceSynchronizationSettings.UseCompression || deviceCommand?.ExecutionState == DeviceCommandState.Failed)
      {
        // The fallback sends the original uncompressed bytes, not the compressed copy.
        var payLoad = deviceRawData.ToList();
        deviceCommand = DeviceCommands.AppendToInstrumentFlash;
        deviceCommand.MaximumNumberOfPackageRetransmissions = 2;
        deviceCommand.IsPayLoadEncrypted = asagDevice.IsEncryptionEnabled;
        deviceCommand.LastAcknowledgeTimeout = lastAcknowledgeTimeout;
        deviceCommand.DeviceRawDataPayLoad = payLoad;
        await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);
      }

      // With compression on, a compressed send that ends in a state other than Performed or Failed
      // gets no fallback and yields false.
      return deviceCommand?.ExecutionState == DeviceCommandState.Performed;
    }

    #endregion
  }
}
