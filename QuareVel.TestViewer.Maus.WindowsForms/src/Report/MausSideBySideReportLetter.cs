/*
 * Renders one Maus test on a Letter-sized full page as a DevExpress report: six subtest scores, an
 * age group line and a colour legend. The controls are built and BeforePrint is hooked at
 * construction, and the caller sets ReportParameterSet before printing. When printing starts,
 * OnBeforePrint pulls the audiology and test-detail entries out of that set and passes them to
 * FillFields. FillFields hands the header box to the injected layout service and the score
 * colouring to MausTestViewer's static helpers, then writes into the label fields that
 * InitializeComponent created. The static SubReportInformation publishes paper format, page use,
 * content type and test type signature for this class.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Maus.WindowsForms.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.Maus.WindowsForms.Report
{
  /// <summary>
  /// Report section for one Maus test, filled in BeforePrint from the values in ReportParameterSet.
  /// </summary>
  public class MausSideBySideReportLetter
    : XtraReport,
      IAcceptReportParameterSet
  {
    /// <summary>
    /// Assigned once in the public constructor and read only by FillFields, for the header box.
    /// </summary>
    private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
    /// <summary>
    /// Set on the first disposing call, so later calls return before repeating the unhook and the
    /// component disposal.
    /// </summary>
    private bool _isDisposed;

    /// <summary>
    /// In the shown code this runs only through this() from the public constructor.
    /// </summary>
    private MausSideBySideReportLetter()
    {
      InitializeComponent();
      BeforePrint += OnBeforePrint;
    }

    /// <summary>
    /// Chains to the parameterless constructor, so the controls exist and BeforePrint is wired
    /// before the service is stored.
    /// </summary>
    public MausSideBySideReportLetter([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
      : this()
    {
      // This check runs after InitializeComponent and the BeforePrint hookup, so a null argument
      // throws on a report whose controls already exist.
      if (sideBySideReportLayoutService == null)
      {
        throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
      }

      _sideBySideReportLayoutService = sideBySideReportLayoutService;
    }

    /// <summary>
    /// Unhooks BeforePrint so the report no longer holds the handler. The guard is only set on the
    /// disposing path, so a later finalizer call still reaches base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (_isDisposed)
      {
        return;
      }

      if (disposing)
      {
        BeforePrint -= OnBeforePrint;
        // components stays null unless the designer adds to it, hence the null-conditional call.
        components?.Dispose();

        _isDisposed = true;
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Read only when BeforePrint fires, so it can be set or replaced at any point before printing.
    /// If it is null, OnBeforePrint returns and every label keeps its designer text.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }

    private void OnBeforePrint(object sender, PrintEventArgs e)
    {
      // The id must be present and a Guid, though its value is not used here.
      if (ReportParameterSet == null ||
          !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var id) || !(id is Guid))
      {
        return;
      }

      // Only the entry's type is tested here; the cast itself happens at the FillFields call.
      if (ReportParameterSet == null ||
          !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation,
                                          out var objectAudiologyTestInformation) ||
          !(objectAudiologyTestInformation is AudiologyTestInformation))
      {
        return;
      }

      // Missing or wrong-typed detail information throws, but only after the id and audiology
      // information checks pass; if either of those fails, printing goes on silently with designer
      // text.
      if (ReportParameterSet == null ||
          !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation,
                                          out var objectTestInformation) ||
          !(objectTestInformation is ITestInformation testInformation))
      {
        throw new ArgumentNullException("TestDetailInformation");
      }

      // Non-Maus test information leaves all labels with their designer text.
      if (!(testInformation is MausTestInformation maus))
      {
        return;
      }

      // The cast cannot fail, because the second check returned early for any other type.
      FillFields((AudiologyTestInformation)objectAudiologyTestInformation, maus);
    }

    #region

    private void FillFields(AudiologyTestInformation audiologyTestInformation, MausTestInformation testInformation)
    {
      if (testInformation == null)
      {
        return;
      }

      // The header box xrLabel2 is laid out before any score label is touched, so it is already
      // filled if the score loop later throws.
      _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, testInformation);

      // The six loop iterations read scores[0] to scores[5] in step with the label array below.
      var scores = MausTestViewer.CalculateResultScores(testInformation);
      var age = testInformation.AgeRef;

      // The order must match the score index, because GetResultColor takes i as the subtest index.
      // scores needs at least six entries or the loop throws IndexOutOfRangeException.
      var labels = new[] { label_result0, label_result1, label_result2, label_result3, label_result4, label_result5 };

      for (var i = 0; i < labels.Length; i++)
      {
        var label = labels[i];
        var score = scores[i];

        // A score of 12 prints as "12". The text is set before the age check, so scores appear
        // even when no shading is applied.
        label.Text      = $@"{score}";
        // Without an age reference the score is printed without shading.
        if (age == null)
        {
          continue;
        }

        // The subtest index is passed along with the score, so label_result3 is coloured by
        // GetResultColor(score, age, 3).
        label.BackColor = MausTestViewer.GetResultColor(score, age.Value, i);
        // The foreground is derived from the background just set, so this line must follow the
        // BackColor assignment.
        label.ForeColor = MausTestViewer.GetForeColorFor(label.BackColor);
      }

      // Age values other than 0, 1 or 2 leave label_ageref with its designer text.
      switch (age)
      {
        // Resource names are one above the age value: 0 shows Maus_AgeGroup1 and 2 shows
        // Maus_AgeGroup3.
        case 0:
          label_ageref.Text = AppResources.Maus_AgeGroup1;

          break;
        case 1:
          label_ageref.Text = AppResources.Maus_AgeGroup2;

          break;
        case 2:
          label_ageref.Text = AppResources.Maus_AgeGroup3;

          break;
      }

      // Legend swatches use ResultColors 0 to 4, so that array needs at least five entries.
      label_age0.BackColor = Constants.ResultColors[0];
      // The legend is coloured whatever the age is, including when age is null.
      label_age0.ForeColor = MausTestViewer.GetForeColorFor(label_age0.BackColor);

      label_age1.BackColor = Constants.ResultColors[1];
      label_age1.ForeColor = MausTestViewer.GetForeColorFor(label_age1.BackColor);

      label_age2.BackColor = Constants.ResultColors[2];
      label_age2.ForeColor = MausTestViewer.GetForeColorFor(label_age2.BackColor);

      label_age3.BackColor = Constants.ResultColors[3];
      label_age3.ForeColor = MausTestViewer.GetForeColorFor(label_age3.BackColor);

      label_age4.BackColor = Constants.ResultColors[4];
      label_age4.ForeColor = MausTestViewer.GetForeColorFor(label_age4.BackColor);
    }

    #endregion

    #region

    // Required by the Windows Forms designer.
    private IContainer components = null;

    /// <summary>
    /// Static, so it describes the report type without building an instance: Letter paper, full
    /// page, test detail content, keyed by the Maus test type signature.
    /// </summary>
    public static readonly SubReportInformation SubReportInformation = new(ReportPaperFormat.Letter,
                                                                           SubReportPageConsumption.FullPage,
                                                                           SubReportContentType.TestDetail,
                                                                           typeof(MausSideBySideReportLetter),
                                                                           MausTestInformation.TestTypeSignature);

    /// <summary>
    /// These band fields are assigned only in InitializeComponent and added to Bands at its end.
    /// </summary>
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private DetailBand Detail;
    /// <summary>
    /// xrLabel2 is the header box handed to the layout service. The label_result and label_age
    /// fields are the ones FillFields writes; the other labels keep their designer text.
    /// </summary>
    private XRLabel xrLabel2;
    private XRLabel scoreLabel;
    private XRLabel resultLabel;
    private XRLabel xrLabel1;
    private XRLabel xrLabel4;
    private XRLabel xrLabel6;
    private XRLabel xrLabel8;
    private XRLabel label_ageref;
    private XRLabel label_age2;
    private XRLabel label_age1;
    private XRLabel label_age4;
    private XRLabel label_age3;
    private XRLabel label_age0;
    private XRLabel label_result0;
    private XRLabel label_result4;
    private XRLabel label_result2;
    private XRLabel label_result3;
    private XRLabel label_result1;
    private XRLabel label_result5;
    private XRLabel xrLabel3;
    private XRLabel xrLabel5;

    /// <summary>
    /// Controls are created first, then configured between BeginInit and EndInit. ApplyResources
    /// loads each control's layout and designer text from the resource file, and that text is what
    /// prints whenever OnBeforePrint returns early.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(typeof(MausSideBySideReportLetter));
      this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
      this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
      this.Detail = new DevExpress.XtraReports.UI.DetailBand();
      this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
      this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
      this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_result0 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_result1 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_result2 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_result3 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_result4 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_result5 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_ageref = new DevExpress.XtraReports.UI.XRLabel();
      this.label_age0 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_age1 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_age2 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_age3 = new DevExpress.XtraReports.UI.XRLabel();
      this.label_age4 = new DevExpress.XtraReports.UI.XRLabel();
      ((System.ComponentModel.ISupportInitialize)this).BeginInit();
      //
      // TopMargin
      //
      resources.ApplyResources(this.TopMargin, "TopMargin");
      this.TopMargin.Name = "TopMargin";
      //
      // BottomMargin
      //
      resources.ApplyResources(this.BottomMargin, "BottomMargin");
      this.BottomMargin.Name = "BottomMargin";
      //
      // Detail
      //
      this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
      {
        this.xrLabel5, this.xrLabel3, this.xrLabel2, this.scoreLabel, this.resultLabel, this.xrLabel1, this.xrLabel4,
        this.xrLabel6, this.xrLabel8, this.label_result0, this.label_result1, this.label_result2, this.label_result3,
        this.label_result4, this.label_result5, this.label_ageref, this.label_age0, this.label_age1, this.label_age2,
        this.label_age3, this.label_age4
      });
      resources.ApplyResources(this.Detail, "Detail");
      this.Detail.KeepTogether = true;
      this.Detail.Name = "Detail";
      //
      // xrLabel5
      //
      this.xrLabel5.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.xrLabel5.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.xrLabel5, "xrLabel5");
      this.xrLabel5.Name               = "xrLabel5";
      this.xrLabel5.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.xrLabel5.StylePriority.UseBorderDashStyle = false;
      this.xrLabel5.StylePriority.UseBorders = false;
      this.xrLabel5.StylePriority.UsePadding = false;
      this.xrLabel5.StylePriority.UseTextAlignment   = false;
      //
      // xrLabel3
      //
      this.xrLabel3.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.xrLabel3.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.xrLabel3, "xrLabel3");
      this.xrLabel3.Name               = "xrLabel3";
      this.xrLabel3.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.xrLabel3.StylePriority.UseBorderDashStyle = false;
      this.xrLabel3.StylePriority.UseBorders = false;
      this.xrLabel3.StylePriority.UsePadding = false;
      this.xrLabel3.StylePriority.UseTextAlignment   = false;
      //
      // xrLabel2
      //
      resources.ApplyResources(this.xrLabel2, "xrLabel2");
      this.xrLabel2.Name     = "xrLabel2";
      this.xrLabel2.Padding  = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.xrLabel2.StylePriority.UseBackColor = false;
      this.xrLabel2.StylePriority.UseFont = false;
      this.xrLabel2.StylePriority.UseTextAlignment   = false;
      //
      // scoreLabel
      //
      this.scoreLabel.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.scoreLabel.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.scoreLabel, "scoreLabel");
      this.scoreLabel.Name               = "scoreLabel";
      this.scoreLabel.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.scoreLabel.StylePriority.UseBorderDashStyle = false;
      this.scoreLabel.StylePriority.UseBorders = false;
      this.scoreLabel.StylePriority.UsePadding = false;
      this.scoreLabel.StylePriority.UseTextAlignment   = false;
      //
      // resultLabel
      //
      this.resultLabel.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.resultLabel.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.resultLabel, "resultLabel");
      this.resultLabel.Name               = "resultLabel";
      this.resultLabel.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.resultLabel.StylePriority.UseBorderDashStyle = false;
      this.resultLabel.StylePriority.UseBorders = false;
      this.resultLabel.StylePriority.UsePadding = false;
      this.resultLabel.StylePriority.UseTextAlignment   = false;
      //
      // xrLabel1
      //
      this.xrLabel1.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.xrLabel1.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.xrLabel1, "xrLabel1");
      this.xrLabel1.Name               = "xrLabel1";
      this.xrLabel1.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.xrLabel1.StylePriority.UseBorderDashStyle = false;
      this.xrLabel1.StylePriority.UseBorders = false;
      this.xrLabel1.StylePriority.UsePadding = false;
      this.xrLabel1.StylePriority.UseTextAlignment   = false;
      //
      // xrLabel4
      //
      this.xrLabel4.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.xrLabel4.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.xrLabel4, "xrLabel4");
      this.xrLabel4.Name               = "xrLabel4";
      this.xrLabel4.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.xrLabel4.StylePriority.UseBorderDashStyle = false;
      this.xrLabel4.StylePriority.UseBorders = false;
      this.xrLabel4.StylePriority.UsePadding = false;
      this.xrLabel4.StylePriority.UseTextAlignment   = false;
      //
      // xrLabel6
      //
      this.xrLabel6.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.xrLabel6.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.xrLabel6, "xrLabel6");
      this.xrLabel6.Name               = "xrLabel6";
      this.xrLabel6.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.xrLabel6.StylePriority.UseBorderDashStyle = false;
      this.xrLabel6.StylePriority.UseBorders = false;
      this.xrLabel6.StylePriority.UsePadding = false;
      this.xrLabel6.StylePriority.UseTextAlignment   = false;
      //
      // xrLabel8
      //
      this.xrLabel8.BorderDashStyle    = DevExpress.XtraPrinting.BorderDashStyle.Solid;
      this.xrLabel8.Borders            = ((DevExpress.XtraPrinting.BorderSide)(0));
      resources.ApplyResources(this.xrLabel8, "xrLabel8");
      this.xrLabel8.Name               = "xrLabel8";
      this.xrLabel8.Padding            = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.xrLabel8.StylePriority.UseBorderDashStyle = false;
      this.xrLabel8.StylePriority.UseBorders = false;
      this.xrLabel8.StylePriority.UsePadding = false;
      this.xrLabel8.StylePriority.UseTextAlignment   = false;
      //
      // label_result0
      //
      resources.ApplyResources(this.label_result0, "label_result0");
      this.label_result0.Name          = "label_result0";
      this.label_result0.Padding       = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_result0.StylePriority.UsePadding = false;
      this.label_result0.StylePriority.UseTextAlignment   = false;
      //
      // label_result1
      //
      resources.ApplyResources(this.label_result1, "label_result1");
      this.label_result1.Name          = "label_result1";
      this.label_result1.Padding       = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_result1.StylePriority.UsePadding = false;
      this.label_result1.StylePriority.UseTextAlignment   = false;
      //
      // label_result2
      //
      resources.ApplyResources(this.label_result2, "label_result2");
      this.label_result2.Name          = "label_result2";
      this.label_result2.Padding       = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_result2.StylePriority.UsePadding = false;
      this.label_result2.StylePriority.UseTextAlignment   = false;
      //
      // label_result3
      //
      resources.ApplyResources(this.label_result3, "label_result3");
      this.label_result3.Name          = "label_result3";
      this.label_result3.Padding       = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_result3.StylePriority.UsePadding = false;
      this.label_result3.StylePriority.UseTextAlignment   = false;
      //
      // label_result4
      //
      resources.ApplyResources(this.label_result4, "label_result4");
      this.label_result4.Name          = "label_result4";
      this.label_result4.Padding       = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_result4.StylePriority.UsePadding = false;
      this.label_result4.StylePriority.UseTextAlignment   = false;
      //
      // label_result5
      //
      resources.ApplyResources(this.label_result5, "label_result5");
      this.label_result5.Name          = "label_result5";
      this.label_result5.Padding       = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_result5.StylePriority.UsePadding = false;
      this.label_result5.StylePriority.UseTextAlignment   = false;
      //
      // label_ageref
      //
      resources.ApplyResources(this.label_ageref, "label_ageref");
      this.label_ageref.Name           = "label_ageref";
      this.label_ageref.Padding        = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_ageref.StylePriority.UsePadding = false;
      this.label_ageref.StylePriority.UseTextAlignment   = false;
      //
      // label_age0
      //
      resources.ApplyResources(this.label_age0, "label_age0");
      this.label_age0.Name             = "label_age0";
      this.label_age0.Padding          = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_age0.StylePriority.UsePadding = false;
      this.label_age0.StylePriority.UseTextAlignment   = false;
      //
      // label_age1
      //
      resources.ApplyResources(this.label_age1, "label_age1");
      this.label_age1.Name             = "label_age1";
      this.label_age1.Padding          = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_age1.StylePriority.UsePadding = false;
      this.label_age1.StylePriority.UseTextAlignment   = false;
      //
      // label_age2
      //
      resources.ApplyResources(this.label_age2, "label_age2");
      this.label_age2.Name             = "label_age2";
      this.label_age2.Padding          = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_age2.StylePriority.UsePadding = false;
      this.label_age2.StylePriority.UseTextAlignment   = false;
      //
      // label_age3
      //
      resources.ApplyResources(this.label_age3, "label_age3");
      this.label_age3.Name             = "label_age3";
      this.label_age3.Padding          = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_age3.StylePriority.UsePadding = false;
      this.label_age3.StylePriority.UseTextAlignment   = false;
      //
      // label_age4
      //
      resources.ApplyResources(this.label_age4, "label_age4");
      this.label_age4.Name             = "label_age4";
      this.label_age4.Padding          = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
      this.label_age4.StylePriority.UsePadding = false;
      this.label_age4.StylePriority.UseTextAlignment   = false;
      //
      // MausSideBySideReportLetter
      //
      this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail, this.TopMargin, this.BottomMargin });
      resources.ApplyResources(this, "$this");
      this.Version = "19.1";
      ((System.ComponentModel.ISupportInitialize)this).EndInit();
    }
    #endregion
  }
}
