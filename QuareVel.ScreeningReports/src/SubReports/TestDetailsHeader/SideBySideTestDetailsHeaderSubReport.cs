/*
 * Builds the side-by-side test header label, with its layout loaded through ReportInitializer from
 * a .repx resource. Before each print it applies the paper format and the system-language font,
 * scales the label from its first-seen width by CustomScale, initializes the view model with
 * ReportParameterSet, and fills the label with the test date, examiner and instrument. Dispose
 * unhooks the BeforePrint handler once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

public partial class SideBySideTestDetailsHeaderSubReport : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly SideBySideTestDetailsHeaderSubReportViewModel _viewModel;
    /// <summary>
    /// Set only on a disposing call, so any later Dispose call returns before it reaches
    /// base.Dispose.
    /// </summary>
    private bool _isDisposed;
    private float? _baseHeaderWidth;

    public ReportParameterSet ReportParameterSet { get; set; }
    public float CustomScale { get; set; }

    private SideBySideTestDetailsHeaderSubReport()
    {
        InitializeComponent();
        BeforePrint += OnBeforePrint;
    }

    public SideBySideTestDetailsHeaderSubReport(
        ISetupReportService reportSetupService,
        SideBySideTestDetailsHeaderSubReportViewModel viewModel
    )
        : this()
    {
        if (reportSetupService is null)
        {
            throw new ArgumentNullException(nameof(reportSetupService));
        }
        if (viewModel is null)
        {
            throw new ArgumentNullException();
        }

        _reportSetupService = reportSetupService;
        _viewModel = viewModel;
    }

    protected override void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            BeforePrint -= OnBeforePrint;
            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // The width is scaled from the width captured on the first pass, so it does not compound.
        // An unset CustomScale of 0 leaves the width unscaled.
        _baseHeaderWidth ??= _lbHeader.WidthF;
        // For example, a first-seen width of 200 with CustomScale 1.5 gives 300 on every pass,
        // rather than 450 on the second pass.
        _lbHeader.WidthF = _baseHeaderWidth.Value * (CustomScale > 0 ? CustomScale : 1f);
        _lbHeader.Font = new Font(Font.Name, Font.Size, FontStyle.Bold);

        _viewModel?.Initialize(ReportParameterSet);

        string st = null;

        // A null or empty date leaves st null, so an examiner E alone produces " - E" with a
        // leading dash.
        if (!(_viewModel?.ReportData?.TestDate is null or ""))
            st = _viewModel?.ReportData.TestDate ?? "";

        if (!(_viewModel?.ReportData?.Examiner is null or ""))
            st += $" - {_viewModel?.ReportData.Examiner}";

        // The instrument is appended only when date or examiner text exists; with neither, the
        // label receives a single null line.
        if (!string.IsNullOrEmpty(_viewModel?.ReportData?.Instrument) && !string.IsNullOrEmpty(st))
            st += $"{Environment.NewLine}{_viewModel?.ReportData.Instrument}";

        _lbHeader.Lines = new[] { st };
    }
}
