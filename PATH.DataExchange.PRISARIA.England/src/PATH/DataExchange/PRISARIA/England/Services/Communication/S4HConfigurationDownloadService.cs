/*
 * Requests the full configuration from the remote eSP service and returns the deserialized
 * sync-all response. ReceiveConfigurationAsync gets a SOAP client from the client provider, which
 * validates the settings first. It builds a request tagged with a fresh GUID, then serializes and
 * schema-validates it. It can save the request and response to local files, sends the request with
 * downloadSyncDataAsync, then validates and deserializes the reply and checks its echoed message
 * reference. Results go to the context's tracking service, keyed by that GUID. Most failures raise
 * DataExchangeException, but a client that could not be made returns (false, null) and an empty
 * reply returns (true, null).
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using SoltaRo;

using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.Logger.Contracts.Services;

using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using PATH.DataExchange.PRISARIA.England.Services.XML;

using System.Text;
using System.ServiceModel;
using static PATH.DataExchange.PRISARIA.England.ResourceFiles.EspResources;

namespace PATH.DataExchange.PRISARIA.England.Services.Communication
{
    /// <summary>
    /// Service to get config data from S4H.
    /// </summary>
    internal class S4HConfigurationDownloadService : IReceiveS4HConfigurationService
    {
        #region Fields

        /// <summary>
        /// Communication client creation service.
        /// </summary>
        private readonly IProvideS4HCommunicationClientService _s4HCommunicationClientClientCreationService;

        /// <summary>
        /// XML validation service.
        /// </summary>
        private readonly IEspXmlValidationService _s4HXmlValidationService;

        /// <summary>
        /// Message deserialization service.
        /// </summary>
        private readonly IDeserializeS4HMessageService _s4HMessageDeserializationService;

        /// <summary>
        /// Message serialization service.
        /// </summary>
        private readonly ISerializeS4HMessageService _s4HMessageSerializationService;

        /// <summary>
        /// Message dumping service.
        /// </summary>
        private readonly IDumpS4HMessageService _dumpS4HMessageService;

        /// <summary>
        /// Html exception extractor.
        /// </summary>
        private readonly IExtractHtmlFromExceptionService _exceptionExtractionService;

        /// <summary>
        /// Logger of choice.
        /// </summary>
        private readonly ILogger _logger;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="S4HConfigurationDownloadService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logger factory service.</param>
        /// <param name="s4HCommunicationClientClientCreationService">The eSP communication soap client creation service.</param>
        /// <param name="s4HXmlValidationService">The eSP xml validation service.</param>
        /// <param name="s4HMessageDeserializationService">The eSP message Deserialization service.</param>
        /// <param name="s4HMessageSerializationService">The eSP message serialization service.</param>
        /// <param name="dumpS4HMessageService">The message dumping service.</param>
        /// <param name="exceptionExtractionService">The exception extraction service.</param>
        public S4HConfigurationDownloadService(
            ILogFactoryService logFactoryService,
            IProvideS4HCommunicationClientService s4HCommunicationClientClientCreationService,
            IEspXmlValidationService s4HXmlValidationService,
            IDeserializeS4HMessageService s4HMessageDeserializationService,
            ISerializeS4HMessageService s4HMessageSerializationService,
            IDumpS4HMessageService dumpS4HMessageService,
            IExtractHtmlFromExceptionService exceptionExtractionService)
        {
            _s4HCommunicationClientClientCreationService = s4HCommunicationClientClientCreationService;
            _s4HXmlValidationService = s4HXmlValidationService;
            _s4HMessageDeserializationService = s4HMessageDeserializationService;
            _s4HMessageSerializationService = s4HMessageSerializationService;
            _dumpS4HMessageService = dumpS4HMessageService;
            _exceptionExtractionService = exceptionExtractionService;

            // The logger is created under the shared logger name, so entries from this service
            // group with the other S4H services.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        #region Implementation of IReceiveS4HConfigurationService

        /// <summary>
        /// Receive config data.
        /// </summary>
        /// <param name="dataExchangeContext">The data exchange context to use.</param>
        /// <param name="cancellationToken">Cancellation token for the background operation.</param>
        /// <returns>Task with result to await</returns>
        public async Task<(bool, espSyncAllResponse)> ReceiveConfigurationAsync(
            IS4HDataExchangeContext dataExchangeContext,
            CancellationToken cancellationToken)
        {
            // The context supplies the settings, options and tracking service used in every later
            // step, so a null context is rejected at once.
            if (dataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(dataExchangeContext));
            }

            // Transmission ID is a plain Guid
            var s4HMessageIdGuid = Guid.NewGuid();
            // One GUID serves three purposes. Its string form is the request's MessageRef and the
            // SOAP header id, and the Guid value keys every tracking entry for this call.
            var s4HMessageId = $"{s4HMessageIdGuid}";

            // Get communication/soap client
            DataUploadSoap s4HCommunicationService;

            try
            {
                // GetAsync returns false when settings validation fails. The validator has already
                // tracked the reason, so no extra message is logged here.
                var (isClientSuccess, containedCommunicationService) = await _s4HCommunicationClientClientCreationService.GetAsync(dataExchangeContext, cancellationToken);

                if (!isClientSuccess)
                {
                    // (false, null) means no client could be made. This differs from (true, null),
                    // which is returned below when the server replies with nothing.
                    return (false, null);
                }

                s4HCommunicationService = containedCommunicationService;
            }
            catch (Exception ex)
            {
                // Exceptions from client creation, such as endpoint or communication errors that
                // the provider rethrows, are logged with the transmission id and rethrown
                // unchanged.
                _logger.Error(ex, $"Failed to create S4H communication client for transmission ID '{s4HMessageId}'.");
                throw;
            }

            // Compose and serialize configuration message
            string xmlConfigurationRequest;

            try
            {
                // The request takes its manufacturer id and site code from settings that the
                // client provider has just validated as non-blank.
                var espSyncAllRequest = new espSyncAllRequest()
                {
                    ManufacturerID = dataExchangeContext.S4HDataExchangePresetSettings.ManufacturerId,
                    SiteCode = dataExchangeContext.S4HDataExchangePresetSettings.HomeSite,
                    MessageRef = s4HMessageId,
                };

                (xmlConfigurationRequest, _) = _s4HMessageSerializationService.Serialize(espSyncAllRequest);
            }
            catch (Exception ex)
            {
                // Serialization failures are logged with the transmission id and rethrown. No
                // tracking entry is written for them.
                _logger.Error(ex, $"Failed to serialize S4H configuration request for tranmission ID '{s4HMessageId}'.");
                throw;
            }

            // Cancellation is checked after the request is built and before any file is written or
            // any network call is made.
            cancellationToken.ThrowIfCancellationRequested();

            // Cache messages
            if (dataExchangeContext.PluginOptions.StoreMessagesLocally)
            {
                try
                {
                    // The file name joins the id and a fixed suffix, for example
                    // "__<guid>_S4H_ConfigDataRequest.xml". The response file below differs only
                    // in its suffix, so the two can be paired.
                    var fileSystemPath = "__" + s4HMessageId + "_S4H_ConfigDataRequest.xml";

                    var (messageOutgoingDumpResult, _) = await _dumpS4HMessageService.SaveMessageAsync(dataExchangeContext, xmlConfigurationRequest, fileSystemPath, cancellationToken);

                    // A save that only reports false is logged and the exchange continues. A
                    // thrown exception is logged and rethrown, which aborts the call.
                    if (!messageOutgoingDumpResult)
                    {
                        _logger.Error($"Failure while dumping eSP configuration request for transmission ID '{s4HMessageId}'.");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Failure while dumping S4H configuration request for transmission ID '{s4HMessageId}'.");
                    throw;
                }
            }

            // The request is checked against its XSD before it is sent. This check sits outside
            // the try block that follows, so a failure throws without writing a tracking entry.
            var (validationSucceeded, validationErrorText) = _s4HXmlValidationService.ValidateSyncAllRequest(xmlConfigurationRequest);

            if (!validationSucceeded)
            {
                _logger.Error("Validation of eSP sync request failed: {0}\n{1}", xmlConfigurationRequest, validationErrorText);
                throw new DataExchangeException(EspResources.Esp_ConfigurationValidationFailed);
            }

            // Send data
            try
            {
                // The SOAP header carries the same id as MessageRef, tying the header to the
                // message body.
                var headerAttributed = new CSPCHD()
                {
                    id = s4HMessageId
                };

                var request = new downloadSyncDataRequest(headerAttributed, xmlConfigurationRequest);

                // Remote call to eSP
                downloadSyncDataResponse s4HReponse;

                try
                {
                    s4HReponse = await s4HCommunicationService.downloadSyncDataAsync(request);
                }
                catch (Exception ex) when (
                    ex is ProtocolException ||
                    ex is ServerTooBusyException ||
                    ex is TimeoutException ||
                    ex is System.ServiceModel.Security.SecurityNegotiationException ||
                    ex is EndpointNotFoundException ||
                    ex is CommunicationException)
                {
                    // ProtocolException, ServerTooBusyException, EndpointNotFoundException and
                    // SecurityNegotiationException all derive from CommunicationException. The
                    // filter therefore catches communication failures and timeouts.
                    var stringBuilder = new StringBuilder();

                    var exceptionText = ex.Message;

                    if (!string.IsNullOrWhiteSpace(exceptionText))
                    {
                        // A blank exception message is skipped, which leaves the tracked detail
                        // empty. Any other message is passed through the HTML extraction service
                        // first.
                        stringBuilder.Append(_exceptionExtractionService.ExtractHtmlFromException(exceptionText));
                    }

                    dataExchangeContext.TrackingService.TrackConfigImportFailed(
                        dataExchangeContext,
                        EspDataExchangeMessageCategory.ConfigImportFailed,
                        s4HMessageIdGuid,
                        stringBuilder.ToString());

                    // The failure is wrapped in DataExchangeException so that the outer catch
                    // filter lets it through without writing a second tracking entry.
                    throw new DataExchangeException(Esp_CommunicationFailure, ex);
                }

                cancellationToken.ThrowIfCancellationRequested();

                // The null-conditional chain turns a missing response or a missing result into
                // null instead of throwing.
                var xmlResponse = s4HReponse?.downloadSyncDataResult?.Text;

                // This covers both a null array and an empty one: null?.Any() gives null, and null
                // != true holds. The call counts as finished but without configuration, so it
                // returns (true, null).
                if (xmlResponse?.Any() != true)
                {
                    dataExchangeContext.TrackingService.TrackConfigImportFailed(
                        dataExchangeContext,
                        EspDataExchangeMessageCategory.ConfigImportFailed,
                        s4HMessageIdGuid,
                        "S4H sync responded with empty result.");

                    return (true, null);
                }

                // Only the first text element is used; any further elements are ignored.
                var responseText = xmlResponse.ElementAt(0);

                // A first element that is null or empty is tracked and returns (true, null), the
                // same as an empty result.
                if (string.IsNullOrEmpty(responseText))
                {
                    dataExchangeContext.TrackingService.TrackConfigImportFailed(
                        dataExchangeContext,
                        EspDataExchangeMessageCategory.ConfigImportFailed,
                        s4HMessageIdGuid,
                        "S4H sync response was null or empty.");

                    return (true, null);
                }

                // Cache messages
                if (dataExchangeContext.PluginOptions.StoreMessagesLocally)
                {
                    // Unlike the request dump, this save has no try block of its own. An exception
                    // thrown here goes to the outer catch, where it is tracked and wrapped.
                    var fileSystemPath = "__" + s4HMessageId + $"_S4H_ConfigDataResponse.xml";

                    var (messageOutgoingDumpResult, _) =
                        await _dumpS4HMessageService.SaveMessageAsync(dataExchangeContext, responseText, fileSystemPath, cancellationToken);

                    if (!messageOutgoingDumpResult)
                    {
                        _logger.Error($"Failure while dumping eSP configuration response for transmission {s4HMessageId}.");
                    }
                }

                // Check if result is valid and import
                (validationSucceeded, validationErrorText) = _s4HXmlValidationService.ValidateSyncAllResponse(responseText);

                // ValidateSyncAllResponse already retries with its relaxed schema, so reaching
                // this branch means both schemas rejected the text. The validator's error text
                // goes into both the tracking entry and the log.
                if (!validationSucceeded)
                {
                    dataExchangeContext.TrackingService.TrackConfigImportFailed(
                        dataExchangeContext,
                        EspDataExchangeMessageCategory.ConfigImportFailed,
                        s4HMessageIdGuid,
                        $"S4H sync response XML validation failed: {validationErrorText}.");

                    _logger.Error("Validation of eSP sync response failed: {0}\n{1}", responseText, validationErrorText);
                    throw new DataExchangeException(EspResources.Esp_InvalidConfigurationReceived);
                }

                // If the XML is valid, the XmlSerializer should NOT fail, so we can finally deserialise the sync response
                var espResponseMessageObject = _s4HMessageDeserializationService.Deserialize<espSyncAllResponse>(responseText);

                // The comparison ignores case, so a reference echoed in upper case still matches
                // the lowercase GUID string. A null deserialized object skips this check and is
                // passed on as the result.
                if ((espResponseMessageObject != null) && string.Compare(s4HMessageId, espResponseMessageObject.MessageRef, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    dataExchangeContext.TrackingService.TrackConfigImportFailed(
                        dataExchangeContext,
                        EspDataExchangeMessageCategory.ConfigImportFailed,
                        s4HMessageIdGuid,
                        $"S4H sync response message ids differ: {s4HMessageId} vs {espResponseMessageObject.MessageRef}.");

                    _logger.Error("Message ids differ: " + s4HMessageId + " vs " + espResponseMessageObject.MessageRef);
                    throw new DataExchangeException(EspResources.Esp_InvalidConfigurationReceived);
                }

                // Success is tracked with the deserialized object, which may be null if the
                // deserializer returned nothing.
                dataExchangeContext.TrackingService.TrackConfigImportSucessfully(
                    dataExchangeContext,
                    EspDataExchangeMessageCategory.ConfigImportSuccessful,
                    s4HMessageIdGuid,
                    espResponseMessageObject);

                // A cancellation requested at this point still ends the call with
                // OperationCanceledException, even though success has already been tracked.
                cancellationToken.ThrowIfCancellationRequested();

                return (true, espResponseMessageObject);
            }
            catch (Exception ex) when (ex is not (DataExchangeException or OperationCanceledException))
            {
                // This catch handles only exceptions not already handled above, such as an
                // exception while saving the response. DataExchangeException and cancellation pass
                // through untouched, so the failures tracked earlier are not tracked twice.
                _logger.Error(ex, $"S4H config import - {EspResources.Esp_CommunicationFailure}");

                // Log all failures, but those special casses already handled above.
                dataExchangeContext.TrackingService.TrackConfigImportFailed(
                    dataExchangeContext,
                    EspDataExchangeMessageCategory.ConfigImportFailed,
                    s4HMessageIdGuid,
                    ex.Message);

                // Callers therefore see DataExchangeException for every failure except
                // cancellation, and the original exception is kept as the inner exception.
                throw new DataExchangeException(EspResources.Esp_CommunicationFailure, ex);
            }
        }
        #endregion


        #endregion
    }
}
