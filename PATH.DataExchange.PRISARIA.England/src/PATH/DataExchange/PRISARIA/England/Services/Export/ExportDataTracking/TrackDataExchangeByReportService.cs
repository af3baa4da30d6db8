/*
 * Collects test export outcomes during one transmission and writes them out as an HTML report
 * file. Start creates a fresh S4HTransmissionReport, and the two test export methods then add
 * TransmissionProtocolItem entries to its good or bad list; both throw if Start has not run.
 * Submit renders good rows first and then bad rows into one table with alternating row styles, and
 * saves the HTML through the message dump service. Import, configuration and plain message
 * tracking are empty here, so only test exports reach the report.
 */
using System.ComponentModel;
using System.Text;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Model.Reports;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Culture;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Export.ExportDataTracking;

/// <summary>
///     Track S4H data exchange entities and operations by adding the information to the transmission report.
/// </summary>
internal class TrackDataExchangeByReportService : ITrackS4HDataExchangeService
{
    #region Fields/Properties

    /// <summary>
    /// Receives the finished HTML in Submit through SaveMessage.
    /// </summary>
    private readonly IDumpS4HMessageService _s4HMessageDumpService;
    /// <summary>
    /// Turns the numeric test type into the name shown in the report's test type column. It is
    /// resolved once, at construction, under the tracking system signature.
    /// </summary>
    private readonly IProvideAudiologyTestNameService _audiologyTestNameService;
    /// <summary>
    /// Stays null until Start runs. While it is null the export tracking methods throw and Submit
    /// writes nothing.
    /// </summary>
    private S4HTransmissionReport? _transmissionReport;

    #endregion

    #region Constructor/Destructor

    /// <summary>
    ///     Initializes a new instance of the <see cref="TrackDataExchangeByReportService" /> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="s4HMessageDumpService" /> <see langword="null" />
    /// </exception>
    public TrackDataExchangeByReportService(ITypeResolverService typeResolver,
        IDumpS4HMessageService s4HMessageDumpService)
    {
        _s4HMessageDumpService = s4HMessageDumpService ??
                                 throw new ArgumentNullException(nameof(s4HMessageDumpService));
        _audiologyTestNameService =
            typeResolver.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(
                QuareVel.Signatures.ComponentTrackingSystemEsp);
    }

    #endregion

    #region IExportDataTracker

    public void Start(IS4HDataExchangeContext dataExchangeContext)
    {
        // Replaces any earlier report, so entries tracked before a repeated Start are dropped.
        _transmissionReport = new S4HTransmissionReport();
    }

    public void Submit(IS4HDataExchangeContext dataExchangeContext)
    {
        // With no started report, no file is written and CompleteReportFilename is left unchanged.
        if (_transmissionReport == null)
        {
            return;
        }

        StringBuilder report = new StringBuilder();
        // The style block defines evenRow, oddRow, operationFailed and operationSuccessfully,
        // which must match the class names written by AppendTestDetailReport.
        report.AppendLine("<html>")
            .AppendLine("<head>")
            .AppendLine("<meta charset=\"UTF-8\">")
            .AppendFormat("<title>{0}</title>", EspResources.Esp_TransmissionResultReportTitle)
            .AppendLine()
            .AppendLine("</head>")
            .AppendLine("<header>")
            .AppendFormat("<title>{0}</title>", EspResources.Esp_TransmissionResultReportTitle)
            .AppendLine()
            .AppendLine("<style type=\"text/css\">")
            .AppendLine("body {font: normal 100.01% Arial, Helvetica, sans-serif; color: black; background-color:AliceBlue; }")
            .AppendLine("table { background-color:#FFFFFF; border: solid #000 3px; }")
            .AppendLine(".evenRow { background-color:AliceBlue ;}")
            .AppendLine(".oddRow { background-color:white;}")
            .AppendLine(".operationFailed { color:red;}")
            .AppendLine(".operationSuccessfully { color:green;}")
            .AppendLine("</style>")
            .AppendLine("</header>");
        report.AppendLine("<body>")
            .AppendFormat("<h1>{0}</h1>", EspResources.Esp_TransmissionResultReportHeader)
            .AppendLine()
            .AppendLine("<table>")
            .Append("<tr>")
            .AppendFormat("<th>{0}</th>", EspResources.Esp_TransmissionIdTableHeader)
            .AppendFormat("<th>{0}</th>", EspResources.Esp_TransmissionResultTestType)
            .AppendFormat("<th>{0}</th>", EspResources.Esp_TransmissionResultTestTime)
            .AppendFormat("<th>{0}</th>", EspResources.Esp_TransmissionResultMessage)
            .AppendLine("</tr>");
        // Good rows start on an even row, and the returned flag carries the alternation into the
        // bad rows. For example, three good rows go even, odd, even and return false, so the first
        // bad row is odd.
        bool startWithEvenRow = AppendTestDetailReport(report, _transmissionReport.GoodExports, true);
        if (_transmissionReport?.BadExports != null)
        {
            AppendTestDetailReport(report, _transmissionReport.BadExports, startWithEvenRow);
        }

        report.AppendLine("</table>")
            .AppendLine("</body>")
            .AppendLine("</html>");
        const string reportFileName = "_S4H_TransmissionReport.html";
        // The context records the prefixed file name, while SaveMessage receives the context
        // together with the unprefixed suffix.
        dataExchangeContext.CompleteReportFilename = dataExchangeContext.TransmissionReportFilePrefix + reportFileName;
        _s4HMessageDumpService.SaveMessage(dataExchangeContext, report.ToString(), reportFileName);
    }

