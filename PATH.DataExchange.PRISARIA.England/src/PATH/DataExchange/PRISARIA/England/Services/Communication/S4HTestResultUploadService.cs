/*
 * Uploads one serialized test-result message for a patient to the remote S4H service and records
 * the outcome through the data exchange context's tracking service. The request XML is optionally
 * dumped locally, then sent with a header whose id is the transmission id, and the first text of
 * the reply is deserialized into an acknowledgement. Each failure that returns false first passes
 * TrackTestExportFailed a diagnosis package holding the request XML and, where an acknowledgement
 * was parsed, the response as well. Only a complete acknowledgement echoing the transmission id is
 * tracked as success. Exceptions raised while calling or evaluating are tracked, logged and
 * rethrown wrapped.
 */
namespace PATH.DataExchange.PRISARIA.England.Services.Communication
{
    using QuareVel.Logger.Contracts.Services;
    using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
    using PATH.DataExchange.PRISARIA.England.Contracts.Services;
    using PATH.DataExchange.PRISARIA.England.Services.Export;
    using PATH.DataExchange.PRISARIA.England.Contracts.Model;
    using QuareVel.AudiologyTestManagement.Model;
    using QuareVel.DataExchange.PRISARIA.England;
    using System.Linq;
    using PATH.DataExchange.PRISARIA.England.Model;
    using PATH.DataExchange.PRISARIA.England.ResourceFiles;
    using System;
    using System.Collections.Generic;
    using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
    using System.Threading;
    using System.Threading.Tasks;
    using System.ServiceModel;
    using System.Text;
    using SoltaRo;

    /// <summary>
    /// Dependencies are injected once and held read-only; the class keeps no per-call state, so
    /// concurrent uploads share only these services.
    /// </summary>
    internal class S4HTestResultUploadService : IUploadS4HTestResultService
    {
        private readonly IProvideS4HCommunicationClientService _s4hCommunicationClientService;
        private readonly IDeserializeS4HMessageService _s4HMessageDeserializationService;
        private readonly IDumpS4HMessageService _messageDumpService;
        private readonly ICreateAdditionalDataDiagnosisPackageService _createAdditionalDataPackage;
        private readonly IExtractHtmlFromExceptionService _extractHtmlFromExceptionService;
        private readonly ILogger _logger;

