/*
 * Builds a sub-report that lists comments, loading its layout from an embedded repx resource and
 * filling it when it prints. The constructor records the designed widths of the three header
 * labels and the line. OnBeforePrint translates the header texts, applies the paper format and the
 * system language font, scales the widths by CustomScale and places the labels side by side. It
 * then initializes the view model from ReportParameterSet and shows the group header only when
 * there are comments. For each non-null comment it appends a resolved photo or text sub-report, so
 * ReportParameterSet must be assigned before printing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;

public class TestCommentSubReport: XtraReport, IAcceptReportParameterSet
{
    private readonly ITypeResolverService _typeResolverService;
    private readonly ISetupReportService _reportSetupService;
    private readonly ICreateReportParameterService _reportParameterCreationService;
    private readonly TestCommentSubReportViewModel _viewModel;

    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private DetailBand Detail;
    private GroupHeaderBand GroupHeader1;

    private XRLine line1;
    private XRLabel _xrTimestampLabel;
    private XRLabel _xrCommentLabel;
    private XRLabel _xrExaminerLabel;
    /// <summary>
    /// Designed widths are captured once, so each print scales from the layout and never from a
    /// width that was already scaled.
    /// </summary>
    private float _timestampBaseWidth;
    private float _commentBaseWidth;
    private float _examinerBaseWidth;
    private float _lineBaseWidth;
    #region Zoom Per Field

    /// <summary>
    /// Multiplies the header and line widths, and a value below 0.5 also fixes the header font at
    /// 8.75. An auto-property defaults to 0, so the widths become 0 if this is never set.
    /// </summary>
    public float CustomScale { get; set; }
    #endregion

    /// <summary>
    /// InitializeComponent must run before the widths are read, because it is the only place the
    /// label and line fields are assigned.
    /// </summary>
    private TestCommentSubReport()
    {
        InitializeComponent();
        _timestampBaseWidth = _xrTimestampLabel.WidthF;
        _commentBaseWidth = _xrCommentLabel.WidthF;
        _examinerBaseWidth = _xrExaminerLabel.WidthF;
        _lineBaseWidth = line1.WidthF;
        BeforePrint += OnBeforePrint;
    }

    /// <summary>
    /// Chaining to this() builds the layout before the dependencies are stored, and any null
    /// dependency throws at once.
    /// </summary>
    public TestCommentSubReport(ITypeResolverService typeResolverService
        , ISetupReportService reportSetupService
        , ICreateReportParameterService reportParameterCreationService
        , TestCommentSubReportViewModel viewModel) : this()
    {
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
        _reportParameterCreationService = reportParameterCreationService ?? throw new ArgumentNullException(nameof(reportParameterCreationService));
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    #region IAcceptReportParameterSet Members

    /// <summary>
    /// Read by OnBeforePrint and passed to the view model, so it has to be set before the report
    /// prints.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; } = null!;
    #endregion

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        var resourceManager = Properties.SubReportResource.ResourceManager ?? throw new InvalidOperationException("ResourceManager is undefined.");

        // ----- List Header -----
        AssignTextToLabel(_xrTimestampLabel, _reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestCommentSubReport_Date_Label"));
        AssignTextToLabel(_xrCommentLabel, _reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestCommentSubReport_Comment_Label"));
        AssignTextToLabel(_xrExaminerLabel, _reportSetupService.GetSystemLanguageTranslation(resourceManager, "TestCommentSubReport_Examiner_Label"));

        _reportSetupService.ApplyPaperFormat(this);
        _reportSetupService.ApplySystemLanguageFont(this);

        // The size is read after ApplySystemLanguageFont so the header uses the language font's
        // size. For example, CustomScale 0.4 gives 8.75, while 1.0 keeps Font.Size.
        var finalFontSize = Font.Size;
        if (CustomScale < 0.5f)
        {
            finalFontSize = 8.75f;
        }

        // When the report font has no name, no bold header font is built and the labels keep their
        // own fonts.
        if (!string.IsNullOrEmpty(Font?.Name))
        {
            var listHeaderFont = new Font(Font.Name, finalFontSize, FontStyle.Bold);

            AssignFontToLabel(_xrTimestampLabel, listHeaderFont);
            AssignFontToLabel(_xrCommentLabel, listHeaderFont);
            AssignFontToLabel(_xrExaminerLabel, listHeaderFont);
        }

        // Widths are derived from the layout widths, so each further BeforePrint on the same instance
        // yields the same result.
        _xrTimestampLabel.WidthF = _timestampBaseWidth * CustomScale;
        // Example: a designed width of 100 with CustomScale 0.8 gives 80.
        _xrCommentLabel.WidthF = _commentBaseWidth * CustomScale;
        _xrExaminerLabel.WidthF = _examinerBaseWidth * CustomScale;
        line1.WidthF = _lineBaseWidth * CustomScale;

        // Each left edge depends on the previous label's new width, so this must follow the width
        // updates. Example: timestamp left 0 and width 80 puts the comment label at 80, and a
        // comment width of 240 puts the examiner label at 320.
        _xrCommentLabel.LeftF = _xrTimestampLabel.LeftF + _xrTimestampLabel.WidthF;
        _xrExaminerLabel.LeftF = _xrCommentLabel.LeftF + _xrCommentLabel.WidthF;

        _viewModel.Initialize(ReportParameterSet);

        if (GroupHeader1 is not null)
        {
            // A null or empty comment list hides the header.
            GroupHeader1.Visible = _viewModel.Comments?.Any() == true;
        }

        if (_viewModel.Comments is null || !_viewModel.Comments.Any())
        {
            return;
        }

        foreach (var commentItem in _viewModel.Comments!)
        {
            if (commentItem is not null)
            {
                var sharedReportParameterSet = new ReportParameterSet();
                // Each sub-report gets its own set that holds only its own comment.
                sharedReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterTestDetailComments, commentItem));
                var subReportParameterSet = sharedReportParameterSet;

                XtraReport subReport;
                // A comment with a photo gets the photo layout and all others get the text layout,
                // both resolved fresh and given the same CustomScale.
                if (commentItem.PhotoImage != null)
                {
                    var subReportPhotoComment = _typeResolverService.Resolve<TestCommentPhotoSubReport>()!;
                    subReportPhotoComment.CustomScale = CustomScale;
                    subReport = subReportPhotoComment;
                }
                else
                {
                    var subReportTextComment = _typeResolverService.Resolve<TestCommentTextSubReport>()!;
                    subReportTextComment.CustomScale = CustomScale;
                    subReport = subReportTextComment;
                }

                this.AppendSubReportAssignParameterSet(subReport, subReportParameterSet);
            }
        }
    }

    /// <summary>
    /// A null label is skipped, and a null text is assigned as it is.
    /// </summary>
    private void AssignTextToLabel(XRLabel xrLabel, string text)
    {
        if (xrLabel is null)
        {
            return;
        }

        xrLabel.Text = text;
    }

    private void AssignFontToLabel(XRLabel xrLabel, Font font)
    {
        if (xrLabel is null || font is null)
        {
            return;
        }

        xrLabel.Font = font;
    }

    /// <summary>
    /// The resource name is built from the namespace and type name, ending in
    /// TestCommentSubReport.repx, and controls are looked up by name, so the strings below must
    /// match the names in the repx.
    /// </summary>
    private void InitializeComponent()
    {
        // Initialize report via repx file.
        var initializer = new ReportInitializer(this, GetType().Namespace + "." + GetType().Name + ".repx");

        // Get all controls
        TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
        BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
        Detail = initializer.GetControl<DetailBand>("Detail");
        GroupHeader1 = initializer.GetControl<GroupHeaderBand>("GroupHeader1");
        line1 = initializer.GetControl<XRLine>("line1");
        _xrTimestampLabel = initializer.GetControl<XRLabel>("_xrTimestampLabel");
        _xrCommentLabel = initializer.GetControl<XRLabel>("_xrCommentLabel");
        _xrExaminerLabel = initializer.GetControl<XRLabel>("_xrExaminerLabel");
    }
}
