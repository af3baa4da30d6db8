/*
 * Renders one text test comment as a DevExpress subreport whose layout is loaded from an embedded
 * .repx resource. The constructor loads the layout, records the designed label widths and hooks
 * OnBeforePrint. On each print, OnBeforePrint applies paper format and system font, sets the label
 * fonts and scales the three label widths by CustomScale, placing the labels side by side. The
 * comment is read from ReportParameterSet and bound as a one-row data source only when it has no
 * photo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;

public class TestCommentTextSubReport : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private DetailBand Detail;
    private XRLabel _xrCommentLabel;
    private XRLabel _xrTimestampLabel;
    private XRLabel _xrExaminerLabel;
    private float _timestampBaseWidth;
    private float _commentBaseWidth;
    private float _examinerBaseWidth;

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // If there is no report parameter no transformation is available
        if (ReportParameterSet is null)
        {
            return;
        }


        float fontSize = Font.Size;

        // Below half scale the labels use a fixed 8.75 point size instead of the report font size.
        if (CustomScale < 0.5)
        {
            fontSize = 8.75f;
        }

        _xrTimestampLabel.Font = new Font(Font.Name, fontSize);
        _xrCommentLabel.Font = new Font(Font.Name, fontSize);
        _xrExaminerLabel.Font = new Font(Font.Name, fontSize);


        // Widths are derived from the layout widths, so each further BeforePrint on the same instance
        // yields the same result.
        _xrTimestampLabel.WidthF = _timestampBaseWidth * CustomScale;
        _xrCommentLabel.WidthF = _commentBaseWidth * CustomScale;
        _xrExaminerLabel.WidthF = _examinerBaseWidth * CustomScale;

        // The labels sit edge to edge from left to right. For example, base widths 100, 300 and
        // 100 at scale 0.5 give widths 50, 150 and 50, so the comment label starts 50 right of the
        // timestamp label and the examiner label 150 further on.
        _xrCommentLabel.LeftF = _xrTimestampLabel.LeftF + _xrTimestampLabel.WidthF;
        _xrExaminerLabel.LeftF = _xrCommentLabel.LeftF + _xrCommentLabel.WidthF;


        _ = ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterTestDetailComments,
            out TestCommentSubReportViewModel.ViewUiCommentData comment);

        // A comment with a photo gets no data source here, so this subreport stays unbound for it.
        if (comment?.PhotoImage is not null)
        {
            return;
        }

        // The comment is wrapped in a one-element array to serve as the data source.
        TestCommentSubReportViewModel.ViewUiCommentData[] source = { comment };
        DataSource = source;
    }

    private TestCommentTextSubReport()
    {
        InitializeComponent();
        // Base widths are read after InitializeComponent, because the labels exist only once the
        // layout is loaded.
        _timestampBaseWidth = _xrTimestampLabel.WidthF;
        _commentBaseWidth = _xrCommentLabel.WidthF;
        _examinerBaseWidth = _xrExaminerLabel.WidthF;
        base.BeforePrint += OnBeforePrint;
    }

    /// <summary>
    /// This chains to the private constructor so the layout and event hook are in place before the
    /// service is stored.
    /// </summary>
    public TestCommentTextSubReport(ISetupReportService reportSetupService)
        : this()
    {
        this._reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
    }

    public float CustomScale { get; set; }

    /// <inheritdoc />
    public ReportParameterSet ReportParameterSet { get; set; }

    /// <summary>
    /// The control names passed to GetControl must match those in the embedded layout resource.
    /// </summary>
    private void InitializeComponent()
    {
        var reportInitializer = new ReportInitializer(this,
            "QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments.TestCommentTextSubReport.repx");

        TopMargin = reportInitializer.GetControl<TopMarginBand>("TopMargin");
        BottomMargin = reportInitializer.GetControl<BottomMarginBand>("BottomMargin");
        Detail = reportInitializer.GetControl<DetailBand>("Detail");
        _xrCommentLabel = reportInitializer.GetControl<XRLabel>("_xrCommentLabel");
        _xrTimestampLabel = reportInitializer.GetControl<XRLabel>("_xrTimestampLabel");
        _xrExaminerLabel = reportInitializer.GetControl<XRLabel>("_xrExaminerLabel");
    }
}