        public S4HTestResultUploadService(ILogFactoryService logFactoryService,
                                          IProvideS4HCommunicationClientService s4HCommunicationClientClientCreationService,
                                          IDeserializeS4HMessageService s4HMessageDeserializationService,
                                          IDumpS4HMessageService messageDumpService,
                                          ICreateAdditionalDataDiagnosisPackageService createAdditionalDataPackage,
                                          IExtractHtmlFromExceptionService extractHtmlFromExceptionService)
        {
            _s4hCommunicationClientService = s4HCommunicationClientClientCreationService;
            _s4HMessageDeserializationService = s4HMessageDeserializationService;
            _messageDumpService = messageDumpService;
            _createAdditionalDataPackage = createAdditionalDataPackage;
            _extractHtmlFromExceptionService = extractHtmlFromExceptionService;
            // The logger is not injected directly but obtained from the factory by the shared name
            // in Constants.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Returns a tuple of success flag, message category, a summary resource text and a detail
        /// text; the last two are null on success and when there is nothing to send.
        /// s4HSerializationMessage is the already serialized request XML and is sent unchanged,
        /// while s4HTransmissionCheckSum is only forwarded to failure tracking.
        /// </summary>
        public async Task<(bool, EspDataExchangeMessageCategory, string, string)> SendPatientWithTestAsync(Guid s4HTransmissionId, LocalExportPatientCandidate localPatient, AudiologyTestInformation localTest, eSPTestResults s4HTestResultRecords, string s4HSerializationMessage, Guid? s4HTransmissionCheckSum, IS4HDataExchangeContext s4HDataExchangeContext, CancellationToken cancellationToken)
        {
            // Arguments are checked before anything is dumped or sent; an empty Guid is rejected
            // because the id becomes the header id, part of the dump file names and the value the
            // acknowledgement must echo.
            if (s4HTransmissionId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(s4HTransmissionId));
            }
            else if (localPatient == null)
            {
                throw new ArgumentNullException(nameof(localPatient));
            }
            else if (localTest == null)
            {
                throw new ArgumentNullException(nameof(localTest));
            }
            else if (s4HTestResultRecords == null)
            {
                throw new ArgumentNullException(nameof(s4HTestResultRecords));
            }
            else if (s4HDataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(s4HDataExchangeContext));
            }
            else
            {
                // do not transfer the test, if there is no test result 
                if (s4HTestResultRecords.eSPTestResult == null || !s4HTestResultRecords.eSPTestResult.Any())
                {
                    // A record set without results counts as success with the Information
                    // category, and nothing is sent, dumped or tracked.
                    return (true, EspDataExchangeMessageCategory.Information, null, null);
                }
                else
                {
                    var xmlRequest = s4HSerializationMessage;

                    // dump the S4H request: store the S4H XML request on the data exchange section
                    var doStoreS4HMessageLocally = s4HDataExchangeContext.PluginOptions.StoreMessagesLocally;
                    // The file name embeds the transmission id, giving
                    // __<id>_S4H_TestIntegrationRequest.xml; the same name is the request's key in
                    // the diagnosis packages built for most failures below.
                    var s4HRequestDumpFileName = $"__{s4HTransmissionId}_S4H_TestIntegrationRequest.xml";
                    // Dumping is best effort: an exception here is only logged and the upload
                    // still proceeds.
                    try
                    {
                        if (doStoreS4HMessageLocally)
                        {
                            await _messageDumpService.SaveMessageAsync(s4HDataExchangeContext, xmlRequest, s4HRequestDumpFileName, cancellationToken);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Failure while dumping eSP test result for transmission {s4HTransmissionId}.", ex);
                    }

                    // perform the service call
                    try
                    {
                        var (transferTest, s4hClient) = await _s4hCommunicationClientService.GetAsync(s4HDataExchangeContext, cancellationToken);

                        // The header id carries the transmission id in its default hyphenated
                        // form, which the acknowledgement's MessageRef is compared against further
                        // down.
                        var ccHeader = new CSPCHD()
                        {
                            id = $"{s4HTransmissionId}"
                        };

                        // Any exception thrown from here on, by the client or by the evaluation
                        // that follows, ends up in the catch block below.
                        var response = await s4hClient.uploadDataAsync(new uploadDataRequest(ccHeader, xmlRequest));
                        // Null-conditional access turns a missing response or missing result into
                        // null, which is handled exactly like an empty result.
                        var rawResult = response?.uploadDataResult?.Text;
                        if (rawResult == null || !rawResult.Any())
                        {
                            var dumpData = _createAdditionalDataPackage.Create(new Dictionary<string, string>() {
                                { s4HRequestDumpFileName, xmlRequest },
                            });

                            s4HDataExchangeContext.TrackingService.TrackTestExportFailed(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId, EspResources.Esp_NoResponse, dumpData.id, dumpData.package, s4HTransmissionCheckSum);
                            return (false, EspDataExchangeMessageCategory.ExportSendTestFailed, EspResources.Esp_SendTestResultFailed, EspResources.Esp_NoResponse);
                        }
                        else
                        {
                            // Only the first text element is taken as the acknowledgement XML; any
                            // further elements are ignored.
                            var result = rawResult.ElementAt(0);
                            // A null or empty first element is treated like no response at all and
                            // reported with the same texts.
                            if (String.IsNullOrEmpty(result))
                            {
                                var dumpData = _createAdditionalDataPackage.Create(new Dictionary<string, string>() {
                                    { s4HRequestDumpFileName, xmlRequest },
                                });

                                s4HDataExchangeContext.TrackingService.TrackTestExportFailed(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId, EspResources.Esp_NoResponse, dumpData.id, dumpData.package, s4HTransmissionCheckSum);
                                return (false, EspDataExchangeMessageCategory.ExportSendTestFailed, EspResources.Esp_SendTestResultFailed, EspResources.Esp_NoResponse);
                            }
                            else
                            {
                                // The response dump name mirrors the request name and carries the
                                // same transmission id, so both files of one transmission sort
                                // together.
                                var s4HResponseDumpFileName = $"__{s4HTransmissionId}_S4H_TestIntegrationResponse.xml";

                                // The response is dumped synchronously; a false flag from the dump
                                // service is only logged and does not change the outcome of the
                                // upload.
                                if (doStoreS4HMessageLocally)
                                {
                                    // persist the response
                                    var (s4HResponseDumpFilePersisted, additionalS4HResponseMsg) = _messageDumpService.SaveMessage(s4HDataExchangeContext, result, s4HResponseDumpFileName);
                                    if (!s4HResponseDumpFilePersisted)
                                    {
                                        _logger.Error($"Failure while dumping S4H test result acknowledgement for transmission {s4HTransmissionId}.");
                                    }
                                }

                                var idAcknowledgeResult = _s4HMessageDeserializationService.Deserialize<espAcknowledgement>(result);
                                // A null acknowledgement is tracked and reported with the same
                                // no-response text as an empty reply, and its package holds only
                                // the request.
                                if (idAcknowledgeResult == null)
                                {
                                    var dumpData = _createAdditionalDataPackage.Create(new Dictionary<string, string>() {
                                        { $"_{s4HTransmissionId}_S4H_Request.xml", xmlRequest },
                                    });

                                    s4HDataExchangeContext.TrackingService.TrackTestExportFailed(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId, EspResources.Esp_NoResponse, dumpData.id, dumpData.package, s4HTransmissionCheckSum);
                                    return (false, EspDataExchangeMessageCategory.ExportSendTestFailed, EspResources.Esp_SendTestResultFailed, EspResources.Esp_NoResponse);
                                }
                                else
                                {
                                    // The comparison is ordinal and ignores case against the
                                    // Guid's default lowercase hyphenated form, so an
                                    // acknowledgement echoing the id in uppercase still matches;
                                    // any other value fails the upload.
                                    if (String.Compare(idAcknowledgeResult.MessageRef, $"{s4HTransmissionId}", StringComparison.OrdinalIgnoreCase) != 0)
                                    {
                                        // The detail text names both ids and appends the service's
                                        // own failure details on a new line when they are not
                                        // blank; unlike the other rejections, this path returns
                                        // the Error category.
                                        var failureDetails = new StringBuilder($"Response (\"{idAcknowledgeResult.MessageRef}\") contains a different message ID than the request (\"{s4HTransmissionId}\").");
                                        if (!string.IsNullOrWhiteSpace(idAcknowledgeResult.FailureDetails))
                                        {
                                            failureDetails.Append($"{Environment.NewLine}{idAcknowledgeResult.FailureDetails}");
                                        }

                                        var dumpData = _createAdditionalDataPackage.Create(new Dictionary<string, string>() {
                                            { s4HRequestDumpFileName, xmlRequest },
                                            { s4HResponseDumpFileName, result }
                                        });

                                        s4HDataExchangeContext.TrackingService.TrackTestExportFailed(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId, failureDetails.ToString(), dumpData.id, dumpData.package, s4HTransmissionCheckSum);
                                        return (false, EspDataExchangeMessageCategory.Error, EspResources.Esp_SendTestResultFailed, failureDetails.ToString());
                                    }

                                    // Only the complete status counts as success; for any other
                                    // status the service's failure details, or
                                    // Esp_NoFailureReasonGiven when they are null, become both the
                                    // tracked reason and the returned detail.
                                    if (idAcknowledgeResult.ResultStatus != EspAcknowledgementStatus.complete)
                                    {
                                        var dumpData = _createAdditionalDataPackage.Create(new Dictionary<string, string>() {
                                            { s4HRequestDumpFileName, xmlRequest },
                                            { s4HResponseDumpFileName, result }
                                        });

                                        s4HDataExchangeContext.TrackingService.TrackTestExportFailed(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId, idAcknowledgeResult.FailureDetails ?? EspResources.Esp_NoFailureReasonGiven, dumpData.id, dumpData.package, s4HTransmissionCheckSum);
                                        return (false, EspDataExchangeMessageCategory.ExportSendTestFailed, EspResources.Esp_SendTestResultFailed, idAcknowledgeResult.FailureDetails ?? EspResources.Esp_NoFailureReasonGiven);
                                    }
                                    else
                                    {
                                        // Success tracking receives neither a diagnosis package
                                        // nor the checksum.
                                        s4HDataExchangeContext.TrackingService.TrackTestExportSuccessfully(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId);

                                        return (true, EspDataExchangeMessageCategory.Ok, null, null);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged, tracked as a failed export with a request-only
                        // package, and then rethrown wrapped, so callers see an exception rather
                        // than a false result.
                        _logger.Error(ex, $"S4H test export - {EspResources.Esp_CommunicationFailure}");

                        switch (ex)
                        {
                            case ProtocolException protocolException:
                                var failureDetails = new StringBuilder();
                                // For protocol exceptions the tracked reason starts with a new
                                // line and lists the preset manufacturer id, home site and remote
                                // address, each block ending with a line break.
                                failureDetails.Append($"{Environment.NewLine}ManufacturerId: {s4HDataExchangeContext.S4HDataExchangePresetSettings.ManufacturerId}, SiteCode: {s4HDataExchangeContext.S4HDataExchangePresetSettings.HomeSite}{Environment.NewLine}URL: {s4HDataExchangeContext.S4HDataExchangePresetSettings.EspRemoteAddress}{Environment.NewLine}");

                                var fault = protocolException.Message;
                                // A blank exception message is skipped, leaving only the settings
                                // lines as the reason; otherwise the extraction service's output
                                // from the message is appended.
                                if (!string.IsNullOrWhiteSpace(fault))
                                {
                                    failureDetails.Append(_extractHtmlFromExceptionService.ExtractHtmlFromException(fault));
                                }

                                var dumpData = _createAdditionalDataPackage.Create(new Dictionary<string, string>() {
                                    { s4HRequestDumpFileName, xmlRequest },
                                });

                                s4HDataExchangeContext.TrackingService.TrackTestExportFailed(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId, $"{failureDetails}", dumpData.id, dumpData.package, s4HTransmissionCheckSum);
                                break;

                            default:
                                // Any other exception is tracked with its raw message as the
                                // reason.
                                var dumpDataDefault = _createAdditionalDataPackage.Create(new Dictionary<string, string>() {
                                    { s4HRequestDumpFileName, xmlRequest },
                                });

                                s4HDataExchangeContext.TrackingService.TrackTestExportFailed(s4HDataExchangeContext, localPatient, localTest, s4HTestResultRecords, s4HTransmissionId, ex.Message, dumpDataDefault.id, dumpDataDefault.package, s4HTransmissionCheckSum);
                                break;
                        }

                        // The original exception becomes the inner exception, and the failure has
                        // already been tracked before the caller sees it.
                        throw new QuareVel.DataExchange.Model.DataExchangeException(EspResources.Esp_CommunicationFailure, ex);
                    }
                }

            }
        }
    }
}
