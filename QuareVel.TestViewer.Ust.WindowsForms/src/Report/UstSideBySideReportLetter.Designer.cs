namespace QuareVel.TestViewer.Ust.WindowsForms.Report
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Printing;

    using DevExpress.XtraReports.UI;

    using QuareVel.AudiologyTestManagement.Model.Ust;
    using QuareVel.AudiologyTestManagement.Model;
    using QuareVel;
    using QuareVel.UserInterface.Contracts.Reports;
    using QuareVel.UserInterface.Model.Reports;
    using QuareVel.UserInterface.Model.Reports.SubReports;
    using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
    using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
    using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
    using Infrastructure.Annotations;

    public class UstSideBySideReportLetter : XtraReport, IAcceptReportParameterSet
    {
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

        private UstSideBySideReportLetter()
        {
            InitializeComponent();

            this.BeforePrint += OnBeforePrint;
        }

        public UstSideBySideReportLetter([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            : this()
        {
            if (sideBySideReportLayoutService is null)
            {
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            }

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        private bool _isDisposed;

        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                this.BeforePrint -= OnBeforePrint;
                
                components?.Dispose();
                
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            if (ReportParameterSet is null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object tmpTestId)
                || !(tmpTestId is Guid))
            {
                return;
            }

            if (ReportParameterSet is null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object tmpTestInfo)
                || !(tmpTestInfo is QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            var testInformation = tmpTestInfo as UstTestInformation;

            if (testInformation is null)
            {
                return;
            }

            ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var audiologyTestInformation);
            CreateGraph(audiologyTestInformation as AudiologyTestInformation, testInformation);
        }

        private void CreateGraph(AudiologyTestInformation audiologyTestInformation, UstTestInformation ustTestInformation)
        {
            if (ustTestInformation is null)
            {
                return;
            }

            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(resultGraphHeader, audiologyTestInformation, ustTestInformation);
            UstTestViewer.DrawUstChart(ustResultChart, ustTestInformation, true);

            speachThresholdValue.Text = UstViewerHelper.SetThresholdText(ustTestInformation);
            voiceHearingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.VoiceHearingLevel);
            wordUnderstandingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.WordUnderstandingLevel);

            if (ustTestInformation.TestCategory == SpeechTestCategories.ust_dutch_nva_test)
            {
                resultGraphHeader.Text = UstViewerHelper.ustNvaTestName;
                speechThresholdLabel.Text = UstViewerHelper.ustNvaThresh;
                voiceHearingText.Text = UstViewerHelper.ustNvaMaxScore;
                wordUnderstandingText.Text = UstViewerHelper.ustNvaDbOpt;

                UstViewerHelper.GetMaxScore(ustTestInformation, out var maxScoreLevelText, out var maxScoreText);
                voiceHearingValue.Text = maxScoreLevelText;
                wordUnderstandingValue.Text = maxScoreText;
            }

            if (UstViewerHelper.isFreiburger(ustTestInformation.TestName))
            {
                resultGraphHeader.Text = UstViewerHelper.ustFbgTestName;
                speechThresholdLabel.Text = UstViewerHelper.ustFbgThresh;
                voiceHearingText.Text = UstViewerHelper.ustFbgMaxScore;
                wordUnderstandingText.Text = UstViewerHelper.ustFbgDbOpt;

                UstViewerHelper.GetMaxScore(ustTestInformation, out var maxScoreLevelText, out var maxScoreText);
                voiceHearingValue.Text = maxScoreLevelText;
                wordUnderstandingValue.Text = maxScoreText;
            }
        }

        public ReportParameterSet ReportParameterSet { get; set; }

        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.Letter,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof(UstSideBySideReportLetter),
            UstTestInformation.TestTypeSignature);

        #region Designer generated code

        #region Designer generated fields

        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private XRLabel resultGraphHeader;
        private WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart ustResultChart;
        private XRLabel speechThresholdLabel;
        private XRLabel speachThresholdValue;
        private XRLabel wordUnderstandingText;
        private XRLabel wordUnderstandingValue;
        private XRLabel voiceHearingText;
        private XRLabel voiceHearingValue;

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UstSideBySideReportLetter));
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
            // UstSideBySideReportLetter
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

        #endregion
    }
}
