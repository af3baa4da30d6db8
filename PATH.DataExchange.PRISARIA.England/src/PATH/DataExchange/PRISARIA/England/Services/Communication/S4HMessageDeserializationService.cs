using System;

using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Xml.Contracts.Services;

using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
using PATH.DataExchange.PRISARIA.England.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Communication
{
    /// <summary>
    /// Service to deserialize S4H messages from/to xml.
    /// </summary>
    internal class S4HMessageDeserializationService : IDeserializeS4HMessageService
    {
        #region Fields

        /// <summary>
        /// Xml deserialization service.
        /// </summary>
        private readonly IProvideXmlDeserializationService<string> _xmlStringDeserializationService;

        /// <summary>
        /// Logger of choice.
        /// </summary>
        private readonly ILogger _logger;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="S4HMessageDeserializationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logger factory.</param>
        /// <param name="xmlStringDeserializationService">The string xml deserialization service to use.</param>
        public S4HMessageDeserializationService(
            ILogFactoryService logFactoryService,
            IProvideXmlDeserializationService<string> xmlStringDeserializationService)
        {
            _xmlStringDeserializationService = xmlStringDeserializationService;

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Deserializes an eSP message from string xml.
        /// </summary>
        /// <typeparam name="T">The target type to deserialize for.</typeparam>
        /// <param name="s4HMessage">The xml like string to deserialize from.</param>
        /// <returns>T deserialized from string.</returns>
        public T Deserialize<T>(string s4HMessage) where T: class
        {
            try
            {
                // Any failure of the underlying deserializer is logged and rethrown as
                // DataExchangeException, with the original as inner exception.
                return _xmlStringDeserializationService.Deserialize<T>(s4HMessage);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while deserializing S4H message.");
                throw new QuareVel.DataExchange.Model.DataExchangeException(ResourceFiles.EspResources.Esp_DeserializationFailure, ex);
            }
        }
        #endregion
    }
}
