using System;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    /// The QScreen configuration converter service.
    /// </summary>
    public  class QScreenConfigurationSettingsConverterService : IConvertQScreenConfigurationSettingsService
    {
        /// <summary>
        /// Converts from device to the specific device configuration Flash record.
        /// </summary>
        /// <param name="instrument">
        /// Instrument instance to convert <see cref="Instrument"/>.
        /// </param>
        /// <param name="qScreenConfigurationSettings">
        /// Instrument instance to convert <see cref="QScreenConfigurationSettings"/>.
        /// </param>
        /// <param name="deviceConfigurationFLashRecord">
        /// Flash record used to receive converted values.
        /// </param>
        public  void ConvertToFlash(
            Instrument instrument,
            QScreenConfigurationSettings qScreenConfigurationSettings,
            DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)

        {
            // The instrument argument is not used and may be null.
            if (qScreenConfigurationSettings == null)
            {
                throw new ArgumentNullException(nameof(qScreenConfigurationSettings));
            }

            if (deviceConfigurationFLashRecord == null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }

            // The enum value is stored as its underlying integer, so reordering or renumbering the
            // enum changes what the device receives.
            deviceConfigurationFLashRecord.OpenSessionConcept =
                (int)qScreenConfigurationSettings.OpenSessionConcept;
        }
    }
}
