/*
 * Prints one comment photo row as a DevExpress sub-report, with a timestamp label, a picture box
 * and an examiner label side by side in the detail band. The constructor loads the layout from an
 * embedded .repx resource, records the designed sizes of the three controls and the band height,
 * and hooks BeforePrint. At print time the handler first applies paper format and language font
 * through the setup service. If a parameter set has been assigned, it then rescales everything by
 * CustomScale, re-chains the control positions and binds the comment data, but only when that data
 * carries a photo image.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;

public class TestCommentPhotoSubReport : XtraReport, IAcceptReportParameterSet
{
    private readonly ISetupReportService _reportSetupService;

    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.XRPictureBox _xrPhotoPictureBox;
    private DevExpress.XtraReports.UI.XRLabel _xrTimestampLabel;
    private DevExpress.XtraReports.UI.XRLabel _xrExaminerLabel;
    private SizeF _timestampBaseSize;
    private SizeF _photoBaseSize;
    private SizeF _examinerBaseSize;
    private float _detailBaseHeight;

    /// <summary>
    /// Multiplies every width, height and the band height. Left unset it stays 0, which collapses
    /// all controls to zero size. Any value below 0.5 also fixes the label font at 8.75.
    /// </summary>
    public float CustomScale { get; set; }

    /// <summary>
    /// Runs before the public constructor's body through this(), so the base sizes are read from
    /// the freshly loaded layout, before any scaling.
    /// </summary>
    private TestCommentPhotoSubReport()
    {
        InitializeComponent();
        _timestampBaseSize = _xrTimestampLabel.SizeF;
        _photoBaseSize = _xrPhotoPictureBox.SizeF;
        _examinerBaseSize = _xrExaminerLabel.SizeF;
        _detailBaseHeight = Detail.HeightF;

        BeforePrint += OnBeforePrint;
    }

    public TestCommentPhotoSubReport(ISetupReportService reportSetupService) : this()
    {
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
    }

    /// <summary>
    /// Starts as null despite the null! marker. The print handler checks for that and then applies
    /// only paper format and font.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; } = null!;

    private void OnBeforePrint(object? sender, CancelEventArgs e)
    {
        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        if (ReportParameterSet == null)
        {
            return;
        }

        // Example: the report font is used at its own size for a scale of 0.5 or more, and at 8.75
        // for a scale of 0.4. Both labels get a new font with the report's font name.
        var fontSize = Font.Size;

        if (CustomScale < 0.5f)
        {
            fontSize = 8.75f;
        }

        _xrTimestampLabel.Font = (DXFont)new Font(Font.Name, fontSize);
        _xrExaminerLabel.Font = (DXFont)new Font(Font.Name, fontSize);

        // Scale controls to the boundaries of the parent.
        _xrTimestampLabel.WidthF = _timestampBaseSize.Width * CustomScale;
        // Sizes are derived from the layout sizes, so every run on the same instance gives the
        // same result.
        _xrTimestampLabel.HeightF = _timestampBaseSize.Height * CustomScale;

        _xrPhotoPictureBox.WidthF = _photoBaseSize.Width * CustomScale;
        _xrPhotoPictureBox.HeightF = _photoBaseSize.Height * CustomScale;

        _xrExaminerLabel.WidthF = _examinerBaseSize.Width * CustomScale;
        _xrExaminerLabel.HeightF = _examinerBaseSize.Height * CustomScale;

        // Adjust the positions of the controls.
        _xrPhotoPictureBox.LeftF = _xrTimestampLabel.LeftF + _xrTimestampLabel.WidthF;
        // Only the timestamp keeps its designed left edge. With the timestamp at 0, a base width
        // of 100 and a scale of 0.5, the photo starts at 50.
        _xrExaminerLabel.LeftF = _xrPhotoPictureBox.LeftF + _xrPhotoPictureBox.WidthF;

        // Scale the vertical dimensions of the report.
        Detail.HeightF = _detailBaseHeight * CustomScale;

        // Bind the given data to the report.
        ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterTestDetailComments, out TestCommentSubReportViewModel.ViewUiCommentData viewUiCommentData);

        // The null-conditional covers both a null comment object and a missing image. In either
        // case DataSource is left as it was.
        if (viewUiCommentData?.PhotoImage == null)
        {
            return;
        }

        // A one-element array makes the detail band render once for this comment.
        DataSource = new[] { viewUiCommentData };
    }

    /// <summary>
    /// Controls are resolved by name from the layout resource, so these names must match those in
    /// the .repx file.
    /// </summary>
    private void InitializeComponent()
    {
        var reportInitializer = new DevExpress.XtraReports.ReportInitializer(this, "QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments.TestCommentPhotoSubReport.repx");

        TopMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
        BottomMargin = reportInitializer.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
        Detail = reportInitializer.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
        _xrPhotoPictureBox = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("_xrPhotoPictureBox");
        _xrTimestampLabel = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_xrTimestampLabel");
        _xrExaminerLabel = reportInitializer.GetControl<DevExpress.XtraReports.UI.XRLabel>("_xrExaminerLabel");
    }
}
