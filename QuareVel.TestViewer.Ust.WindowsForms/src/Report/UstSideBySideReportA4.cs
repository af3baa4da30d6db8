/*
 * Builds a full-page A4 report that shows one speech test result as a chart with three caption and
 * value label pairs beneath a header. The caller must assign ReportParameterSet before printing,
 * because the BeforePrint handler reads everything from it. That handler checks the test id and
 * test information parameters, then passes the test data to CreateGraph. CreateGraph fills the
 * header through the injected layout service, draws the chart and writes default values. It then
 * rewrites captions and values for Dutch NVA or Freiburger tests. The static SubReportInformation
 * describes this report as a full-page A4 test-detail sub-report for the UST test type.
 */
using System;

using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Ust;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.Ust.WindowsForms.Report
{
   /// <summary>
   /// This class takes care of the display of side by side report
   /// </summary>
   /// <seealso cref="DevExpress.XtraReports.UI.XtraReport" />
   public class UstSideBySideReportA4 : XtraReport, IAcceptReportParameterSet
   {

      #region Private Methods

      /// <summary>Initializes a new instance of the <see cref="UstSideBySideReportA4"/> class. </summary>
      private UstSideBySideReportA4()
      {
         // Creates the designer controls first, since OnBeforePrint writes into them whenever the
         // report prints.
         InitializeComponent();
         BeforePrint += OnBeforePrint;
      }

      #endregion

      #region Public Methods

      /// <summary>Initializes a new instance of the <see cref="UstSideBySideReportA4"/> class.</summary>
      /// <param name="sideBySideReportLayoutService">Side By Side Report layout service</param>
      public UstSideBySideReportA4([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService) : this()
      {
         // The private constructor runs first, so the controls and the print handler already exist
         // when the service is stored; a null service throws.
         _sideBySideReportLayoutService = sideBySideReportLayoutService ?? throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">True if managed resource should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         // The flag is set only on the disposing path, so a repeated Dispose(true) skips this
         // class's cleanup but a call with false does not mark it disposed.
         if (_isDisposed)
            return;
         if (disposing)
         {
            BeforePrint -= OnBeforePrint;
            components?.Dispose();
            _isDisposed = true;
         }
         base.Dispose(disposing);
      }

      /// <summary>Method that populates the graph after the report was created.</summary>
      private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
      {
         // A missing parameter set, a missing test id or a non-Guid id returns quietly, leaving
         // the designer's default texts; the id is only type-checked, never read.
         if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testIdParam) || !(testIdParam is Guid))
            return;
         // Unlike the id, a missing test information entry or one that is not an ITestInformation
         // throws with the name "TestDetailInformation".
         if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testInformationParam) || !(testInformationParam is ITestInformation))
            throw new ArgumentNullException("TestDetailInformation");
         // Any other ITestInformation type returns without drawing anything.
         if (!(testInformationParam is UstTestInformation ustTestInformation))
            return;
         // The audiology information is optional: if it is absent or of another type, the as cast
         // yields null and that null reaches the layout service.
         ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var audiologyTestInformation);
         CreateGraph(audiologyTestInformation as AudiologyTestInformation, ustTestInformation);
      }

      /// <summary>Populates the graph with the charts.</summary>
      private void CreateGraph(AudiologyTestInformation audiologyTestInformation, UstTestInformation ustTestInformation)
      {
         if (ustTestInformation == null)
            return;
         // The layout service fills the header first, because the NVA and Freiburger branches
         // below may overwrite its text.
         _sideBySideReportLayoutService.ApplyHeaderBoxLayout(resultGraphHeader, audiologyTestInformation, ustTestInformation);
         UstTestViewer.DrawUstChart(ustResultChart, ustTestInformation, true);

         // Default values: the threshold text, then voice hearing and word understanding levels
         // formatted with dB.
         speachThresholdValue.Text = UstViewerHelper.SetThresholdText(ustTestInformation);
         voiceHearingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.VoiceHearingLevel);
         wordUnderstandingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.WordUnderstandingLevel);
         // For the Dutch NVA category, the captions change and the two lower values are replaced
         // by GetMaxScore's max score and dB-opt outputs, discarding the dB levels set above.
         if (ustTestInformation.TestCategory == SpeechTestCategories.ust_dutch_nva_test)
         {
            resultGraphHeader.Text = UstViewerHelper.ustNvaTestName;
            speechThresholdLabel.Text = UstViewerHelper.ustNvaThresh;
            voiceHearingText.Text = UstViewerHelper.ustNvaMaxScore;
            wordUnderstandingText.Text = UstViewerHelper.ustNvaDbOpt;

            UstViewerHelper.GetMaxScore(ustTestInformation, out var maxScoreValue, out var dbOptValue);
            voiceHearingValue.Text = maxScoreValue;
            wordUnderstandingValue.Text = dbOptValue;
         }
         // This is a separate if, not an else; when both checks match, the Freiburger captions and
         // values win because they are written last.
         if (UstViewerHelper.isFreiburger(ustTestInformation.TestName))
         {
            resultGraphHeader.Text = UstViewerHelper.ustFbgTestName;
            speechThresholdLabel.Text = UstViewerHelper.ustFbgThresh;
            voiceHearingText.Text = UstViewerHelper.ustFbgMaxScore;
            wordUnderstandingText.Text = UstViewerHelper.ustFbgDbOpt;

            UstViewerHelper.GetMaxScore(ustTestInformation, out var maxScoreValue, out var dbOptValue);
            voiceHearingValue.Text = maxScoreValue;
            wordUnderstandingValue.Text = dbOptValue;
         }
      }

      #endregion

      #region Private Fields

      /// <summary>
      /// Report Layout provider service
      /// </summary>
      private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

      /// <summary>
      /// Is the instance disposed
      /// </summary>
      private bool _isDisposed;

      #endregion

      #region Public Properties

      /// <summary>
      /// Stays null until the caller assigns it; if it is null at print time, OnBeforePrint leaves
      /// the report untouched.
      /// </summary>
      public ReportParameterSet ReportParameterSet { get; set; }

      #endregion

      #region Public Fields

      /// <summary>
      /// The sub report information
      /// </summary>
      public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
         ReportPaperFormat.A4,
         SubReportPageConsumption.FullPage,
         SubReportContentType.TestDetail,
         typeof(UstSideBySideReportA4),
         UstTestInformation.TestTypeSignature);

      #endregion

      /// <summary>
      /// Positions and sizes come from the resource file. KeepTogether keeps the detail band on one
      /// page, and the WinForms chart is hosted in winControlContainer1 so it renders inside the
      /// report.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UstSideBySideReportA4));
         this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
         this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
         this.Detail = new DevExpress.XtraReports.UI.DetailBand();
         this.resultGraphHeader = new DevExpress.XtraReports.UI.XRLabel();
         this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
         this.ustResultChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
         this.speechThresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
         this.speachThresholdValue = new DevExpress.XtraReports.UI.XRLabel();
         this.voiceHearingText = new DevExpress.XtraReports.UI.XRLabel();
         this.voiceHearingValue = new DevExpress.XtraReports.UI.XRLabel();
         this.wordUnderstandingText = new DevExpress.XtraReports.UI.XRLabel();
         this.wordUnderstandingValue = new DevExpress.XtraReports.UI.XRLabel();
         ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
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
         this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.resultGraphHeader,
            this.winControlContainer1,
            this.speechThresholdLabel,
            this.speachThresholdValue,
            this.voiceHearingText,
            this.voiceHearingValue,
            this.wordUnderstandingText,
            this.wordUnderstandingValue});
         resources.ApplyResources(this.Detail, "Detail");
         this.Detail.KeepTogether = true;
         this.Detail.Name = "Detail";
         // 
         // resultGraphHeader
         // 
         resources.ApplyResources(this.resultGraphHeader, "resultGraphHeader");
         this.resultGraphHeader.Name = "resultGraphHeader";
         this.resultGraphHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
         this.resultGraphHeader.StylePriority.UseBackColor = false;
         this.resultGraphHeader.StylePriority.UseFont = false;
         this.resultGraphHeader.StylePriority.UseTextAlignment = false;
         // 
         // winControlContainer1
         // 
         resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
         this.winControlContainer1.Name = "winControlContainer1";
         this.winControlContainer1.WinControl = this.ustResultChart;
         // 
         // ustResultChart
         // 
         resources.ApplyResources(this.ustResultChart, "ustResultChart");
         this.ustResultChart.Name = "ustResultChart";
         // 
         // speechThresholdLabel
         // 
         resources.ApplyResources(this.speechThresholdLabel, "speechThresholdLabel");
         this.speechThresholdLabel.Name = "speechThresholdLabel";
         this.speechThresholdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
         this.speechThresholdLabel.StylePriority.UseFont = false;
         // 
         // speachThresholdValue
         // 
         resources.ApplyResources(this.speachThresholdValue, "speachThresholdValue");
         this.speachThresholdValue.Name = "speachThresholdValue";
         this.speachThresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
         this.speachThresholdValue.StylePriority.UseFont = false;
         this.speachThresholdValue.StylePriority.UseTextAlignment = false;
         // 
         // voiceHearingText
         // 
         resources.ApplyResources(this.voiceHearingText, "voiceHearingText");
         this.voiceHearingText.Name = "voiceHearingText";
         this.voiceHearingText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
         this.voiceHearingText.StylePriority.UseFont = false;
         // 
         // voiceHearingValue
         // 
         resources.ApplyResources(this.voiceHearingValue, "voiceHearingValue");
         this.voiceHearingValue.Name = "voiceHearingValue";
         this.voiceHearingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
         this.voiceHearingValue.StylePriority.UseFont = false;
         this.voiceHearingValue.StylePriority.UseTextAlignment = false;
         // 
         // wordUnderstandingText
         // 
         resources.ApplyResources(this.wordUnderstandingText, "wordUnderstandingText");
         this.wordUnderstandingText.Name = "wordUnderstandingText";
         this.wordUnderstandingText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
         this.wordUnderstandingText.StylePriority.UseFont = false;
         // 
         // wordUnderstandingValue
         // 
         resources.ApplyResources(this.wordUnderstandingValue, "wordUnderstandingValue");
         this.wordUnderstandingValue.Name = "wordUnderstandingValue";
         this.wordUnderstandingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
         this.wordUnderstandingValue.StylePriority.UseFont = false;
         this.wordUnderstandingValue.StylePriority.UseTextAlignment = false;
         // 
         // UstSideBySideReportA4
         // 
         this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
         resources.ApplyResources(this, "$this");
         this.Version = "19.1";
         ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      }

      private System.ComponentModel.IContainer components;
      private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
      private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
      private DevExpress.XtraReports.UI.DetailBand Detail;
      private DevExpress.XtraReports.UI.XRLabel resultGraphHeader;
      private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
      /// <summary>
      /// DrawUstChart draws into this chart, and the report prints it through winControlContainer1.
      /// </summary>
      private System.Windows.Forms.DataVisualization.Charting.Chart ustResultChart;
      private DevExpress.XtraReports.UI.XRLabel speechThresholdLabel;
      private DevExpress.XtraReports.UI.XRLabel speachThresholdValue;
      private XRLabel wordUnderstandingText;
      private XRLabel wordUnderstandingValue;
      private XRLabel voiceHearingText;
      private XRLabel voiceHearingValue;
   }
}
