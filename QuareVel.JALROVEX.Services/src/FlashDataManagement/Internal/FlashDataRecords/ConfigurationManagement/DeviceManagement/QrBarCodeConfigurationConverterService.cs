/*
 * Moves patient QR code and bar code settings between PatientManagementQrBarCodeConfiguration and
 * the device configuration flash record. Encoding and decoding the QR format string and the bar
 * code format is left to the patient demographics QR code facilities service. When writing to
 * flash, the report configuration is also loaded to decide whether each code type is enabled. When
 * reading from flash, only the format-related settings are copied back, and the enabled flags are
 * not read.
 */
using System;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    ///     The Qr and Bar code configuration converter service.
    /// </summary>
    internal class QrBarCodeConfigurationConverterService : IConvertQrBarCodeConfigurationService
    {
        /// <summary>
        ///     The patient demographics qr code service.
        /// </summary>
        private readonly IProvidePatientDemographicsQrCodeFacilitiesService _patientDemographicsQrCodeFacilitiesService;

        /// <summary>
        ///     The report configuration.
        /// </summary>
        private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="QrBarCodeConfigurationConverterService" /> class.
        /// </summary>
        /// <param name="patientDemographicsQrCodeFacilitiesService">The patient demographics qr code service.</param>
        /// <param name="loadReportConfigurationService">The report configuration service.</param>
        /// <exception cref="ArgumentNullException">patientDemographicsQrCodeFacilitiesService or loadReportConfigurationService</exception>
        public QrBarCodeConfigurationConverterService(
            IProvidePatientDemographicsQrCodeFacilitiesService patientDemographicsQrCodeFacilitiesService,
            ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService)
        {
            // Both services are checked at construction so that neither conversion has to handle a
            // missing dependency; a null fails here with ArgumentNullException.
            _patientDemographicsQrCodeFacilitiesService = patientDemographicsQrCodeFacilitiesService
                                                          ?? throw new ArgumentNullException(
                                                              nameof(patientDemographicsQrCodeFacilitiesService));
            _loadReportConfigurationService = loadReportConfigurationService ??
                                              throw new ArgumentNullException(
                                                  nameof(loadReportConfigurationService));
        }

        /// <summary>
        ///     Convert to Flash.
        /// </summary>
        /// <param name="patientQrBarCodeConfiguration">The patient qr bar code configuration.</param>
        /// <param name="deviceConfigurationFlashRecord">The device configuration flash record to fill.</param>
        public void ConvertToFlash(
            PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration,
            DeviceConfigurationFlashRecord deviceConfigurationFlashRecord)
        {
            // Arguments are validated before any service call or write, so a rejected call leaves
            // the flash record untouched.
            if (patientQrBarCodeConfiguration == null)
            {
                throw new ArgumentNullException(nameof(patientQrBarCodeConfiguration));
            }

            if (deviceConfigurationFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFlashRecord));
            }

            // The format string and the bar code format are both derived from the same caller
            // configuration by the facilities service, which keeps them consistent with each
            // other.
            deviceConfigurationFlashRecord.QrCodeFormatString =
                _patientDemographicsQrCodeFacilitiesService.GetQrCodeFormatString(patientQrBarCodeConfiguration);
            deviceConfigurationFlashRecord.BarCodeFormat =
                _patientDemographicsQrCodeFacilitiesService.GetBarCodeFormat(patientQrBarCodeConfiguration);
            // The report configuration is loaded again on every call rather than cached, so the
            // enabled flags follow its current stored values.
            var reportConfiguration = _loadReportConfigurationService.Load();
            // Only an explicit false disables a code and gives 0. True gives 1, and so does an
            // unset value where the setting is nullable. The same rule is applied to the bar code
            // flag below.
            deviceConfigurationFlashRecord.QrCodeEnabled =
                reportConfiguration.DisplayQrcode != false ? (int?)1 : (int?)0;
            deviceConfigurationFlashRecord.BarCodeEnabled =
                reportConfiguration.DisplayBarcode != false ? (int?)1 : (int?)0;
        }

        /// <summary>
        ///     Convert from Flash.
        /// </summary>
        /// <param name="deviceConfigurationFlashRecord">The device configuration flash record to read <see cref="DeviceConfigurationFlashRecord"/>.</param>
        /// <param name="patientQrBarCodeConfiguration">The patient qr bar code configuration to fill.</param>
        public void ConvertFromFlash(
            DeviceConfigurationFlashRecord deviceConfigurationFlashRecord,
            PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration)
        {
            if (deviceConfigurationFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFlashRecord));
            }

            if (patientQrBarCodeConfiguration == null)
            {
                throw new ArgumentNullException(nameof(patientQrBarCodeConfiguration));
            }

            // The facilities service parses both flash values into one configuration object, and
            // the result is used without a null check.
            var patientQrBarCodeFlashConfiguration = _patientDemographicsQrCodeFacilitiesService.GetQrBarCodeConfiguration(
                deviceConfigurationFlashRecord.QrCodeFormatString,
                deviceConfigurationFlashRecord.BarCodeFormat);

            // Only the separator, the patient fields, the bar code format and the number of digits
            // are copied onto the caller's object; its other properties keep their current values.
            patientQrBarCodeConfiguration.QrCodeFormatStringSeparator =
                patientQrBarCodeFlashConfiguration.QrCodeFormatStringSeparator;
            patientQrBarCodeConfiguration.QrCodePatientFields =
                patientQrBarCodeFlashConfiguration.QrCodePatientFields;
            patientQrBarCodeConfiguration.BarCodeFormat = patientQrBarCodeFlashConfiguration.BarCodeFormat;
            patientQrBarCodeConfiguration.BarCodeNumberOfDigits =
                patientQrBarCodeFlashConfiguration.BarCodeNumberOfDigits;
        }
    }
}
