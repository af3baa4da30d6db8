using System;

using QuareVel.DataExchange.Model;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Xml.Contracts.Services;

using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

using static PATH.DataExchange.PRISARIA.England.ResourceFiles.EspResources;

namespace PATH.DataExchange.PRISARIA.England.Services.Communication
{
    /// <summary>
    /// Service to serialize S4H messages from/to xml.
    /// </summary>
    internal class S4HMessageSerializationService : ISerializeS4HMessageService
    {
        #region Fields

        /// <summary>
        /// Xml serialization service.
        /// </summary>
        private readonly IProvideXmlSerializationService<string> _xmlStringSerializationService;

        /// <summary>
        /// Md5 computation service.
        /// </summary>
        private readonly IProvideMd5HashComputationService _md5HashComputationService;

        /// <summary>
        /// Logger of choice.
        /// </summary>
        private readonly ILogger _logger;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="S4HMessageSerializationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logger factory.</param>
        /// <param name="xmlStringSerializationService">The string xml serialization service to use.</param>
        /// <param name="md5HashComputationService">The Md5 computation service to use.</param>
        public S4HMessageSerializationService(
            ILogFactoryService logFactoryService,
            IProvideXmlSerializationService<string> xmlStringSerializationService,
            IProvideMd5HashComputationService md5HashComputationService)
        {
            _xmlStringSerializationService = xmlStringSerializationService;
            _md5HashComputationService = md5HashComputationService;
            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Serializes an eSP message to string xml and computes serialized messages hash code.
        /// </summary>
        /// <typeparam name="T">The target type to serialize from.</typeparam>
        /// <param name="s4HMessage">The typed object to serialize.</param>
        /// <returns>String xml and hash representation of serialized eSP message.</returns>
        public (string, Guid?) Serialize<T>(T s4HMessage) where T: class, new()
        {
            // A null message gives an empty string and no hash instead of an exception.
            if (s4HMessage == null)
            {
                return (string.Empty, null);
            }

            try
            {
                var serializedMessage = _xmlStringSerializationService.Serialize(s4HMessage);

                Guid? serializedMessageMd5HashGuid = null;

                // A blank serialization result gets no hash, so callers must handle a null hash
                // even on success.
                if (!string.IsNullOrWhiteSpace(serializedMessage))
                {
                    serializedMessageMd5HashGuid = _md5HashComputationService.GetMd5HashGuid(serializedMessage);
                }

                return (serializedMessage, serializedMessageMd5HashGuid);
            }
            catch (Exception ex) when (ex is InvalidOperationException or System.Text.DecoderFallbackException)
            {
                _logger.Error(ex, "Failure while serializing S4H message.");
                throw new DataExchangeException(Esp_SerializationFailure, ex);
            }
        }
        #endregion
    }
}
