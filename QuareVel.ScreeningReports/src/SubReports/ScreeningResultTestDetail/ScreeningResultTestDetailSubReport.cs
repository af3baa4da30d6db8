using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.SubReports.TestDetailsHeader;
using QuareVel.TestViewer.Common.Wpf.Report.View;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;

namespace QuareVel.ScreeningReports.SubReports.ScreeningResultTestDetail;

/// <summary>
///     This is a subreport. It uses a special way of calling
///     the constructor.
/// </summary>
/// <seealso cref="DevExpress.XtraReports.UI.XtraReport" />
/// <seealso cref="QuareVel.UserInterface.Contracts.Reports.IAcceptReportParameterSet" />
public partial class ScreeningResultTestDetailSubReport : XtraReport, IAcceptReportParameterSet
{
    #region Constructors and Destructors

    /// <summary>
    /// Reachable only through the public constructor's ": this()" chain. The layout is loaded from
    /// the embedded repx resource before the services are assigned.
    /// </summary>
    private ScreeningResultTestDetailSubReport()
    {
        InitializeComponent();

        // Default when the caller sets no scale. It is passed on to the side-by-side header, the
        // result and the comment subreports.
        CustomScale = 1.0F;

        // Detached in Dispose(bool) when disposing is true.
        BeforePrint += OnBeforePrint;
    }

    /// <exception cref="ArgumentNullException">
    ///     reportSetupService or
    ///     typeResolverService
    /// </exception>
    public ScreeningResultTestDetailSubReport(
        ISetupReportService reportSetupService,
        ITypeResolverService typeResolverService)
        : this()
    {
        // Both services are checked before either field is set, so a failed construction leaves
        // neither assigned.
        if (reportSetupService is null) throw new ArgumentNullException(nameof(reportSetupService));
        if (typeResolverService is null) throw new ArgumentNullException(nameof(typeResolverService));

        _reportSetupService = reportSetupService;
        _typeResolverService = typeResolverService;
    }

    #endregion

    #region IAcceptReportParameterSet Members

    /// <summary>
    ///     Gets or sets the report parameter set.
    /// </summary>
    /// <value>
    ///     The report parameter set.
    /// </value>
    /// <remarks>
    ///     All extended modules should support this property.
    /// </remarks>
    public ReportParameterSet? ReportParameterSet { get; set; }

    #endregion

    #region IDisposable Members

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        // A second call returns at once, so the handler is not detached twice and base.Dispose is
        // not run again.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            // Clean up
            BeforePrint -= OnBeforePrint;

            // The flag is set only on the disposing path, so only a call with disposing true stops
            // later calls.
            _isDisposed = true;

            // The Dispose(bool) method must not be called more than once.
            // This can be guaranteed by checking whether the object is already disposed.
        }

        // Runs on both the disposing path and the non-disposing path.
        base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    ///     Gets or sets the custom scale.
    /// </summary>
    /// <value>
    ///     The custom scale.
    /// </value>
    public float CustomScale { get; set; }

    private void OnBeforePrint(object? sender, CancelEventArgs e)
    {
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        object side = false;
        // Null when there is no parameter set, so the comparison with true fails and the standard
        // header is used. The cast to bool below runs only after a successful lookup.
        var sideBySideModeIsEnabled = ReportParameterSet?.TryGetComplexValue(Signatures.SideBySideReportParameterFlag, out side);

        #region Subreports

        // Header
        if (sideBySideModeIsEnabled == true && (bool)side)
        {
            // In side-by-side mode the whole detail band is kept on one page.
            detailBand1.KeepTogether = true;

            // New subreports are resolved on every BeforePrint and replace whatever ReportSource
            // the placeholder held before.
            var sideBySideSubReport = _typeResolverService.Resolve<SideBySideTestDetailsHeaderPrintSubReport>(); // Special report. Shows all details.
            sideBySideSubReport.CustomScale = CustomScale;
            sideBySideSubReport.ReportParameterSet = ReportParameterSet;
            _sbTestHeader.ReportSource = sideBySideSubReport;
        }
        else
        {
            detailBand1.KeepTogether = false;

            var subReport = _typeResolverService.Resolve<TestDetailsHeaderSubReport>(); // Standard report. Shows all details.
            subReport.ReportParameterSet = ReportParameterSet;
            _sbTestHeader.ReportSource = subReport;
        }

        // Result
        var sbTestResult = _typeResolverService.Resolve<WpfTestViewerSubReport>();
        sbTestResult.CustomScale = CustomScale;
        sbTestResult.ReportParameterSet = ReportParameterSet;
        _sbTestResult.ReportSource = sbTestResult;

        // Comments
        var sbComment = _typeResolverService.Resolve<TestCommentSubReport>();
        sbComment.CustomScale = CustomScale;
        sbComment.ReportParameterSet = ReportParameterSet;
        _sbTestComments.ReportSource = sbComment;

        #endregion
    }

    #region Fields

    /// <summary>
    ///     Wraps _reportSetupService.
    /// </summary>
    private readonly ISetupReportService _reportSetupService;

    /// <summary>
    ///     Wraps typeResolverService.
    /// </summary>
    private readonly ITypeResolverService _typeResolverService;

    /// <summary>
    ///     To detect redundant calls.
    /// </summary>
    private bool _isDisposed;

    private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
    private DevExpress.XtraReports.UI.DetailBand detailBand1;
    private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
    private DevExpress.XtraReports.UI.XRSubreport _sbTestComments;
    private DevExpress.XtraReports.UI.XRSubreport _sbTestResult;
    private DevExpress.XtraReports.UI.XRSubreport _sbTestHeader;

    #endregion
}
