using System;
using System.IO;
using System.Xml.Serialization;
using QuareVel.Connectivity.Noah.Contracts.Services.Serialization;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Serialization
{
    /// <summary>
    /// Provides serialization of raw data in the Noah data directory (e.g. supporting *.prt and *.old).
    /// </summary>
    public class NoahXmlSerializationService : IProvideNoahXmlSerializationService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #region - Implementation of IProvideNoahXmlSerializationService -

        /// <summary>
        /// Gets or sets a configuration object required to influence deserialization.
        /// </summary>
        public object Configuration { get; set; }

        /// <summary>
        /// Serializes entity to raw XML Noah format.
        /// </summary>
        /// <typeparam name="T">Target type to serialize to.</typeparam>
        /// <param name="entity">The entity to serialize.</param>
        public byte[] Serialize<T>(T entity) where T : class
        {
            byte[] contentRaw;

            try
            {
                // The serializer is built for the static type T, so a derived runtime type may
                // fail to serialize.
                var serializer = new XmlSerializer(typeof(T));
                var memoryStream = new MemoryStream();

                // The writer is not flushed before ToArray, so buffered output may be missing from
                // the result.
                TextWriter writer = new StreamWriter(memoryStream);
                serializer.Serialize(writer, entity);

                // Bytes are in the StreamWriter's default UTF-8 encoding.
                contentRaw = memoryStream.ToArray();
            }
            catch (Exception exception)
            {
                Logger.Error(exception, $"Failure while serializing data for {typeof(T)}.");
                throw;
            }

            return contentRaw;
        }

        #endregion
    }
}
