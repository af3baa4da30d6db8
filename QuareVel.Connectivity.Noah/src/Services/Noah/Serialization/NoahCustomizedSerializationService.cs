using System;
using System.Collections.Generic;
using QuareVel.Connectivity.Noah.Contracts.Services.Serialization;
using QuareVel.Connectivity.Noah.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Archive.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Infrastructure.Serialization.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Extensions;
using System.Text;


namespace QuareVel.Connectivity.Noah.Services.Noah.Serialization
{
    /// <summary>
    /// Provides serialization of test session data as used within Noah.
    /// </summary>
    public class NoahCustomizedSerializationService : IProvideNoahCustomizedSerializationService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #region - Ctor(s) -

        private readonly IEntitySerializationProviderService<string> _serializationService;
        private readonly ICompressRawDataService _compressionService;

        /// <summary>
        /// Initializes a new instance of the <see cref="NoahCustomizedSerializationService" /> class.
        /// </summary>
        /// <param name="serializationService">An instance of a <see cref="string"/> serialization service to use.</param>
        /// <param name="compressionService">An instance of the service implementation for compression to use.</param>
        /// <exception cref="System.ArgumentNullException">serializationService</exception>
        public NoahCustomizedSerializationService([NotNull] IEntitySerializationProviderService<string> serializationService
            , [NotNull] ICompressRawDataService compressionService)
        {
            if (serializationService == null) throw new ArgumentNullException(nameof(serializationService));
            if (compressionService == null) throw new ArgumentNullException(nameof(compressionService));

            _serializationService = serializationService;
            _compressionService = compressionService;
        }

        #endregion
        
        #region - Implementation of IProvideNoahCustomizedSerializationService -

        /// <summary>
        /// Gets or sets a configuration object required to influence serialization.
        /// </summary>
        public object Configuration { get; set; }

        /// <summary>
        /// Serializes a single test from its model.
        /// </summary>
        /// <typeparam name="T">Some type castable to the <see cref="ITestInformation" /> target type.</typeparam>
        /// <param name="entity">The instance of the entity to serialize.</param>
        public byte[] SerializeSingleTest<T>(T entity) where T : class
        {
            // Entities that are not ITestInformation skip the try block and reach the
            // NotImplementedException below, which is not logged.
            try
            {
                var testInformation = entity as ITestInformation;
                if (testInformation != null)
                {
                    // Order matters: serialize, encode as UTF-8, compress, then prefix with the
                    // type code. The deserializer undoes these steps in reverse.
                    var serializedContent = _serializationService.Serialize(testInformation);
                    var serializedContentRaw = Encoding.UTF8.GetBytes(serializedContent);
                    var serializedContentRawCompressed = _compressionService.Compress(serializedContentRaw);

                    // The two-byte prefix is written in machine byte order. A TestTypeCode of zero
                    // would be read back as a batch, so single tests need a nonzero code.
                    var noraDataTypeRaw = BitConverter.GetBytes((ushort)testInformation.TestTypeCode);
                    var noraDataPayload = noraDataTypeRaw.Merge(serializedContentRawCompressed);

                    return noraDataPayload;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, $"Failure while converting entity of type {typeof(T)} to Noah.");
                throw;
            }

            throw new NotImplementedException($"Data of type {typeof(T)} can't be stored to Noah.");
        }

        /// <summary>
        /// Serializes multiple tests from its model.
        /// </summary>
        /// <typeparam name="T">
        /// Some type castable to the <see cref="ITestInformation" /> target type.
        /// </typeparam>
        /// <param name="entities">The instances of the entities to serialize.</param>
        /// <exception cref="System.ArgumentNullException">entities</exception>
        public byte[] SerializeMultipleTests<T>(T entities) where T : IEnumerable<object>
        {
            // An empty sequence still yields a valid payload holding an empty blob list.
            if (entities == null) throw new ArgumentNullException(nameof(entities));

            var manufacturerPrivateDataBlobs = new List<ManufacturerPrivateDataBlob>();

            foreach (var entity in entities)
            {
                try
                {
                    // Entities that are not ITestInformation are skipped silently rather than
                    // rejected.
                    var testInformation = entity as ITestInformation;
                    if (testInformation != null)
                    {
                        // Dont change the type of data. We needs a 2 byte ushort
                        var noahDataTypePrefix = (ushort)testInformation.TestTypeCode;

                        var manufacturerPrivateDataBlob = new ManufacturerPrivateDataBlob
                        {
                            RecordIdentifier = noahDataTypePrefix,
                            Data = _serializationService.Serialize(testInformation)
                        };
                        manufacturerPrivateDataBlobs.Add(manufacturerPrivateDataBlob);
                    }
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, $"Failure while converting entity of type {typeof(T)} to Noah.");
                    throw;
                }

            }


            // Our manufacturer private data always uses the prefix "00" to drag incompatibilities with Noah client data also.
            var noraAutomaticDataType = BitConverter.GetBytes((ushort)0);
            var manufacturerPrivateDataBlobsSerialized = _serializationService.Serialize(manufacturerPrivateDataBlobs);
            var manufacturerPrivateDataBlobsSerializedRaw = Encoding.UTF8.GetBytes(manufacturerPrivateDataBlobsSerialized);
            var manufacturerPrivateDataBlobsSerializedRawCompressed = _compressionService.Compress(manufacturerPrivateDataBlobsSerializedRaw);
            var noraDataPayload = noraAutomaticDataType.Merge(manufacturerPrivateDataBlobsSerializedRawCompressed);

            return noraDataPayload;
        }

        #endregion
    }
}
