using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using System.Globalization;

namespace QuareVel.JALROVEX.Services.PatientManagement
{
    /// <summary>
    /// Provides part of QR codes and bar codes (<see cref="IProvidePatientDemographicsQrCodeFacilitiesService"/>)
    /// for the device.
    /// </summary>
    internal class PatientDemographicsQrCodeFacilitiesProviderService : IProvidePatientDemographicsQrCodeFacilitiesService
    {
        /// <summary>
        /// Hex of 0x7101 is "7101", so this keeps "71". The QR format string carries only the low
        /// byte of each unique field number, and this restores the high byte when parsing.
        /// </summary>
        private static readonly string UfnHexPrefix = ((ushort)0x7101).ToString("X")[0..2];
        private const string DateTimeFormatString = "yyyyMMdd";
        private const string TimeFormatString = "HHmm";

        private readonly Dictionary<QrCodeFormatStringSeparator, char> _qrCodeStringSeparators;
        private readonly Dictionary<PatientFieldNumber, Func<object, Type, string>> _patientFieldNumberToStringFunctions;
        private readonly IConvertPatientFieldNumberToUfnService _convertPatientFieldNumberToUfnService;

        /// <summary>
        /// Initializes an instance of PatientDemographicsQrCodeFacilitiesProviderService.
        /// </summary>
        /// <param name="convertPatientFieldNumberToUfnService">Service converting patient field numbers to unique field numbers and back.</param>
        public PatientDemographicsQrCodeFacilitiesProviderService(IConvertPatientFieldNumberToUfnService convertPatientFieldNumberToUfnService)
        {
            _convertPatientFieldNumberToUfnService = convertPatientFieldNumberToUfnService ?? throw new ArgumentNullException(nameof(convertPatientFieldNumberToUfnService));

            _qrCodeStringSeparators = new()
            {
                { QrCodeFormatStringSeparator.Comma, ',' },
                { QrCodeFormatStringSeparator.Colon, ':' },
                { QrCodeFormatStringSeparator.SemiColon, ';' },
            };

            _patientFieldNumberToStringFunctions = new()
            {
            { PatientFieldNumber.PatientContactDateOfBirth, DateTimeFormatFunction },
            { PatientFieldNumber.PatientContactTimeOfBirth, TimeFormatFunction },
            { PatientFieldNumber.MotherContactDateOfBirth, DateTimeFormatFunction },
            { PatientFieldNumber.PatientReferralDate, DateTimeFormatFunction },
            { PatientFieldNumber.PatientGuidQrCode, Base64GuidFunction },
            };

            // A DateTime becomes yyyyMMdd, so 5 March 2024 gives "20240305". Any other type falls
            // back to ToString.
            static string? DateTimeFormatFunction(object fieldValue, Type fieldType)
            {
                if (fieldValue == null) return default;
                return fieldType == typeof(DateTime) ? ((DateTime)fieldValue).ToString(DateTimeFormatString) : fieldValue.ToString();
            }

            // A DateTime becomes 24-hour HHmm, so 14:07 gives "1407".
            static string? TimeFormatFunction(object fieldValue, Type fieldType)
            {
                if (fieldValue == null) return default;
                return fieldType == typeof(DateTime) ? ((DateTime)fieldValue).ToString(TimeFormatString) : fieldValue.ToString();
            }

            // A Guid's 16 bytes encode to 24 Base64 characters ending in "==". Dropping the last
            // two leaves 22 characters with no padding.
            static string? Base64GuidFunction(object fieldValue, Type fieldType)
            {
                if (fieldValue == null) return default;
                if (fieldType == typeof(Guid))
                {
                    var base64String = Convert.ToBase64String(((Guid)fieldValue).ToByteArray());
                    return base64String[0..(base64String.Length-2)];
                }
                return fieldValue.ToString();
            }
        }

        #region IProvidePatientDemographicsQrCodeFacilitiesService implementation

        /// <summary>
        /// Provides bar code format acc. to the specified <see cref="PatientManagementQrBarCodeConfiguration"/> object.
        /// </summary>
        /// <param name="patientQrBarCodeConfiguration">The configuration object with the bar code format.</param>
        /// <returns>An array containing the values to contribute to the Anyscan-based command.</returns>
        public byte[] GetBarCodeFormat(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration)
        {
            // The bar code length is stored as half the digits plus 128, so 10 digits gives 133.
            // When no length is set, 6 is used, which gives 134 (12 digits). Only Interleaved2of5 uses this
            // value.
            var barCodeLengthByte = (byte)(((patientQrBarCodeConfiguration.BarCodeNumberOfDigits / 2) ?? 6) + 128);

            switch (patientQrBarCodeConfiguration.BarCodeFormat)
            {
                case BarCodeFormat.Code39:
                    // These byte pairs must match the ones GetQrBarCodeConfiguration parses. Note
                    // that the parser maps 39 with 0 to Code39NoChecksum, and 39 with anything else to
                    // Code39.
                    return new byte[] { 39, 1 };
                case BarCodeFormat.Code39NoChecksum:
                    return new byte[] { 39, 0 };
                case BarCodeFormat.Code93:
                    return new byte[] { 93, 0 };
                case BarCodeFormat.Code128:
                    return new byte[] { 128, 0 };
                case BarCodeFormat.Interleaved2of5:
                    return new byte[] { 25, barCodeLengthByte };
            }
            // An unknown format yields an empty array, which the parser ignores because it needs
            // exactly two bytes.
            return Array.Empty<byte>();
        }

