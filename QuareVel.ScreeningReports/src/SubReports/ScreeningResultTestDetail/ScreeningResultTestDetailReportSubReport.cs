/*
 * Builds a test-detail print section from three nested subreports stacked in the detail band:
 * header, result and comments. The private constructor loads the designer layout and hooks
 * BeforePrint, and the public constructor chains to it before storing the report setup and type
 * resolver services. At print time OnBeforePrint applies paper format and system-language font,
 * then reads the side-by-side flag from ReportParameterSet. That flag picks the header subreport.
 * It then resolves the result and comment subreports and hands each the same parameter set and,
 * where accepted, CustomScale. ReportParameterSet and CustomScale must therefore be set before
 * printing starts.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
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
[SuppressMessage("ReSharper", "HeuristicUnreachableCode", Justification = "Tested. Not detected by 'ReSharper InspectCode'.")]
public partial class ScreeningResultTestDetailReportSubReport : XtraReport, IAcceptReportParameterSet
{
    #region Constructors and Destructors

    private ScreeningResultTestDetailReportSubReport()
    {
        InitializeComponent();

        // Default scale of 1.0 is passed to the nested subreports unless the caller overrides it
        // before printing.
        CustomScale = 1.0F;

        BeforePrint += OnBeforePrint;

        // Detaches the handler when the report is disposed, pairing with the subscription above.
        Disposed += (_, _) => { BeforePrint -= OnBeforePrint; };
    }

    /// <exception cref="ArgumentNullException">
    ///     reportSetupService or
    ///     typeResolverService
    /// </exception>
    public ScreeningResultTestDetailReportSubReport(ISetupReportService reportSetupService, ITypeResolverService typeResolverService) : this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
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

        // Must be initialised because the null-conditional call below may be skipped, leaving the
        // out argument unassigned.
        object side = false;
        // Yields null when ReportParameterSet is null, so the check below compares with true
        // rather than testing the value directly.
        var sideBySideModeIsEnabled = ReportParameterSet?.TryGetComplexValue(Signatures.SideBySideReportParameterFlag, out side);

        #region Subreports

        // Header
        if (sideBySideModeIsEnabled == true && (bool)side)
        {
            // Keeps the whole detail band on one page in side-by-side mode.
            detailBand1.KeepTogether = true;

            var sideBySideSubReport = _typeResolverService.Resolve<SideBySideTestDetailsHeaderPrintSubReport>(); // Special report. Shows all details.
            sideBySideSubReport.CustomScale = CustomScale;
            sideBySideSubReport.ReportParameterSet = ReportParameterSet;
            _sbTestHeader.ReportSource = sideBySideSubReport;
        }
        else
        {
            detailBand1.KeepTogether = false;

            // The standard header takes only the parameter set; CustomScale is passed only to the
            // side-by-side header.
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
}
