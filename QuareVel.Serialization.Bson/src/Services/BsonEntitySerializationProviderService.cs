/*
 * Writes objects as BSON through Newtonsoft's BsonDataWriter into a memory stream and returns the
 * bytes. The constructor requires a logger factory and non-null settings, which it keeps in the
 * public Configuration property. Serialize reads Configuration on each call and copies part of it
 * onto a new JsonSerializer. It then serializes the entity and logs and rethrows any failure.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Bson.Model;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using System;
using System.IO;

namespace QuareVel.Serialization.Bson.Services
{
    internal class BsonEntitySerializationProviderService : IProvideJsonSerializationService<byte[]>
    {
        private readonly ILogger _logger;

        public object Configuration { get; set; }

        public BsonEntitySerializationProviderService(ILogFactoryService logFactoryService, ISerializationConfigurationProviderService bsonConfigurationService)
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
            Configuration = bsonConfigurationService.Settings ?? throw new InvalidOperationException($"Setting of {typeof(ISerializationConfigurationProviderService)} is undefined.");
        }

        public byte[] Serialize<T>(T entity) where T : class
        {
            if (entity == null)
            {
                // A null entity gives null, not an empty byte array.
                return null;
            }

            byte[] serializedBytes;

            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                using (BsonDataWriter bsonWriter = new BsonDataWriter(memoryStream))
                {
                    // Configuration is typed as object and can be reassigned. A value that is not
                    // JsonSerializerSettings fails this cast inside the try and is logged, while a
                    // null value skips the copy below and keeps the serializer's defaults.
                    JsonSerializerSettings jsonSerializerSettings = (JsonSerializerSettings)Configuration;

                    JsonSerializer jsonSerializer = new JsonSerializer();
                    if (jsonSerializerSettings != null)
                    {
                        // Only these four settings are carried over; any other option in the
                        // settings object has no effect here.
                        jsonSerializer.NullValueHandling = jsonSerializerSettings.NullValueHandling;
                        jsonSerializer.MissingMemberHandling = jsonSerializerSettings.MissingMemberHandling;
                        jsonSerializer.DateFormatHandling = jsonSerializerSettings.DateFormatHandling;
                        jsonSerializer.ContractResolver = jsonSerializerSettings.ContractResolver;

                        // Formatting is forced to None, whatever the settings say.
                        jsonSerializer.Formatting = Formatting.None;
                    } 

                    jsonSerializer.Serialize(bsonWriter, entity);

                    // ToArray copies the stream's full written length regardless of its current
                    // position.
                    serializedBytes = memoryStream.ToArray();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while serializing entity of type {typeof(T)}");
                throw;
            }

            return serializedBytes;
        }
    }
}
