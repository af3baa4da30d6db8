namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    using System;

    using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
    using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
    using QuareVel.InstrumentManagement.Model;
    using QuareVel.InstrumentManagement.Model.Platform.Algo;

    /// <summary>
    /// Writes the algo platform settings into the shared device configuration record; the
    /// instrument argument is not read.
    /// </summary>
    internal class AlgoConfigurationConverterService : IConvertAlgoDeviceConfigurationService
    {
        /// <summary>Converts a algo device configuration records to flash.</summary>
        /// <param name="instrument">The instrument for which the common device configuration flash record is converted.</param>
        /// <param name="algoCommonConfigurationRecord">Reference to the algo common configuration record.</param>
        /// <param name="deviceConfigurationFLashRecord">Reference to the device configuration flash record to be written.</param>
        public void ConvertToFlash(Instrument instrument, AlgoCommonSettings algoCommonConfigurationRecord, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            if (algoCommonConfigurationRecord == null)
            {
                throw new ArgumentNullException(nameof(algoCommonConfigurationRecord));
            }

            if (deviceConfigurationFLashRecord == null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }

            // The device field takes 1 for showing the QR result on the device and 0 otherwise.
            deviceConfigurationFLashRecord.AlgoEnableQrResult = algoCommonConfigurationRecord.DisplayQrResultOnDevice ? (ushort)1u : (ushort)0u;
        }
    }
}