        /// <summary>
        /// Provides QR code format acc. to the specified <see cref="PatientManagementQrBarCodeConfiguration"/> object.
        /// </summary>
        /// <param name="patientQrBarCodeConfiguration">The configuration object with the QrCode format.</param>
        /// <returns>A string containing the values to contribute to the Anyscan-based command.</returns>
        public string GetQrCodeFormatString(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration)
        {
            if (patientQrBarCodeConfiguration == null)
                throw new ArgumentNullException(nameof(patientQrBarCodeConfiguration));

            // extract ufn strings
            var ufnStrings = patientQrBarCodeConfiguration.QrCodePatientFields
                .Select(pfn => _convertPatientFieldNumberToUfnService.TryConvert(pfn, out var ufn) ? ufn : 0)
                .Where(ufn => ufn != 0)
                .Select(ufn =>
                {
                    var ufnString = ufn.ToString("X");
                    // Keeps the low byte only, so 0x7105 becomes "05". ParsePatientFieldNumber
                    // adds the "71" prefix back.
                    return ufnString.Substring(ufnString.Length - 2, 2); // extract last two chars from hex representation
                });

            // use separator for result
            var separator = _qrCodeStringSeparators[patientQrBarCodeConfiguration.QrCodeFormatStringSeparator].ToString();
            // The separator lookup throws KeyNotFoundException for a separator value that is not
            // in the dictionary.
            return string.Join(separator, ufnStrings) ?? "";
        }

        /// <summary>
        /// Provides the patient demographic text that is to be encoded a QR code.
        /// </summary>
        /// <param name="patientQrBarCodeConfiguration">The <see cref="PatientManagementQrBarCodeConfiguration"/> object holding
        /// the QrCode configuration details.</param>
        /// <param name="dtoPatientInformation">The <see cref="DtoPatientInformation"/> object to retrieve the
        /// patient demographic data from.</param>
        /// <returns>Data in text format to be encoded.</returns>
        public string GetPatientDemographicsQrCodeText(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration, DtoPatientInformation dtoPatientInformation)
        {
            if (patientQrBarCodeConfiguration == null)
                throw new ArgumentNullException(nameof(patientQrBarCodeConfiguration));
            if (dtoPatientInformation == null)
                throw new ArgumentNullException(nameof(dtoPatientInformation));

            // None fields are skipped. Fields without a value still add an empty slot between
            // separators, which keeps positions aligned.
            var data = (
                    from fieldNo in patientQrBarCodeConfiguration.QrCodePatientFields
                    where fieldNo != PatientFieldNumber.Undefined
                    select GetQrCodeTextFieldValue(fieldNo, dtoPatientInformation)
                )
                .ToArray();
            var separator = _qrCodeStringSeparators[patientQrBarCodeConfiguration.QrCodeFormatStringSeparator].ToString();
            return String.Join(separator, data);
        }

