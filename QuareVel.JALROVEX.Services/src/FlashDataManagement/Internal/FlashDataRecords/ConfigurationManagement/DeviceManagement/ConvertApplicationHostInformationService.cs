/*
 * Stores the application host description inside a device configuration flash record and reads it
 * back from either a configuration record or a device information record. Writing runs provider,
 * JSON string, UTF-8 bytes, ZLib compression and an even-length byte buffer, which is then
 * assigned to the record. Reading runs the reverse: decompress, decode UTF-8, deserialize. Both
 * directions log failures and swallow them, so a failed write leaves the record's field untouched
 * and a failed read yields null. The two read overloads differ only in which byte array they take,
 * and they share one private decoding path.
 */
namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    using System;
    using System.Linq;
    using System.Text;

    using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
    using QuareVel.JALROVEX.Model.SoftwareInformation;
    using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
    using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
    using QuareVel.JALROVEX.Services.Model;
    using QuareVel.Compression.ZLib.Contracts.Services;
    using QuareVel.Logger.Contracts.Services;
    using QuareVel.Serialization.Contracts.Services;
    using QuareVel.Serialization.Json.Contracts.Services;

    internal class ConvertApplicationHostInformationService : IConvertApplicationHostInformationService
    {
        /// <summary>Reference to the logger.</summary>
        private readonly ILogger _logger;
        /// <summary>Reference to the application host information provider service.</summary>
        private readonly IProvideApplicationHostInformationService _applicationHostInformationProviderService;
        /// <summary>Reference to the serialization json service.</summary>
        private readonly IProvideJsonSerializationService<string> _jsonSerializationService;
        /// <summary>Reference to the deserialization json service.</summary>
        private readonly IProvideJsonDeserializationService<string> _jsonDeserializationService;
        /// <summary>Reference to the compression ZLib provider service.</summary>
        private readonly IProvideZLibCompressionService _zlibCompressionService;
        /// <summary>Reference to the uncompress ZLib provider service.</summary>
        private readonly IProvideZLibDecompressionService _zlibDecompressionService;

        /// <summary>Initializes a new instance of the <see cref="ConvertApplicationHostInformationService" /> class.</summary>
        /// <param name="logFactoryService">Service for providing log instances.</param>
        /// <param name="applicationHostInformationProviderService">Service for providing the application host information.</param>
        /// <param name="jsonSerializationService">Service for serializing ASAG host information records to json.</param>
        /// <param name="jsonDeserializationService">Service for deserializing ASAG host information records from json.</param>
        /// <param name="zlibCompressionService">Service for compressing a buffer with ZLib.</param>
        /// <param name="zlibDecompressionService">Service for decompressing a buffer with ZLib.</param>
        public ConvertApplicationHostInformationService(ILogFactoryService logFactoryService, IProvideApplicationHostInformationService applicationHostInformationProviderService, IProvideJsonSerializationService<string> jsonSerializationService, IProvideJsonDeserializationService<string> jsonDeserializationService, IProvideZLibCompressionService zlibCompressionService, IProvideZLibDecompressionService zlibDecompressionService)
        {
            // The log factory is checked first but used last, after every other dependency has
            // passed its null check, so a missing dependency throws before any logger is created.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _applicationHostInformationProviderService = applicationHostInformationProviderService ?? throw new ArgumentNullException(nameof(applicationHostInformationProviderService));
            _jsonSerializationService = jsonSerializationService ?? throw new ArgumentNullException(nameof(jsonSerializationService));
            _jsonDeserializationService = jsonDeserializationService ?? throw new ArgumentNullException(nameof(jsonDeserializationService));
            _zlibCompressionService = zlibCompressionService ?? throw new ArgumentNullException(nameof(zlibCompressionService));
            _zlibDecompressionService = zlibDecompressionService ?? throw new ArgumentNullException(nameof(zlibDecompressionService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public void AppendToFlash(DeviceConfigurationFlashRecord deviceConfigurationFlash)
        {
            // Any exception in the pipeline is logged and not rethrown, so a caller cannot tell a
            // failed append from a skipped one. In both cases the record keeps whatever
            // ApplicationHostInformation it had before.
            try
            {
                var applicationHostInformation = _applicationHostInformationProviderService.Get();
                // No host information means nothing is written. This early return and the ones
                // below leave the record's existing buffer in place rather than clearing it.
                if (applicationHostInformation == null)
                {
                    return;
                }

                var serializedApplicationHost = _jsonSerializationService.Serialize(applicationHostInformation);
                if (string.IsNullOrEmpty(serializedApplicationHost))
                {
                    return;
                }

                // The JSON text is encoded as UTF-8, matching the UTF-8 decoding in
                // GetApplicationHostConfigurationInformation.
                var compressedApplicationHost = _zlibCompressionService.Compress(Encoding.UTF8.GetBytes(serializedApplicationHost));
                if (compressedApplicationHost.Length == 0)
                {
                    return;
                }

                // An odd-length buffer gets one trailing zero byte so the stored length is always
                // even: 37 compressed bytes become a 38-byte array whose last byte is 0. On
                // reading, the whole padded array, pad byte included, is handed to the
                // decompressor.
                if (compressedApplicationHost.Length % 2 != 0)
                {
                    var data = new byte[compressedApplicationHost.Length + 1];
                    compressedApplicationHost.CopyTo(data, 0);
                    data[data.Length - 1] = 0;
                    compressedApplicationHost = data;
                }

                deviceConfigurationFlash.ApplicationHostInformation = compressedApplicationHost;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while writing application information to device configuration record.");
            }
        }

        /// <inheritdoc />
        public ApplicationHostInformation GetFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFlash)
        {
            // A missing or empty buffer returns null without calling the decoder, so nothing is
            // logged for a record that simply holds no host information.
            if (deviceConfigurationFlash.ApplicationHostInformation == null || deviceConfigurationFlash.ApplicationHostInformation.Length == 0)
            {
                return null;
            }

            var applicationHostInformation = GetApplicationHostConfigurationInformation(deviceConfigurationFlash.ApplicationHostInformation);
            return applicationHostInformation;
        }

        /// <inheritdoc />
        public ApplicationHostInformation GetFromFlash(DeviceInformationFlashRecord deviceInformationFlashRecord)
        {
            // Same as the other overload, but here the compressed JSON comes from the
            // ConfigurationSource field of a device information record.
            if (deviceInformationFlashRecord.ConfigurationSource == null || deviceInformationFlashRecord.ConfigurationSource.Length == 0)
            {
                return null;
            }

            var applicationHostInformation = GetApplicationHostConfigurationInformation(deviceInformationFlashRecord.ConfigurationSource);
            return applicationHostInformation;
        }

        /// <summary>Gets the application host information from device configuration flash record.</summary>
        /// <param name="rawData">Source buffer to uncompress and read from.</param>
        /// <returns>the application host information</returns>
        private ApplicationHostInformation GetApplicationHostConfigurationInformation(byte[] rawData)
        {
            // Every failure in decompression, decoding or deserialization is logged and turned
            // into the null at the end, so callers see corrupt data the same way as absent data.
            try
            {
                var uncompressedApplicationHost = _zlibDecompressionService.Uncompress(rawData);
                // An empty decompressed result returns null before any decoding is attempted.
                if (!uncompressedApplicationHost.Any())
                {
                    return null;
                }

                var json = Encoding.UTF8.GetString(uncompressedApplicationHost);
                // Whitespace-only text is treated like no data, so the deserializer is only called
                // with non-blank text.
                if (string.IsNullOrWhiteSpace(json))
                {
                    return null;
                }

                var applicationHostInformation = _jsonDeserializationService.Deserialize<ApplicationHostInformation>(json);
                return applicationHostInformation;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while reading application information from device configuration record to application host information.");
            }

            return null;
        }
    }
}
