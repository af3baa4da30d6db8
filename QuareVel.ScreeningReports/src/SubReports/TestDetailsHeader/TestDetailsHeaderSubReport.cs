using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.ScreeningReports.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

public partial class TestDetailsHeaderSubReport
    : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly TestDetailsHeaderSubReportViewModel _viewModel;
    private bool _isDisposed;

    /// <summary>
    /// Gets or sets the report parameter set.
    /// </summary>
    /// <value>
    /// The report parameter set.
    /// </value>
    public ReportParameterSet ReportParameterSet { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="TestDetailsHeaderSubReport"/> class.
    /// </summary>
    private TestDetailsHeaderSubReport()
    {
        InitializeComponent();

        BeforePrint += OnBeforePrint;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TestDetailsHeaderSubReport"/> class.
    /// </summary>
    /// <param name="reportSetupService">The report setup service.</param>
    /// <param name="viewModel">The view model.</param>
    public TestDetailsHeaderSubReport(
        ISetupReportService reportSetupService,
        TestDetailsHeaderSubReportViewModel viewModel)
        : this()
    {
        if (reportSetupService == null) throw new ArgumentNullException(nameof(reportSetupService));
        // This is a constructor argument, so the two injected services are set once and never
        // change.
        if (viewModel == null) throw new ArgumentNullException();

        _reportSetupService = reportSetupService;
        _viewModel = viewModel;
    }

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="T:System.ComponentModel.Component"/> and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            // Detaching the handler on dispose keeps BeforePrint from running against released
            // services. The flag makes a repeated Dispose a no-op, and base disposal runs only
            // once.
            BeforePrint -= OnBeforePrint;

            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Raises the <see cref="E:BeforePrint"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        var resourceManager = FieldLabelResources.ResourceManager;

        // Captions are translated into the configured system language at print time, not from the
        // thread culture.
        _tcTypeColumnLabel.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestDetailsSubReport_Type_Column_Label"));
        _tcProtocolColumnLabel.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestDetailsSubReport_Protocol_Column_Label"));
        _tcTestDateColumnLabel.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestDetailsSubReport_TestDate_Column_Label"));

        _tcLeftEarResultColumnImage.ApplyImage(ReportResources.Ear_Left);
        _tcRightEarResultColumnImage.ApplyImage(ReportResources.Ear_Right);

        _tcInstrumentColumnLabel.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestDetailsSubReport_Instrument_Column_Label"));
        _tcExaminerColumnLabel.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestDetailsSubReport_Examiner_Column_Label"));

        // Paper format and system-language font are applied before the bold table font is built,
        // because that font copies the report's Font name and size.
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // Column captions in table1 are drawn bold in the system-language font; this overrides any
        // font set in the layout file.
        table1.Font = new System.Drawing.Font(Font.Name, Font.Size, System.Drawing.FontStyle.Bold);

        // The view model loads on every BeforePrint, so a changed ReportParameterSet is picked up
        // on reprint. When loading stops early, the previous ReportData stays bound.
        _viewModel?.Initialize(ReportParameterSet);
        DataSource = _viewModel?.ReportData;
    }
}
