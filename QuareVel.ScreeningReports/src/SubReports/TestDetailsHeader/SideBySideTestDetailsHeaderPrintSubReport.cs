/*
 * Prints a bordered header label that sums up a test. On each BeforePrint pass it applies the
 * paper format and the system-language font, rescales the label from its first-seen width,
 * initializes the view model from ReportParameterSet, and writes the test date, examiner and
 * instrument into the label. ReportParameterSet and CustomScale are only read while printing, so
 * they should be set before printing starts. The handler is unsubscribed when the report is
 * disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

public partial class SideBySideTestDetailsHeaderPrintSubReport : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly SideBySideTestDetailsHeaderSubReportViewModel _viewModel;
    /// <summary>
    /// Stays null until the first print pass records the label's designed width.
    /// </summary>
    private float? _baseHeaderWidth;

    public ReportParameterSet ReportParameterSet { get; set; }
    public float CustomScale { get; set; }

    private SideBySideTestDetailsHeaderPrintSubReport()
    {
        InitializeComponent();
        BeforePrint += OnBeforePrint;
        Disposed += (_, _) =>
        {
            BeforePrint -= OnBeforePrint;
        };
    }

    public SideBySideTestDetailsHeaderPrintSubReport(
        ISetupReportService reportSetupService,
        SideBySideTestDetailsHeaderSubReportViewModel viewModel
    )
        : this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _viewModel = viewModel ?? throw new ArgumentNullException();
    }

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // The width is scaled from the width captured on the first pass, so it does not compound.
        // An unset CustomScale of 0 leaves the width unscaled.
        _baseHeaderWidth ??= _lbHeader.WidthF;
        _lbHeader.WidthF = _baseHeaderWidth.Value * (CustomScale > 0 ? CustomScale : 1f);
        _lbHeader.Font = new Font(Font.Name, Font.Size, FontStyle.Bold);

        _viewModel?.Initialize(ReportParameterSet);

        // With only examiner E present, st becomes " - E", because appending to null yields the
        // text alone. If neither date nor examiner is present, the instrument is skipped and the
        // label gets a single null line.
        string st = null;

        if (!(_viewModel?.ReportData?.TestDate is null or ""))
            st = _viewModel?.ReportData.TestDate ?? "";

        if (!(_viewModel?.ReportData?.Examiner is null or ""))
            st += $" - {_viewModel?.ReportData.Examiner}";

        if (!string.IsNullOrEmpty(_viewModel?.ReportData?.Instrument) && !string.IsNullOrEmpty(st))
            st += $"{Environment.NewLine}{_viewModel?.ReportData.Instrument}";

        _lbHeader.Lines = new[] { st };
    }
}
