using System;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    ///     ASIO service for converting energy options to and from the <see cref="DeviceConfigurationFlashRecord" />.
    /// </summary>
    internal class EnergyOptionsConverterService : IConvertEnergyOptionsService
    {
        /// <summary>
        ///     The maximum value for the power timeout.
        /// </summary>
        private const int MaxPowerTimeout = 3600;

        /// <summary>
        ///     The maximum value for the display timeout.
        /// </summary>
        private const int MaxDisplayTimeout = 600;

        /// <summary>
        ///     The cached ASIO service used to get a Logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        ///     Initializes a new instance of the <see cref="EnergyOptionsConverterService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <exception cref="ArgumentNullException">logFactoryService</exception>
        public EnergyOptionsConverterService(ILogFactoryService logFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        ///     Converts the device energy options to the specific device configuration Flash record.
        /// </summary>
        /// <param name="client">Client instance to fill with values.</param>
        /// <param name="energyOptionInformation">Device energy options to convert.</param>
        /// <param name="deviceConfigurationFLashRecord">Flash record used to receive converted values.</param>
        public void ConvertToFlash(
            IClient client,
            IProvideEnergyOptionInformation energyOptionInformation,
            DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            try
            {
                // When both values are set, they are reordered so the display never times out
                // after the power does. For example, power 2 and display 5 become power 5 and
                // display 2.
                if (energyOptionInformation.PowerTimeoutMin != null &&
                    energyOptionInformation.DisplayTimeoutMin != null)
                {
                    var powerTimeoutMin = energyOptionInformation.PowerTimeoutMin.Value;
                    energyOptionInformation.PowerTimeoutMin =
                        Math.Max(powerTimeoutMin,
                                 energyOptionInformation.DisplayTimeoutMin.Value);
                    energyOptionInformation.DisplayTimeoutMin =
                        Math.Min(powerTimeoutMin,
                                 energyOptionInformation.DisplayTimeoutMin.Value);
                }

                if (energyOptionInformation.PowerTimeoutMin != null)
                {
                    // Minutes are stored as seconds and capped at 3600, so 90 minutes is written
                    // as 3600.
                    deviceConfigurationFLashRecord.PowerTimeout =
                        Math.Min((int)(energyOptionInformation.PowerTimeoutMin * 60), MaxPowerTimeout);
                }

                if (energyOptionInformation.DisplayTimeoutMin != null)
                {
                    // Display is capped at 600 seconds, so 12 minutes is written as 600.
                    deviceConfigurationFLashRecord.DisplayTimeout =
                        Math.Min((int)(energyOptionInformation.DisplayTimeoutMin * 60), MaxDisplayTimeout);
                }

                deviceConfigurationFLashRecord.MainsFrequencyConfiguration =
                    energyOptionInformation.MainsFrequencyConfiguration;
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown unchanged, so callers still see the
                // original exception.
                _logger.Error(ex, "Failure while converting energy options top flash.");
                throw;
            }
        }

        /// <summary>
        ///     Converts from the device configuration Flash record to the specific device.
        /// </summary>
        /// <param name="deviceConfigurationFLashRecord">Flash record to convert.</param>
        /// <param name="device">Medical instrument instance to fill with values <see cref="IClient" />.</param>
        public void ConvertFromFlash<T>(
            DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, T device)
            where T : IClient, IProvideEnergyOptionInformation
        {
            try
            {
                if (deviceConfigurationFLashRecord.PowerTimeout != null)
                {
                    // Converts seconds back to whole minutes with integer division, so 150 seconds
                    // reads as 2. The caps applied here are the second limits, so they never bind
                    // after dividing by 60.
                    device.PowerTimeoutMin = Math.Min(deviceConfigurationFLashRecord.PowerTimeout.Value / 60,
                                                      MaxPowerTimeout);
                }

                if (deviceConfigurationFLashRecord.DisplayTimeout != null)
                {
                    device.DisplayTimeoutMin = Math.Min(deviceConfigurationFLashRecord.DisplayTimeout.Value / 60,
                                                        MaxDisplayTimeout);
                }

                device.MainsFrequencyConfiguration = deviceConfigurationFLashRecord.MainsFrequencyConfiguration;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while converting energy options from flash.");
                throw;
            }
        }
    }
}
