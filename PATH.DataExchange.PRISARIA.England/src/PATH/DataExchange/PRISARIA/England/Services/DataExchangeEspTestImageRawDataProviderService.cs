/*
 * Reads an ESP test image file and returns the raw image bytes stored inside it. The constructor
 * captures the application branding once. GetRawDataFromFile then reads the whole file,
 * zlib-decompresses it only under the PathClassic branding, decodes the bytes as UTF-8 and
 * deserializes the text to an EspTestImage. It returns that object's RawData only when RawType
 * equals the one accepted value. Registration keys this provider to the TrackingSystemPrisariaUk
 * signature.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using System;
using System.IO;
using System.Text;
using PATH.DataExchange.PRISARIA.England.Model.Internals;
using QuareVel.ApplicationManagement.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    public class DataExchangeEspTestImageRawDataProviderService : IProvideDataExchangeTestImageRawDataService
    {
        private readonly ILogger _logger;
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
        private readonly IProvideZLibDecompressionService _zlibDecompressService;
        /// <summary>
        /// RawType value 100 is the only one accepted; any other value, or a missing one, makes
        /// GetRawDataFromFile return null.
        /// </summary>
        private const int TestImageRawType = 100;
        private readonly ApplicationBranding _applicationBranding;
        
        public DataExchangeEspTestImageRawDataProviderService(
            ILogFactoryService logFactoryService,
            IEntityDeserializationProviderService<string> deserializationProviderService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideZLibDecompressionService zlibDecompressService)
        {
            if(logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            if (applicationSystemInformationService == null)
            {
                throw new ArgumentNullException(nameof(applicationSystemInformationService));
            }
            
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
            _zlibDecompressService = zlibDecompressService ?? throw new ArgumentNullException(nameof(zlibDecompressService));
            // Branding is read a single time here, so a branding change after construction is not
            // seen by this instance.
            _applicationBranding = applicationSystemInformationService.Get().ApplicationBranding;
            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        public byte[] GetRawDataFromFile(string filePath)
        {
            // Only a null path returns null without I/O. An empty or nonexistent path still
            // reaches File.ReadAllBytes, whose exception is logged and rethrown below.
            if (filePath == null)
            {
                return null;
            }

            try
            {
                var rawFileData = File.ReadAllBytes(filePath);

                // For this branding the stored test image file is compressed and must be decompressed first
                if (_applicationBranding == ApplicationBranding.PathClassic)
                {
                    rawFileData = _zlibDecompressService.Uncompress(rawFileData);
                }

                var rawDataText = Encoding.UTF8.GetString(rawFileData);
                var espTestImage = _deserializationProviderService.Deserialize<Model.Internals.EspTestImage>(rawDataText);

                // A missing RawType is treated as 0, so it is rejected like a wrong type. For
                // example, RawType 100 returns RawData, while null or 99 returns null.
                if (espTestImage == null || (espTestImage.RawType ?? 0) != TestImageRawType)
                {
                    return null;
                }

                return espTestImage.RawData;
            }
            catch (Exception ex)
            {
                // Read, decompression and deserialization errors are logged to the module logger
                // and rethrown, so the caller still receives the failure.
                _logger.Error(ex, "Failure while getting esp test image raw data");
                throw;
            }
        }
    }
}