    #endregion

    #region ITrackS4HDataExchangeService

    public void TrackTestExportSuccessfully(IS4HDataExchangeContext dataExchangeContext,
        LocalExportPatientCandidate localExportPatient,
        AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid s4HTransmissionId)
    {
        // Start must have been called first for this run.
        if (_transmissionReport == null)
        {
            throw new InvalidOperationException("Report has not been started.");
        }

        // The success category makes the report show the success text for this row.
        TransmissionProtocolItem item = CreateTransmissionProtocolItem(s4HTransmissionId,
            EspDataExchangeMessageCategory.ExportTestSuccessfully, localTest);
        _transmissionReport.GoodExports.Add(item);
    }

    public void TrackTestExportFailed(IS4HDataExchangeContext dataExchangeContext,
        LocalExportPatientCandidate localExportPatient,
        AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid? s4HTransmissionId,
        string failureDescription,
        Guid? additionalTagDataType = null, byte[]? additionalTagData = null, Guid? additionalTagDataChecksum = null)
    {
        if (_transmissionReport == null)
        {
            throw new InvalidOperationException("Report has not been started.");
        }

        // A missing transmission ID is stored as Guid.Empty, which the report renders as "n/a".
        // The failure category routes the row to the failure cell, with failureDescription as its
        // message.
        TransmissionProtocolItem item = CreateTransmissionProtocolItem(s4HTransmissionId ?? Guid.Empty,
            EspDataExchangeMessageCategory.ExportSendTestFailed, localTest);
        item.Message = failureDescription;
        _transmissionReport.BadExports.Add(item);
    }

    /// <summary>
    /// Import and configuration events contribute nothing to the HTML report.
    /// </summary>
    public void TrackImportSuccessfully<TS4H, TLocal>(IS4HDataExchangeContext dataExchangeContext, TS4H s4HEntity,
        TLocal localEntity,
        EspDataExchangeMessageCategory messageCategory) where TS4H : class where TLocal : class
    {
    }

    public void TrackImportFailed<TS4H, TLocal>(IS4HDataExchangeContext dataExchangeContext, TS4H s4HEntity,
        TLocal localEntity, EspDataExchangeMessageCategory messageCategory,
        string failureDescription) where TS4H : class where TLocal : class
    {
    }

    public void TrackMessage(IS4HDataExchangeContext dataExchangeContext,
        EspDataExchangeMessageCategory messageCategory, string message)
    {
    }

    public void TrackConfigImportSucessfully(IS4HDataExchangeContext dataExchangeContext,
        EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, espSyncAllResponse? s4HResponse)
    {
    }

    public void TrackConfigImportFailed(IS4HDataExchangeContext dataExchangeContext,
        EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, string failureDescription)
    {
    }

    #endregion

    private static TransmissionProtocolItem CreateTransmissionProtocolItem(Guid s4HTransmissionId,
        EspDataExchangeMessageCategory messageCategory, AudiologyTestInformation test)
    {
        // Copies the type, detail ID and date from the local test. Message, IsError and
        // AdditionalText are left for the caller to set.
        TransmissionProtocolItem protocolItem = new TransmissionProtocolItem()
        {
            TransmissionId = s4HTransmissionId,
            MessageCategory = messageCategory,
            TestType = test.ETestType,
            TestId = test.TestDetailId,
            TestTime = test.TestDate
        };
        return protocolItem;
    }