        /// <summary>
        /// Tries to derive an instance of the <see cref="PatientManagementQrBarCodeConfiguration"/> type
        /// from the specified data.
        /// </summary>
        /// <param name="qrCodeFormatString">Qr code format string data</param>
        /// <param name="barCodeFormatValues">Bar code format values</param>
        /// <returns>An instance of the <see cref="PatientManagementQrBarCodeConfiguration"/>, null if the
        /// bar/qr code format values cannot be translated.</returns>
        public PatientManagementQrBarCodeConfiguration GetQrBarCodeConfiguration(string? qrCodeFormatString, byte[]? barCodeFormatValues)
        {
            // Whatever cannot be parsed keeps the configuration's default value.
            var configuration = new PatientManagementQrBarCodeConfiguration();

            // parse qr format string
            if (!string.IsNullOrEmpty(qrCodeFormatString))
            {
                var allSeparators = _qrCodeStringSeparators.Select(kvp => kvp.Value).ToArray();
                var separatorsRegEx = string.Join("|", allSeparators);  // to be used in regular expression
                // The pattern accepts hex pairs, each optionally followed by one separator. With
                // "05:0A", group 1 captures "05:" and "0A". Any other character makes the whole
                // match fail, so no captures are produced.
                var qrCodeFormatStringRegEx = new Regex(@"^([a-fA-F0-9]{2}(?:" + separatorsRegEx + @")?)*$");

                var match = qrCodeFormatStringRegEx.Match(qrCodeFormatString);
                var groups = match.Groups;
                if (groups.Count >= 2)  // entire string and capture group 1
                {
                    var captures = groups[1].Captures;  // holds the hex digit pair portions, e.g. "00",":"
                    var ufnFieldNumbers = new List<PatientFieldNumber>(captures.Count);
                    foreach (Capture c in captures)
                    {
                        // Trimming removes the trailing separator. Pairs that do not resolve
                        // become None but keep their position.
                        ufnFieldNumbers.Add(ParsePatientFieldNumber(c?.Value.Trim(allSeparators)));
                    }
                    // The fields are replaced only when at least one pair resolved to a known
                    // field.
                    if (ufnFieldNumbers.Any(f => f != PatientFieldNumber.Undefined))
                    {
                        configuration.QrCodePatientFields = ufnFieldNumbers.ToArray();
                    }

                    // try to extract separator from first capture. 
                    if (captures.Count > 0)
                    {
                        // Only the first pair's separator is read. Mixed separators later in the
                        // string are accepted but ignored.
                        var lastCaptureValue = captures[0].Value;
                        var indexOfLastSeparator = lastCaptureValue.IndexOfAny(allSeparators); // is >= 0 if separator has been found

                        if (indexOfLastSeparator >= 0)
                        {
                            var separator = lastCaptureValue.Substring(indexOfLastSeparator, 1);

                            if (!string.IsNullOrEmpty(separator) && _qrCodeStringSeparators.ContainsValue(separator[0]))
                            {
                                configuration.QrCodeFormatStringSeparator = _qrCodeStringSeparators.First(kvp => kvp.Value == separator[0]).Key;
                            }
                        }
                    }
                }
            }

            // parse barcode format values
            if (barCodeFormatValues != null && barCodeFormatValues.Length == 2)
            {
                if (barCodeFormatValues[0] == 39)
                {
                    // The pair 39,0 reads back as Code39NoChecksum, matching the bytes GetBarCodeFormat
                    // writes for Code39NoChecksum.
                    configuration.BarCodeFormat = (barCodeFormatValues[1] == 0) ? BarCodeFormat.Code39NoChecksum : BarCodeFormat.Code39;
                }

                else if (barCodeFormatValues[0] == 93)
                {
                    configuration.BarCodeFormat = BarCodeFormat.Code93;
                }

                else if (barCodeFormatValues[0] == 128)
                {
                    configuration.BarCodeFormat = BarCodeFormat.Code128;
                }

                else if (barCodeFormatValues[0] == 25)
                {
                    configuration.BarCodeFormat = BarCodeFormat.Interleaved2of5;

                    // This reverses the 128 + digits/2 encoding, so 134 gives 12. A value between
                    // 1 and 127 gives a negative digit count.
                    if (barCodeFormatValues[1] > 0)
                    {
                        configuration.BarCodeNumberOfDigits = (barCodeFormatValues[1] - 128) * 2;
                    }
                }
            }
            return configuration;
        }

        #endregion IProvidePatientDemographicsQrCodeFacilitiesService implementation

        #region private methods

        private string? GetQrCodeTextFieldValue(PatientFieldNumber pfn, DtoPatientInformation dtoPatientInformation)
        {
            var (fieldValue, fieldType) = dtoPatientInformation.GetFieldValueFromPatientFieldNumber(pfn);
            var result = FormatFieldValue(pfn, fieldValue, fieldType);
            return result;
        }

        private string FormatFieldValue(PatientFieldNumber pfn, object? fieldValue, Type fieldType)
        {
            // A field with no formatter, or a null one, falls back to plain ToString. A null value
            // gives null.
            if (!_patientFieldNumberToStringFunctions.TryGetValue(pfn, out var fn))
            {
                return fieldValue?.ToString() ?? default;
            }
            if (fn == null) 
            {
                return fieldValue?.ToString() ?? default;
            }
            return fn(fieldValue, fieldType);
        }

        private PatientFieldNumber ParsePatientFieldNumber(string hexPair)
        {
            // The prefix and the pair are joined and parsed as hex, so "05" becomes 0x7105. A
            // value that is not a defined UniqueFieldNumber maps to None.
            var success = ushort.TryParse(UfnHexPrefix + hexPair, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ushort ufn); // parse "00" to 0x7100
            var ufnValueDefined = Enum.IsDefined(typeof(UniqueFieldNumber), ufn);
            if (!success || !ufnValueDefined)
            {
                return PatientFieldNumber.Undefined;
            }

            return _convertPatientFieldNumberToUfnService.TryConvertBack((UniqueFieldNumber)ufn, out var pfn) ? pfn : PatientFieldNumber.Undefined;
        }

        #endregion private methods
    }
}
