namespace PATH.DataExchange.PRISARIA.England.Services.Communication
{
    using System;
    using System.Xml.Schema;

    using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
    using PATH.DataExchange.PRISARIA.England.Services.XML;

    /// <summary>
    /// Service to validate eSP communications against XSD schemas.
    /// </summary>
    public class EspXmlValidationService : XmlSchemaValidationServiceBase, IEspXmlValidationService
    {
        #region eSP XSD schemas

        /// <summary>
        /// XSD for 'espSyncAllRequest' (to be validated via 'XmlSchemaSet.Add()').
        /// </summary>
        private readonly System.Lazy<XmlSchemaSet> _syncAllRequestSchemaLazy;

        /// <summary>
        /// XSD for 'espSyncAllResponse' (to be validated via 'XmlSchemaSet.Add()').
        /// </summary>
        private readonly System.Lazy<XmlSchemaSet> _syncAllResponseSchemaLazy;

        /// <summary>
        /// Modified XSD for 'espSyncAllResponse' (to be validated via 'XmlSchemaSet.Add()').
        /// </summary>
        private readonly System.Lazy<XmlSchemaSet> _syncAllResponsePathFixSchemaLazy;

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EspXmlValidationService()
            : base(System.Reflection.Assembly.GetExecutingAssembly(), null)
        {
            // Each schema set is loaded from an embedded resource only on first use, so a wrong
            // resource name surfaces at the first validation rather than at construction.
            _syncAllRequestSchemaLazy = GetLazySchema("PATH.DataExchange.PRISARIA.England.Model.eSPSyncAllRequest.xsd");
            _syncAllResponseSchemaLazy = GetLazySchema("PATH.DataExchange.PRISARIA.England.Model.eSPSyncAllResponse.xsd");
            _syncAllResponsePathFixSchemaLazy = GetLazySchema("PATH.DataExchange.PRISARIA.England.Model.eSPSyncAllResponse_PathFix.xsd");
        }

        /// <summary>
        /// Validate text against eSP XSD
        /// </summary>
        /// <param name="messageText">Text to validate</param>
        public (bool, string) ValidateSyncAllRequest(string messageText)
        {
            return Validate(
                messageText,
                _syncAllRequestSchemaLazy.Value);
        }

        /// <summary>
        /// Validate text against eSP XSD
        /// </summary>
        /// <param name="messageText">Text to validate</param>
        public (bool, string) ValidateSyncAllResponse(string messageText)
        {
            // The first error text is kept so that, when both schemas reject the message, the
            // caller sees the failure against the unmodified schema.
            var (validationSucceeded, validationErrorText) = Validate(
                messageText,
                _syncAllResponseSchemaLazy.Value);

            // Special case handling for empty XML elements for Site/Location (despite being identified as mandatory fields by the XSD)
            if (!validationSucceeded)
            {
                // Retry against the relaxed schema; its own error text is discarded, and on
                // success the first error is cleared so the pair reads as a clean pass.
                validationSucceeded = Validate(
                    messageText,
                    _syncAllResponsePathFixSchemaLazy.Value).Item1;

                if (validationSucceeded)
                {
                    validationErrorText = string.Empty;
                }
            }

            return (validationSucceeded, validationErrorText);
        }

        private Lazy<XmlSchemaSet> GetLazySchema(string resourceName)
        {
            // Lazy with the default thread-safety mode runs the loader at most once even under
            // concurrent first calls; if the loader throws, that exception is cached and rethrown
            // on every later access.
            return new Lazy<XmlSchemaSet>(() =>
            {
                return LoadSchemaResourceFiles(new[] { resourceName });
            });
        }
    }
}
