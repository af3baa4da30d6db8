namespace PATH.DataExchange.PRISARIA.England.Services.Communication
{
    using QuareVel.DataExchange.PRISARIA.Contracts.Model;
    using QuareVel.Logger.Contracts.Services;

    using System;
    using System.Net;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;

    using SoltaRo;

    using PATH.DataExchange.PRISARIA.England.Model;
    using PATH.DataExchange.PRISARIA.England.Contracts.Model;
    using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
    using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;

    /// <summary>
    /// Service to compose, create and deliver S4H communication/soap client instances.
    /// </summary>
    internal class S4HCommunicationClientService : IProvideS4HCommunicationClientService
    {
        #region Fields

        /// <summary>
        /// Validate S4H communication settings service.
        /// </summary>
        private readonly IValidateS4HCommunicationSettingsService _s4HCommunicationSettingsValidationService;

        /// <summary>
        /// Logger of choice.
        /// </summary>
        private readonly ILogger _logger;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="S4HCommunicationClientService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logger factory.</param>
        /// <param name="s4HCommunicationSettingsValidationService">s4HC communication settings validation service.</param>
        public S4HCommunicationClientService(
            ILogFactoryService logFactoryService,
            IValidateS4HCommunicationSettingsService s4HCommunicationSettingsValidationService)
        {
            _s4HCommunicationSettingsValidationService = s4HCommunicationSettingsValidationService;

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion

        #region Methods

        #region Implementation of IProvideS4HCommunicationClientService

        /// <summary>
        /// Get the S4H communication/soap client.
        /// </summary>
        /// <param name="dataExchangeContext">The data exchange context to use.</param>
        /// <returns>True, if OK, else false</returns>
        public (bool, DataUploadSoap) Get(IS4HDataExchangeContext dataExchangeContext)
        {
            // Unlike the settings verifier, a null context is rejected here before any validation
            // is attempted.
            if (dataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeContext));
            }

            // Settings valid?
            var isValid = _s4HCommunicationSettingsValidationService.Validate(dataExchangeContext);

            // Invalid settings have already been reported through the tracking service by the
            // validator, so only the failure flag is returned.
            if (false == isValid)
            {
                return (false, null);
            }

            // Compose and create S4H comm/soap client instance
            var (isClientSuccess, s4HCommunicationSoapClient) = CreateClient(dataExchangeContext.S4HDataExchangePresetSettings);

            if (!isClientSuccess)
            {
                return (false, null);
            }

            return (true, s4HCommunicationSoapClient);
        }

        /// <summary>
        /// Get the S4H communication/soap client.
        /// </summary>
        /// <param name="dataExchangeContext">The data exchange context to use.</param>
        /// <param name="cancellationToken">Cancellation token for the background operation.</param>
        /// <returns>True, if OK, else false</returns>
        public async Task<(bool, DataUploadSoap)> GetAsync(
            IS4HDataExchangeContext dataExchangeContext,
            CancellationToken cancellationToken)
        {
            if (dataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeContext));
            }

            // Settings valid?
            var isValid = await _s4HCommunicationSettingsValidationService.ValidateAsync(dataExchangeContext, cancellationToken);

            if (false == isValid)
            {
                return (false, null);
            }

            // Compose and create S4H comm/soap client instance
            var (isClientSuccess, s4HCommunicationSoapClient) = CreateClient(dataExchangeContext.S4HDataExchangePresetSettings);

            if (!isClientSuccess)
            {
                return (false, null);
            }

            return (true, s4HCommunicationSoapClient);
        }

        #endregion

        /// <summary>
        /// Create S4H communication/soap client instance.
        /// </summary>
        /// <param name="s4HDataExchangePresetSettings">Data exchange settings to use to configure the client.</param>
        /// <returns>The communication/soap client instance or null on failure.</returns>
        private (bool isSuccess, DataUploadSoapClient SoapClient) CreateClient(EspConfigurationSetting s4HDataExchangePresetSettings)
        {
            DataUploadSoapClient soapClient;

            try
            {
                // Buffer, message size and reader quotas are all raised to their maxima so large
                // configuration responses are not rejected by default WCF limits.
                var binding = new BasicHttpBinding()
                {
                    MaxBufferSize = int.MaxValue,
                    ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                    MaxReceivedMessageSize = int.MaxValue,
                    AllowCookies = true,
                };

                // Transport security requires an https address; an http address fails when the
                // client is built or first used.
                binding.Security.Mode = BasicHttpSecurityMode.Transport;

                soapClient = new DataUploadSoapClient(binding, new EndpointAddress(s4HDataExchangePresetSettings.EspRemoteAddress));

                // The Windows credential slot is filled with the current process identity so the
                // service can authenticate it when it asks for Windows authentication.
                if (null != soapClient.ClientCredentials?.Windows)
                {
                    soapClient.ClientCredentials.Windows.ClientCredential = CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch (EndpointNotFoundException ex)
            {
                _logger.Error(ex, "Endpoint not found while creating S4H communication service.");
                // Endpoint and communication failures are rethrown to the caller, whereas any
                // other failure is logged and turned into a false result.
                throw;
            }
            catch (CommunicationException ex)
            {
                _logger.Error(ex, "Communication exception while creating S4H communication service.");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Common failure while creating S4H communication service.");
                return (false, null);
            }

            return (true, soapClient);
        }
        #endregion
    }
}
