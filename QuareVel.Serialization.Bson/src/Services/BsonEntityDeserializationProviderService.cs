/*
 * Turns BSON bytes back into objects using Newtonsoft's BsonDataReader. The constructor creates a
 * logger and requires non-null settings, which it stores in Configuration. Deserialize wraps the
 * bytes in a memory stream and chooses array or object root reading from the target type's
 * contract. It logs and then rethrows any failure.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Serialization;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Bson.Model;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using System;
using System.IO;

namespace QuareVel.Serialization.Bson.Services
{
    internal class BsonEntityDeserializationProviderService : IProvideJsonDeserializationService<byte[]>
    {
        private readonly ILogger _logger;

        public object Configuration { get; set; }

        public BsonEntityDeserializationProviderService(ILogFactoryService logFactoryService, ISerializationConfigurationProviderService bsonConfigurationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            if (bsonConfigurationService == null)
            {
                throw new ArgumentNullException(nameof(bsonConfigurationService));
            }

            _logger = logFactoryService.Create(SerializationBsonConstants.BsonLoggerName);
            // Construction fails when the provider has no settings, so Configuration starts
            // non-null.
            Configuration = bsonConfigurationService.Settings ?? throw new InvalidOperationException($"Setting of {typeof(ISerializationConfigurationProviderService)} is undefined.");
        }

        public T Deserialize<T>(byte[] representation) where T : class
        {
            // Null and empty input both yield null rather than an error; this mirrors Serialize,
            // which returns null for a null entity.
            if (representation == null || representation.Length == 0)
            {
                return null;
            }

            T deserializedEntity;

            try
            {
                using (MemoryStream memoryStream = new MemoryStream(representation))
                using (BsonDataReader bsonReader = new BsonDataReader(memoryStream))
                {
                    JsonSerializer jsonSerializer = new JsonSerializer();
                    // A BSON root is always a document, so arrays are stored there with index
                    // keys. For example, List<string> resolves to a JsonArrayContract, which sets
                    // this flag to true, while a plain class leaves it false.
                    bsonReader.ReadRootValueAsArray = jsonSerializer.ContractResolver.ResolveContract(typeof(T)) is JsonArrayContract;
                    deserializedEntity = jsonSerializer.Deserialize<T>(bsonReader);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while serializing entity of type {typeof(T)}");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }

            return deserializedEntity;
        }
    }
}
