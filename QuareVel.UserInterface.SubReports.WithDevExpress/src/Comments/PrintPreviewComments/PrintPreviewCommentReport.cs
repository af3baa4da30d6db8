/*
 * Prints a print-preview comment block. Before each print it refreshes the view model from
 * ReportParameterSet. It hides the detail band when the comment is set to be always hidden, or
 * when printing with no comment. Otherwise it fills the translated label texts and the comment
 * line, after the setup service has applied the paper format and the system-language font to the
 * whole report. The private constructor binds the controls by name from an embedded layout and
 * hooks BeforePrint. The public constructor adds the two dependencies.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.Properties;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;

public class PrintPreviewCommentReport : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private readonly PrintPreviewCommentReportViewModel _viewModel;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private DetailBand Detail;
    private XRLabel _xrExaminer;
    private XRLabel _xrLabelExaminer;
    private XRLabel _xrLabelComment;
    private XRLabel _xrCommentLine2;
    private XRLabel _xrCommentLine1;
    private XRLabel _xrCommentPreviewLine;

    /// <summary>
    /// Runs before every print, so view-model state is refreshed from the current parameter set
    /// each time.
    /// </summary>
    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        // Runs before the checks below, which read PrintPreviewData from the view model.
        _viewModel.Initialize(ReportParameterSet);

        // Check Print Preview Data State
        if (_viewModel.PrintPreviewData.PrintPreviewCommentPresence == ReportPrintPreviewCommentPresence.AlwaysHidden ||
            _viewModel.PrintPreviewData.IsPrinting && string.IsNullOrEmpty(_viewModel.PrintPreviewData.Comment))
        {
            // Since && binds tighter than ||, the band is hidden when the setting is AlwaysHidden,
            // or when printing with a null or empty comment. A preview with an empty comment still
            // shows the band.
            Detail.Visible = false;
            // Returning here also skips ApplyPaperFormat and ApplySystemLanguageFont for this
            // print.
            return;
        }

        // A missing resource manager is treated as a configuration error rather than printing
        // untranslated labels.
        ResourceManager resourceManager = SubReportResource.ResourceManager ?? throw new InvalidOperationException("Resource manager is undefined.");

        // Controls come from the .repx layout and may be absent, hence the null checks.
        if (_xrLabelComment is not null)
        {
            _xrLabelComment.Text = _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PrintPreviewCommentReport_Comment_Label");
        }

        if (_xrLabelExaminer is not null)
        {
            _xrLabelExaminer.Text = _reportSetupService.GetSystemLanguageTranslation(resourceManager, "PrintPreviewCommentReport_ExaminerSignature_Label");
        }

        // The system language font must be applied before reading Font.Name for the preview line.
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);
        // When the report font has no name, the preview line keeps its layout font and text.
        if (_xrCommentPreviewLine is not null && !string.IsNullOrEmpty(this.Font?.Name))
        {
            // The comment line always uses 11.25 pt bold in the report's font family, whatever the
            // layout specifies.
            _xrCommentPreviewLine.Font = new Font(Font.Name, 11.25f, FontStyle.Bold);
            _xrCommentPreviewLine.Text = _viewModel.PrintPreviewData.Comment;
        }
    }

    private PrintPreviewCommentReport()
    {
        InitializeComponent();
        // The handler is attached once per instance, so every print of the same instance reruns
        // the whole set-up.
        base.BeforePrint += OnBeforePrint;
    }

    public PrintPreviewCommentReport(ISetupReportService reportSetupService, PrintPreviewCommentReportViewModel viewModel)
        : this()
    {
        // A null argument fails at construction rather than at the first print.
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }


    public ReportParameterSet ReportParameterSet { get; set; }

    /// <summary>
    /// Each field is looked up by a name string, which must match the control name in the embedded
    /// layout.
    /// </summary>
    private void InitializeComponent()
    {
        var reportInitializer = new ReportInitializer(this,
            "QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments.PrintPreviewCommentReport.repx");

        TopMargin = reportInitializer.GetControl<TopMarginBand>("TopMargin");
        BottomMargin = reportInitializer.GetControl<BottomMarginBand>("BottomMargin");
        Detail = reportInitializer.GetControl<DetailBand>("Detail");
        _xrExaminer = reportInitializer.GetControl<XRLabel>("_xrExaminer");
        _xrLabelExaminer = reportInitializer.GetControl<XRLabel>("_xrLabelExaminer");
        _xrLabelComment = reportInitializer.GetControl<XRLabel>("_xrLabelComment");
        _xrCommentLine2 = reportInitializer.GetControl<XRLabel>("_xrCommentLine2");
        _xrCommentLine1 = reportInitializer.GetControl<XRLabel>("_xrCommentLine1");
        _xrCommentPreviewLine = reportInitializer.GetControl<XRLabel>("_xrCommentPreviewLine");
    }
}
