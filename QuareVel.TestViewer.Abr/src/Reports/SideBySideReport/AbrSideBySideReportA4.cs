/*
 * Fills one A4 report column for a single ABR test at print time. OnBeforePrint reads the test id
 * and test information from ReportParameterSet and draws the waveform chart. That plot returns the
 * traces and the norm area. Those traces then feed an optional level-latency chart and the
 * stimulus detail labels. ReportParameterSet must be assigned before printing, and at the end the
 * plotted traces are added back into it under a local key. All positions, fonts and margins are
 * fixed in InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Reports.AbrDetailReport;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Services.LatencyDiagram;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Abr.Reports.SideBySideReport {
  /// <summary>
  /// Report section for one ABR test, laid out in a 350-unit-wide column; every label and chart is
  /// filled in OnBeforePrint, not at construction.
  /// </summary>
  public class AbrSideBySideReportA4 : DevExpress.XtraReports.UI.XtraReport, IAcceptReportParameterSet {

    /// <summary>
    /// Registers this report as an A4 test-result section for tests carrying the
    /// AbrQuickTestInformation signature.
    /// </summary>
    public static readonly SubReportInformation SubReportInformation =
      new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.FullPage, SubReportContentType.TestDetail, typeof(AbrSideBySideReportA4), AbrQuickTestInformation.TestTypeSignature);

    /// <summary>
    /// Turns the test information into the AbrSettings passed to the waveform plot.
    /// </summary>
    private readonly AbrViewerSettingsProviderService _abrSettingsService;
    /// <summary>
    /// Builds the stimulus and averages detail data from the test and the traces the waveform plot
    /// produced.
    /// </summary>
    private readonly IProvideUiReportAbrDetailDataService _abrUiReportAbrDetailDataProviderService;
    /// <summary>
    /// Draws the waveform chart and hands back, through out parameters, the traces and norm area
    /// that the rest of OnBeforePrint reuses.
    /// </summary>
    private readonly AbrDiagramPlotService _abrDiagramPlotService;

    private readonly AbrDetailDataProviderService _uiAbrDetailDataProviderService;

    /// <summary>
    /// Draws the level-latency chart from the waveform plot's traces and norm area.
    /// </summary>
    private readonly LevelLatencyDiagramPlotService _levelLatencyDiagramPlotService;

    private readonly AbrTestDetailsSubReportA4 _abrTestDetailSubReportA4;

    private readonly AbrShortTestDetailsSubReportA4 _abrShortTestDetailSubReportA4;

    /// <summary>
    /// Lays out the header label xrLabel2 from the audiology and ABR test information.
    /// </summary>
    private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;



    /// <summary>
    /// Hooks BeforePrint here so both constructors get it; the content depends on
    /// ReportParameterSet, which is only set after construction.
    /// </summary>
    private AbrSideBySideReportA4() {
      InitializeComponent();
      this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnBeforePrint);
    }

    /// <summary>
    /// Each of the eight dependencies is checked before any is stored, and a null throws
    /// ArgumentNullException naming that parameter; the private constructor has already built the
    /// controls and hooked BeforePrint.
    /// </summary>
    public AbrSideBySideReportA4([NotNull] AbrViewerSettingsProviderService abrViewerSettingsProviderService, [NotNull] IProvideUiReportAbrDetailDataService abrUiReportAbrDetailDataProviderService, [NotNull] AbrDiagramPlotService abrDiagramPlotService, [NotNull] LevelLatencyDiagramPlotService abrLevelLatencyDiagramPlotService, [NotNull] AbrDetailDataProviderService abrDetailDataProviderService, [NotNull] AbrTestDetailsSubReportA4 abrTestDetailSubReportA4, [NotNull] AbrShortTestDetailsSubReportA4 abrShortTestDetailSubReportA4, [NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
      : this() {
      if (abrViewerSettingsProviderService == null)
        throw new ArgumentNullException("abrViewerSettingsProviderService");
      if (abrUiReportAbrDetailDataProviderService == null)
        throw new ArgumentNullException("abrUiReportAbrDetailDataProviderService");
      if (abrDiagramPlotService == null)
        throw new ArgumentNullException("abrDiagramPlotService");
      if (abrLevelLatencyDiagramPlotService == null)
        throw new ArgumentNullException("abrLevelLatencyDiagramPlotService");
      if (abrDetailDataProviderService == null)
        throw new ArgumentNullException("abrDetailDataProviderService");
      if (abrTestDetailSubReportA4 == null)
        throw new ArgumentNullException("abrTestDetailSubReportA4");
      if (abrShortTestDetailSubReportA4 == null)
        throw new ArgumentNullException("abrShortTestDetailSubReportA4");
      if (sideBySideReportLayoutService == null)
        throw new ArgumentNullException("sideBySideReportLayoutService");

      _abrSettingsService = abrViewerSettingsProviderService;
      _abrUiReportAbrDetailDataProviderService = abrUiReportAbrDetailDataProviderService;
      _abrDiagramPlotService = abrDiagramPlotService;
      _uiAbrDetailDataProviderService = abrDetailDataProviderService;
      _levelLatencyDiagramPlotService = abrLevelLatencyDiagramPlotService;
      _abrTestDetailSubReportA4 = abrTestDetailSubReportA4;
      _abrShortTestDetailSubReportA4 = abrShortTestDetailSubReportA4;
      _sideBySideReportLayoutService = sideBySideReportLayoutService;
    }

    /// <summary>
    /// OnBeforePrint reads the test id, test information and audiology test information from this
    /// set, then adds the trace parameter to it.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }

    private void OnBeforePrint(object sender, PrintEventArgs e) {
      #region get TestInformation
      Object testDetailId;
      // Without a Guid test detail id the section prints with its design-time texts and empty
      // charts, and no error is raised.
      if ((null == ReportParameterSet) || (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out testDetailId)) || (!(testDetailId is Guid)))
        return;

      Object testDetailInformation;
      // Once a detail id is present, missing or mistyped test information is treated as an error
      // rather than skipped.
      if ((null == ReportParameterSet) || (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out testDetailInformation)) || (!(testDetailInformation is ITestInformation)))
        throw new ArgumentNullException("TestDetailInformation");

      var abrQuickTestInformation = testDetailInformation as AbrQuickTestInformation;
      #endregion
      // Only AbrQuickTestInformation is rendered; any other ITestInformation leaves the section
      // unfilled.
      if (null == abrQuickTestInformation)
        return;

      // The marker is read before FixJewetts runs, so it reflects the test as passed in, not as
      // adjusted by that call.
      var latestJewettMarkerOrDefault = abrQuickTestInformation.GetLatestJewettMarkerOrDefault();
      // Runs before the plot and the detail data, so both work on the test as FixJewetts leaves
      // it.
      abrQuickTestInformation.FixJewetts();

      #region tests
      // The three flags are taken after FixJewetts and are used only to decide whether the
      // level-latency chart is drawn.
      var isQuickAbr = abrQuickTestInformation.IsQuickAbr();
      var isEAbr = abrQuickTestInformation.IsEAbr();
      var isECochG = abrQuickTestInformation.IsECochG();
      #endregion

      #region set AbrSettings

      // These settings go to the waveform plot only.
      var abrSettings = _abrSettingsService.CreateSettingsFromTestInformation(abrQuickTestInformation);

      #endregion

      // A value of another type reaches ApplyHeaderBoxLayout as null through the as-cast below.
      ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var audiologyTestInformation);
      _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation as AudiologyTestManagement.Model.AudiologyTestInformation, abrQuickTestInformation);

      // Assigned only by the waveform Plot call's out parameter.
      Dictionary<int, UiAbrTrace> abrTraces;

      // Replaced by the waveform plot's out value before the level-latency chart reads it.
      NormAreaSet normAreaSet = null;

      #region plot diagram

      // Sized slightly under its container; with the designed 350 x 220 this gives 343 x 217.
      var chart1 = new Chart {
        Width = printableComponentContainer1.Width - 7,
        Height = printableComponentContainer1.Height - 3
      };

      // Layout is suspended while the chart is built and attached; the finally resumes it even
      // when Plot throws, and the exception then leaves OnBeforePrint with the remaining labels
      // unfilled.
      try {
        this.SuspendLayout();
        // This call also produces abrTraces and normAreaSet, which the level-latency chart, the
        // detail data and the added report parameter all depend on, so it must stay first.
        _abrDiagramPlotService.Plot(chart1, abrQuickTestInformation, latestJewettMarkerOrDefault, abrSettings, out abrTraces, out normAreaSet);
        // The container prints this chart in its designed 350 x 220 area.
        printableComponentContainer1.PrintableComponent = chart1;
      }
      finally {
        this.ResumeLayout();
      }
      #endregion

      #region create additional diagram

      // The level-latency chart is drawn only for tests that are none of ECochG, quick ABR or
      // eABR; otherwise printableComponentContainer2 stays empty.
      if (!(isECochG || isQuickAbr || isEAbr)) {
        // Both sizes are 3 under the container, so the designed 350 x 220 gives 347 x 217,
        // slightly wider than chart1.
        var chart2 = new Chart {
          Width = printableComponentContainer2.Width - 3,
          Height = printableComponentContainer2.Height - 3
        };
        try {
          this.SuspendLayout();
          // Reuses the traces and norm area from the waveform plot so both charts show the same
          // data.
          _levelLatencyDiagramPlotService.Plot(abrTraces, abrQuickTestInformation, normAreaSet, chart2, true);
          printableComponentContainer2.PrintableComponent = chart2;
        }
        finally {
          this.ResumeLayout();
        }
      }
      #endregion

      #region get abrDetailData

      // Built from the test and the waveform traces, whether or not the level-latency chart was
      // drawn.
      UiReportAbrDetailData uiReportData = _abrUiReportAbrDetailDataProviderService.Get(abrQuickTestInformation, abrTraces);

      #endregion

      // Throws ArgumentNullException if the provider returned null, and the trace parameter below
      // is then not added.
      AssignAbrDetailInformation(uiReportData);

      // Publishes the plotted traces under a local key so consumers reading this parameter set
      // later see the same traces; this happens on every print.
      ReportParameterSet.Add(new ReportParameter {
        Name = LocalSignatures.UiAbrTracesReportParameter,
        Value = abrTraces
      });
    }

    /// <summary>
    /// Copies provider strings into the value labels; most captions keep their designed texts.
    /// </summary>
    private void AssignAbrDetailInformation([NotNull] UiReportAbrDetailData uiReportData) {
      if (uiReportData == null) {
        throw new ArgumentNullException("uiReportData");
      }

      labelStimulusTypeValue.Text = uiReportData.StimulusType;
      labelStimulusPolarityValue.Text = uiReportData.StimulusPolarity;

      // Unlike the other captions, labelStimulusRate takes its text from StimulusRateType,
      // replacing the designed "Stim. Rate:".
      labelStimulusRate.Text = uiReportData.StimulusRateType;
      labelStimulusRateValue.Text = uiReportData.StimulusIntervall;
      
      // Without averages only the caption is hidden and the method returns before
      // labelAveragesValue is assigned.
      if (!uiReportData.HasAverages) {
        labelAverages.Visible = false;
        return;
      }

      labelAveragesValue.Text = uiReportData.Averages;
    }

    #region IDisposable
    /// <summary>
    /// Disposes the designer component container only when disposing is true, then always calls the
    /// base report's Dispose.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region InitializeComponent
    /// <summary>
    /// Page margins 60 and 417 on an 827-wide A4 page leave 350 units, the width every control here
    /// uses; the detail band is kept together so the charts are not split across pages.
    /// </summary>
    private void InitializeComponent() {
      this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
      this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
      this.Detail = new DevExpress.XtraReports.UI.DetailBand();
      this.printableComponentContainer2 = new DevExpress.XtraReports.UI.PrintableComponentContainer();
      this.printableComponentContainer1 = new DevExpress.XtraReports.UI.PrintableComponentContainer();
      this.labelAveragesValue = new DevExpress.XtraReports.UI.XRLabel();
      this.labelStimulusPolarityValue = new DevExpress.XtraReports.UI.XRLabel();
      this.labelAverages = new DevExpress.XtraReports.UI.XRLabel();
      this.labelStimulusPolarity = new DevExpress.XtraReports.UI.XRLabel();
      this.labelStimulusRateValue = new DevExpress.XtraReports.UI.XRLabel();
      this.labelStimulusTypeValue = new DevExpress.XtraReports.UI.XRLabel();
      this.labelStimulusRate = new DevExpress.XtraReports.UI.XRLabel();
      this.labelStimulusType = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      // 
      // TopMargin
      // 
      this.TopMargin.HeightF = 40F;
      this.TopMargin.Name = "TopMargin";
      // 
      // BottomMargin
      // 
      this.BottomMargin.HeightF = 40F;
      this.BottomMargin.Name = "BottomMargin";
      // 
      // Detail
      // 
      this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.printableComponentContainer2,
            this.printableComponentContainer1,
            this.labelAveragesValue,
            this.labelStimulusPolarityValue,
            this.labelAverages,
            this.labelStimulusPolarity,
            this.labelStimulusRateValue,
            this.labelStimulusTypeValue,
            this.labelStimulusRate,
            this.labelStimulusType,
            this.xrLabel2});
      this.Detail.HeightF = 510.625F;
      this.Detail.KeepTogether = true;
      this.Detail.Name = "Detail";
      // 
      // printableComponentContainer2
      // 
      this.printableComponentContainer2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 290.125F);
      this.printableComponentContainer2.Name = "printableComponentContainer2";
      this.printableComponentContainer2.SizeF = new System.Drawing.SizeF(350F, 220F);
      // 
      // printableComponentContainer1
      // 
      this.printableComponentContainer1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 70.12501F);
      this.printableComponentContainer1.Name = "printableComponentContainer1";
      this.printableComponentContainer1.SizeF = new System.Drawing.SizeF(350F, 220F);
      // 
      // labelAveragesValue
      // 
      this.labelAveragesValue.Font = new System.Drawing.Font("Arial", 9F);
      this.labelAveragesValue.LocationFloat = new DevExpress.Utils.PointFloat(266.507F, 23F);
      this.labelAveragesValue.Name = "labelAveragesValue";
      this.labelAveragesValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelAveragesValue.SizeF = new System.Drawing.SizeF(83.49292F, 15.70833F);
      this.labelAveragesValue.StylePriority.UseFont = false;
      // 
      // labelStimulusPolarityValue
      // 
      this.labelStimulusPolarityValue.Font = new System.Drawing.Font("Arial", 9F);
      this.labelStimulusPolarityValue.LocationFloat = new DevExpress.Utils.PointFloat(100.1736F, 54.41667F);
      this.labelStimulusPolarityValue.Name = "labelStimulusPolarityValue";
      this.labelStimulusPolarityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelStimulusPolarityValue.SizeF = new System.Drawing.SizeF(249.8263F, 15.70833F);
      this.labelStimulusPolarityValue.StylePriority.UseFont = false;
      // 
      // labelAverages
      // 
      this.labelAverages.Font = new System.Drawing.Font("Arial", 9F);
      this.labelAverages.LocationFloat = new DevExpress.Utils.PointFloat(204.5139F, 23F);
      this.labelAverages.Name = "labelAverages";
      this.labelAverages.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelAverages.SizeF = new System.Drawing.SizeF(61.9931F, 15.70833F);
      this.labelAverages.StylePriority.UseFont = false;
      this.labelAverages.Text = "Averages:";
      // 
      // labelStimulusPolarity
      // 
      this.labelStimulusPolarity.Font = new System.Drawing.Font("Arial", 9F);
      this.labelStimulusPolarity.LocationFloat = new DevExpress.Utils.PointFloat(0F, 54.41667F);
      this.labelStimulusPolarity.Name = "labelStimulusPolarity";
      this.labelStimulusPolarity.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelStimulusPolarity.SizeF = new System.Drawing.SizeF(100.1736F, 15.70833F);
      this.labelStimulusPolarity.StylePriority.UseFont = false;
      this.labelStimulusPolarity.Text = "Stim. Polarity:";
      // 
      // labelStimulusRateValue
      // 
      this.labelStimulusRateValue.Font = new System.Drawing.Font("Arial", 9F);
      this.labelStimulusRateValue.LocationFloat = new DevExpress.Utils.PointFloat(100.1736F, 38.70833F);
      this.labelStimulusRateValue.Name = "labelStimulusRateValue";
      this.labelStimulusRateValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelStimulusRateValue.SizeF = new System.Drawing.SizeF(63.54165F, 15.70833F);
      this.labelStimulusRateValue.StylePriority.UseFont = false;
      // 
      // labelStimulusTypeValue
      // 
      this.labelStimulusTypeValue.Font = new System.Drawing.Font("Arial", 9F);
      this.labelStimulusTypeValue.LocationFloat = new DevExpress.Utils.PointFloat(100.1736F, 23F);
      this.labelStimulusTypeValue.Name = "labelStimulusTypeValue";
      this.labelStimulusTypeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelStimulusTypeValue.SizeF = new System.Drawing.SizeF(63.54167F, 15.70833F);
      this.labelStimulusTypeValue.StylePriority.UseFont = false;
      // 
      // labelStimulusRate
      // 
      this.labelStimulusRate.Font = new System.Drawing.Font("Arial", 9F);
      this.labelStimulusRate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 38.70834F);
      this.labelStimulusRate.Name = "labelStimulusRate";
      this.labelStimulusRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelStimulusRate.SizeF = new System.Drawing.SizeF(100.1736F, 15.70833F);
      this.labelStimulusRate.StylePriority.UseFont = false;
      this.labelStimulusRate.Text = "Stim. Rate:";
      // 
      // labelStimulusType
      // 
      this.labelStimulusType.Font = new System.Drawing.Font("Arial", 9F);
      this.labelStimulusType.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
      this.labelStimulusType.Name = "labelStimulusType";
      this.labelStimulusType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.labelStimulusType.SizeF = new System.Drawing.SizeF(100.1736F, 15.70833F);
      this.labelStimulusType.StylePriority.UseFont = false;
      this.labelStimulusType.Text = "Stim. Type:";
      // 
      // xrLabel2
      // 
      this.xrLabel2.BackColor = System.Drawing.Color.Empty;
      this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
      this.xrLabel2.Font = new System.Drawing.Font("Arial", 11F);
      this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
      this.xrLabel2.Name = "xrLabel2";
      this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.xrLabel2.SizeF = new System.Drawing.SizeF(350F, 23F);
      this.xrLabel2.StylePriority.UseBackColor = false;
      this.xrLabel2.StylePriority.UseBorders = false;
      this.xrLabel2.StylePriority.UseFont = false;
      this.xrLabel2.StylePriority.UseTextAlignment = false;
      this.xrLabel2.Text = "ABR Traces";
      this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
      // 
      // AbrSideBySideReport
      // 
      this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
      this.Font = new System.Drawing.Font("Arial", 9.75F);
      this.Margins = new System.Drawing.Printing.Margins(60, 417, 40, 40);
      this.PageHeight = 1169;
      this.PageWidth = 827;
      this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
      this.Version = "19.1";
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
    #endregion

    #region fields
    private IContainer components = null;

    /// <summary>
    /// Bands registered in InitializeComponent; each margin band is 40 high, matching the top and
    /// bottom page margins of 40.
    /// </summary>
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;


    /// <summary>
    /// Full-width header at the top of the column; its designed "ABR Traces" text stays when
    /// OnBeforePrint returns before ApplyHeaderBoxLayout.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel xrLabel2;
    /// <summary>
    /// Waveform chart holder at y 70.125, 350 x 220; chart1 is sized from it.
    /// </summary>
    private DevExpress.XtraReports.UI.PrintableComponentContainer printableComponentContainer1;

    /// <summary>
    /// Sits at x 266.5 on the stimulus-type row at y 23, right of labelAverages.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel labelAveragesValue;
    /// <summary>
    /// Value labels start at x 100.17, directly after their 100.17-wide captions.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel labelStimulusPolarityValue;
    private DevExpress.XtraReports.UI.XRLabel labelAverages;
    private DevExpress.XtraReports.UI.XRLabel labelStimulusPolarity;
    private DevExpress.XtraReports.UI.XRLabel labelStimulusRateValue;
    private DevExpress.XtraReports.UI.XRLabel labelStimulusTypeValue;
    private DevExpress.XtraReports.UI.XRLabel labelStimulusRate;
    private DevExpress.XtraReports.UI.XRLabel labelStimulusType;
    /// <summary>
    /// Level-latency holder directly below the waveform one at y 290.125; 290.125 + 220 = 510.125,
    /// within the 510.625-high detail band.
    /// </summary>
    private DevExpress.XtraReports.UI.PrintableComponentContainer printableComponentContainer2;
    #endregion
  }
}
