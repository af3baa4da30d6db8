namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    using System;

    using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
    using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
    using QuareVel.JALROVEX.Services.Model;
    using QuareVel.InstrumentManagement.Contracts.Model;
    using QuareVel.InstrumentManagement.Model.Platform;
    using QuareVel.Logger.Contracts.Services;

    /// <summary>
    /// Copies the common device settings field by field between the settings model and the device
    /// configuration flash record, in both directions.
    /// </summary>
    internal class CommonDeviceSettingsConverterService : IConvertCommonDeviceConfigurationService
    {
        /// <summary>Reference to the logger</summary>
        private readonly ILogger _logger;
        /// <summary>Initializes a new instance of the <see cref="CommonDeviceSettingsConverterService" /> class.</summary>
        /// <param name="logFactoryService">Service for providing log instances.</param>
        public CommonDeviceSettingsConverterService(ILogFactoryService logFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>Converts a common device settings to flash device configuration flash record.</summary>
        /// <param name="client">The client for which the common device configuration flash record is converted.</param>
        /// <param name="commonDeviceSettings">Reference to the common device configuration record.</param>
        /// <param name="deviceConfigurationFLashRecord">Reference to the device configuration flash record to be written.</param>
        public void ConvertToFlash(IClient client, CommonDeviceSettings commonDeviceSettings, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            // The field list must match ConvertFromFlash so a value written to flash reads back
            // into the same setting.
            try
            {
                deviceConfigurationFLashRecord.CalibrationGui = commonDeviceSettings.CalibrationUiMode;
                deviceConfigurationFLashRecord.CartoonMode = commonDeviceSettings.CartoonMode;
                deviceConfigurationFLashRecord.QAbrMarkerPosition = commonDeviceSettings.QAbrMarkerPosition;
                deviceConfigurationFLashRecord.SaveIncomplete = commonDeviceSettings.SaveIncomplete;
                deviceConfigurationFLashRecord.NameOrder = commonDeviceSettings.NameOrder;
                deviceConfigurationFLashRecord.MultiplePatientConfig = commonDeviceSettings.MultiplePatientConfig;
                deviceConfigurationFLashRecord.AnonymousPatient = commonDeviceSettings.SupportAnonymousPatient;
                deviceConfigurationFLashRecord.EPROMLanguageCode = commonDeviceSettings.EPROMLanguage;
                deviceConfigurationFLashRecord.EPROMModuleList = commonDeviceSettings.EPROMModuleList;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while converting common device settings to flash.");
                // Rethrowing keeps the record from being treated as converted after a partial
                // copy; fields assigned before the failure stay set.
                throw;
            }
        }

        /// <summary>Converts a flash device configuration flash record to common device settings.</summary>
        /// <param name="deviceConfigurationFLashRecord">Reference to the device configuration flash record to be converted.</param>
        /// <param name="commonDeviceSettings">Reference to the common device configuration record where data is copied to.</param>
        public void ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, CommonDeviceSettings commonDeviceSettings)
        {
            // Any field added to ConvertToFlash needs its reverse assignment here, or it is lost
            // on a round trip.
            try
            {
                commonDeviceSettings.CalibrationUiMode = deviceConfigurationFLashRecord.CalibrationGui;
                commonDeviceSettings.CartoonMode = deviceConfigurationFLashRecord.CartoonMode;
                commonDeviceSettings.QAbrMarkerPosition = deviceConfigurationFLashRecord.QAbrMarkerPosition;
                commonDeviceSettings.SaveIncomplete = deviceConfigurationFLashRecord.SaveIncomplete;
                commonDeviceSettings.NameOrder = deviceConfigurationFLashRecord.NameOrder;
                commonDeviceSettings.MultiplePatientConfig = deviceConfigurationFLashRecord.MultiplePatientConfig;
                commonDeviceSettings.SupportAnonymousPatient = deviceConfigurationFLashRecord.AnonymousPatient;
                commonDeviceSettings.EPROMLanguage = deviceConfigurationFLashRecord.EPROMLanguageCode;
                commonDeviceSettings.EPROMModuleList = deviceConfigurationFLashRecord.EPROMModuleList;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while converting common device settings from flash.");
                throw;
            }
        }
    }
}
