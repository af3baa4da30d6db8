namespace QuareVel.TestViewer.Ust.WindowsForms.Report
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Printing;

    using DevExpress.XtraReports.UI;

    using QuareVel.AudiologyTestManagement.Model.Ust;
    using QuareVel.UserInterface.Contracts.Reports;
    using QuareVel.UserInterface.Model.Reports;
    using QuareVel.UserInterface.Model.Reports.SubReports;
    using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
    using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

    public class UstDetailReportA4 : XtraReport, IAcceptReportParameterSet
    {
        public UstDetailReportA4()
        {
            InitializeComponent();

            this.BeforePrint += OnBeforePrint;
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
                || !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailId, out object tmpTestId)
                || !(tmpTestId is Guid))
            {
                return;
            }

            if (ReportParameterSet is null
                || !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailInformation, out object tmpTestInfo)
                || !(tmpTestInfo is QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            var testInformation = tmpTestInfo as UstTestInformation;

            if (testInformation is null)
            {
                return;
            }

            CreateGraph(testInformation);
        }

        private void CreateGraph(UstTestInformation ustTestInformation)
        {
            if (ustTestInformation is null)
            {
                return;
            }

            speachThresholdValue.Text = UstViewerHelper.SetThresholdText(ustTestInformation);
            VoiceHearingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.VoiceHearingLevel);
            WordUnderstandingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.WordUnderstandingLevel);
            UstTestViewer.DrawUstChart(ustResultChart, ustTestInformation, false);

            if (ustTestInformation.TestCategory == SpeechTestCategories.ust_dutch_nva_test)
            {
                ustResultGraphLabel.Text = UstViewerHelper.ustNvaTestName;
                speechThresholdLabel.Text = UstViewerHelper.ustNvaThresh;
                VoiceHearingLabel.Text = UstViewerHelper.ustNvaMaxScore;
                WordUnderstandingLabel.Text = UstViewerHelper.ustNvaDbOpt;

                UstViewerHelper.GetMaxScore(ustTestInformation, out var maxScoreLevelText, out var maxScoreText);
                VoiceHearingValue.Text = maxScoreLevelText;
                WordUnderstandingValue.Text = maxScoreText;
            }

            if (UstViewerHelper.isFreiburger(ustTestInformation.TestName))
            {
                ustResultGraphLabel.Text = UstViewerHelper.ustFbgTestName;
                speechThresholdLabel.Text = UstViewerHelper.ustFbgThresh;
                VoiceHearingLabel.Text = UstViewerHelper.ustFbgMaxScore;
                WordUnderstandingLabel.Text = UstViewerHelper.ustFbgDbOpt;

                UstViewerHelper.GetMaxScore(ustTestInformation, out var maxScoreLevelText, out var maxScoreText);
                VoiceHearingValue.Text = maxScoreLevelText;
                WordUnderstandingValue.Text = maxScoreText;
            }

            UstTestViewer.PopulateResultGrid(gridView1, gridControl1, ustTestInformation);
        }

        /// <summary>
        /// Gets or sets a list of parameters and values which will be passed to
        /// the SubReport.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }
        
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.A4,
            SubReportPageConsumption.HalfPage,
            SubReportContentType.TestDetail,
            typeof(UstDetailReportA4),
            UstTestInformation.TestTypeSignature);

        #region Designer generated code

        #region Designer generated fields

        private IContainer components;
        private DetailBand EmptyDetails;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel ustResultGraphLabel;
        private WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart ustResultChart;
        private DetailBand Detail;
        private WinControlContainer winControlContainer2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private XRLabel speachThresholdValue;
        private XRLabel speechThresholdLabel;
        private XRLabel VoiceHearingValue;
        private XRLabel VoiceHearingLabel;
        private XRLabel WordUnderstandingValue;
        private XRLabel WordUnderstandingLabel;

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UstDetailReportA4));
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.ustResultGraphLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.ustResultChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.WordUnderstandingValue = new DevExpress.XtraReports.UI.XRLabel();
            this.WordUnderstandingLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.VoiceHearingValue = new DevExpress.XtraReports.UI.XRLabel();
            this.VoiceHearingLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.speachThresholdValue = new DevExpress.XtraReports.UI.XRLabel();
            this.speechThresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // EmptyDetails
            // 
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Expanded = false;
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            // 
            // ustResultGraphLabel
            // 
            resources.ApplyResources(this.ustResultGraphLabel, "ustResultGraphLabel");
            this.ustResultGraphLabel.Name = "ustResultGraphLabel";
            this.ustResultGraphLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.ustResultGraphLabel.StylePriority.UseBackColor = false;
            this.ustResultGraphLabel.StylePriority.UseFont = false;
            this.ustResultGraphLabel.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.ustResultChart;
            // 
            // ustResultChart
            // 
            this.ustResultChart.BorderlineColor = System.Drawing.Color.LightGray;
            this.ustResultChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.ustResultChart.BorderlineWidth = 2;
            this.ustResultChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
            this.ustResultChart.BorderSkin.BorderWidth = 2;
            resources.ApplyResources(this.ustResultChart, "ustResultChart");
            this.ustResultChart.Name = "ustResultChart";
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
            this.WordUnderstandingValue,
            this.WordUnderstandingLabel,
            this.VoiceHearingValue,
            this.VoiceHearingLabel,
            this.speachThresholdValue,
            this.speechThresholdLabel,
            this.winControlContainer2,
            this.ustResultGraphLabel,
            this.winControlContainer1});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            // 
            // WordUnderstandingValue
            // 
            resources.ApplyResources(this.WordUnderstandingValue, "WordUnderstandingValue");
            this.WordUnderstandingValue.Name = "WordUnderstandingValue";
            this.WordUnderstandingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.WordUnderstandingValue.StylePriority.UseFont = false;
            // 
            // WordUnderstandingLabel
            // 
            resources.ApplyResources(this.WordUnderstandingLabel, "WordUnderstandingLabel");
            this.WordUnderstandingLabel.Name = "WordUnderstandingLabel";
            this.WordUnderstandingLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.WordUnderstandingLabel.StylePriority.UseFont = false;
            // 
            // VoiceHearingValue
            // 
            resources.ApplyResources(this.VoiceHearingValue, "VoiceHearingValue");
            this.VoiceHearingValue.Name = "VoiceHearingValue";
            this.VoiceHearingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.VoiceHearingValue.StylePriority.UseFont = false;
            // 
            // VoiceHearingLabel
            // 
            resources.ApplyResources(this.VoiceHearingLabel, "VoiceHearingLabel");
            this.VoiceHearingLabel.Name = "VoiceHearingLabel";
            this.VoiceHearingLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.VoiceHearingLabel.StylePriority.UseFont = false;
            // 
            // speachThresholdValue
            // 
            resources.ApplyResources(this.speachThresholdValue, "speachThresholdValue");
            this.speachThresholdValue.Name = "speachThresholdValue";
            this.speachThresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.speachThresholdValue.StylePriority.UseFont = false;
            // 
            // speechThresholdLabel
            // 
            resources.ApplyResources(this.speechThresholdLabel, "speechThresholdLabel");
            this.speechThresholdLabel.Name = "speechThresholdLabel";
            this.speechThresholdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.speechThresholdLabel.StylePriority.UseFont = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.gridControl1;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsPrint.AutoWidth = false;
            // 
            // UstDetailReportA4
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