    /// <summary>
    ///     Appends the test detail report to the HTML report table.
    /// </summary>
    /// <returns>
    ///     <see langword="true"/> if the next row begins with an even row; otherwise, <see langword="false"/>.
    /// </returns>
    [Localizable(false)]
    private bool AppendTestDetailReport(StringBuilder htmlReport, List<TransmissionProtocolItem> tests,
        bool startWithEvenRow)
    {
        bool evenRow = startWithEvenRow;
        const string operationFailed = "operationFailed";
        const string operationSuccessfully = "operationSuccessfully";
        // The resource texts act as format strings with one placeholder. If the test ID text is
        // null, "{0}" shows the bare ID.
        string valueTestId = EspResources.Esp_InternalTestId ?? "{0}";
        string valueSuccess = EspResources.Esp_SuccessfullExportMessage;
        string valueFailure = EspResources.Esp_FailureMessage;
        string valueSubsequentFailure = EspResources.Esp_SubsequentFailure;
        foreach (TransmissionProtocolItem item in tests)
        {
            // Each item becomes one row, with the class alternating through evenRow at the end of
            // the loop.
            htmlReport.AppendFormat("<tr class=\"{0}\">", evenRow ? "evenRow" : "oddRow");
            Guid trasmissionId = item.TransmissionId;
            // Items tracked without a transmission ID show "n/a" instead of an empty GUID.
            htmlReport.AppendFormat("<td>{0}</td>", (trasmissionId != Guid.Empty) ? trasmissionId.ToString() : "n/a");
            var testType = item.TestType;
            // The enum is cast to int, and the other two arguments are passed as null.
            string testTypeResourceKey = _audiologyTestNameService.GetTestName((int)testType, null, null);
            htmlReport.Append($"<td>{testTypeResourceKey}</td>");
            string internalId = string.Format(valueTestId, item.TestId);
            // The time uses the culture's general "G" date and time pattern, and the internal test
            // ID goes into the cell's title attribute.
            htmlReport.AppendFormat("<td title=\"{1}\">{0:G}</td>", item.TestTime, internalId);
            EspDataExchangeMessageCategory category = item.MessageCategory;
            if (category == EspDataExchangeMessageCategory.ExportTestSuccessfully)
            {
                htmlReport.Append($"<td class=\"{operationSuccessfully}\">{valueSuccess}</td>");
            }
            else
            {
                // Warning rows use the subsequent-failure text and every other category uses the
                // general failure text. A null resource falls back to "{0}", so only the detail
                // text is shown.
                string tempValueFailure = (category == EspDataExchangeMessageCategory.Warning)
                    ? valueSubsequentFailure
                    : valueFailure;
                tempValueFailure ??= "{0}";
                string tempText = string.Empty;
                string prefix = string.Empty;
                const string htmlLineBreak = "<br>";
                // With IsError set, the failed-send resource comes first and the message follows
                // after a <br>. For example, message "Timeout" gives the resource text, <br>, then
                // "Timeout".
                if (item.IsError)
                {
                    tempText += EspResources.Esp_SendTestResultFailed;
                    prefix = htmlLineBreak;
                }
                tempText += prefix + item.Message;
                prefix = htmlLineBreak;
                // Additional text is added in italics after a line break, only for categories
                // other than Warning and Error and only when it is non-empty.
                if ((category != EspDataExchangeMessageCategory.Warning) &&
                    (category != EspDataExchangeMessageCategory.Error) &&
                    (!string.IsNullOrEmpty(item.AdditionalText)))
                {
                    tempText += prefix + "<i>" + item.AdditionalText + "</i>";
                }
                // The assembled detail fills the single placeholder of the chosen failure
                // resource.
                string failure = string.Format(tempValueFailure, tempText);
                htmlReport.Append($"<td class=\"{operationFailed}\">{failure}</td>");
            }
            htmlReport.AppendLine("</tr>");
            evenRow = !evenRow;
        }
        // Returns the class for the row after the last one. An empty list returns startWithEvenRow
        // unchanged.
        return evenRow;
    }
}
