/*
 * Prints the Letter-size detail section of a Match test: a discrimination chart followed by a
 * header box and labelled results. Construction builds the designer controls and attaches
 * OnBeforePrint. The caller must set ReportParameterSet before printing, and at print time the
 * handler reads three entries from it. Only a MatchTestInformation detail causes the chart to be
 * drawn and FillFields to run. FillFields uses the injected layout service for the header label
 * and MatchTestViewer's formatter for the result labels, and Dispose detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;


namespace QuareVel.TestViewer.Match.WindowsForms.Report
{
    using Infrastructure.Annotations;
    using UserInterface.Contracts.Reports;
    using UserInterface.Model.Reports;
    using UserInterface.Model.Reports.SubReports;
    using SubReportInformation = UserInterface.Model.Reports.SubReports.SubReportInformation;
    using SubReportPageConsumption = UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
    using UserInterface.Reports.DevExpress.Contracts.Services;
    using AudiologyTestManagement.Model;
    using AudiologyTestManagement.Model.Match;
    using AudiologyTestManagement.Contracts.Model;
    using Infrastructure;
    using System.Windows.Forms.DataVisualization.Charting;
    using Common;

    /// <summary>
    /// Matches the A4 class in controls and print logic; it differs only in its type name and in
    /// registering ReportPaperFormat.Letter.
    /// </summary>
    public class MatchSideBySideReportLetter : XtraReport, IAcceptReportParameterSet
    {
        #region Fields

        /// <summary>
        /// Assigned once in the public constructor and read only by FillFields for the header box
        /// in xrLabel2.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

        /// <summary>
        /// Set only on the Dispose(true) path, so Dispose(false) leaves it unchanged.
        /// </summary>
        private bool _isDisposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Private, so outside code creates instances only through the constructor that takes the
        /// service; the controls are built before the handler is attached.
        /// </summary>
        private MatchSideBySideReportLetter()
        {
            InitializeComponent();

            // The handler is added once here and removed in Dispose; it relies on the controls
            // created just above.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// Chains to the private constructor, so the layout is built and BeforePrint is hooked
        /// before the service is checked.
        /// </summary>
        public MatchSideBySideReportLetter([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            : this()
        {
            if (sideBySideReportLayoutService == null)
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        #endregion Constructors

        #region IAcceptReportParameterSet Members

        /// <summary>
        /// Read only in OnBeforePrint; if it is still null at print time, the section keeps its
        /// designer texts and chart.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion IAcceptReportParameterSet Members

        /// <summary>
        /// Registers this class as the Letter, shared-page, side-by-side detail for the Match test
        /// type; the A4 class fills the A4 slot.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation =
            new SubReportInformation(ReportPaperFormat.Letter, SubReportPageConsumption.FullPage,
                SubReportContentType.TestDetail, typeof(MatchSideBySideReportLetter), MatchTestInformation.TestTypeSignature);

        #region Methods

        #region Destructors

        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                // Detaching before base disposal means a later BeforePrint no longer calls
                // OnBeforePrint on this instance.
                BeforePrint -= OnBeforePrint;
                components?.Dispose();
                // This is set only on the disposing path, so a second Dispose(true) returns before
                // calling base.Dispose again.
                _isDisposed = true;
            }

            // Reached on both paths, so each Dispose(false) call reaches the base class, because
            // that path never sets the flag.
            base.Dispose(disposing);
        }

        #endregion Destructors

        /// <summary>
        /// Example: if the id entry is a Guid but the audiology entry is missing, the method
        /// returns at the second check, and the detail entry is never read and nothing throws.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // Without a Guid test id or an AudiologyTestInformation, the section keeps its
            // designer defaults. Only a missing or non-ITestInformation detail entry throws.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailId, out object testId) || !(testId is Guid))
                return;

            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out object audiologyTestInformation) ||
                !(audiologyTestInformation is AudiologyTestInformation))
                return;

            // Reached only when the first two checks have passed, so a set with no valid id or
            // audiology entry never throws here.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object testInformation) ||
                !(testInformation is ITestInformation))
                throw new ArgumentNullException("TestDetailInformation");

            // Other ITestInformation types are skipped silently, so only Match tests fill this
            // section.
            var matchTestInfo = testInformation as MatchTestInformation;

            if (matchTestInfo == null)
                return;

            // The chart is drawn into the Windows Forms control that winControlContainer1 embeds,
            // before any label text is set.
            MatchTestViewer.GeneratePsychometricFunctionChart(matchTestInfo, discriminationChart, 8);

            // The cast holds, because the second check returned unless this entry was an
            // AudiologyTestInformation.
            FillFields((AudiologyTestInformation)audiologyTestInformation, matchTestInfo);
        }

        /// <summary>
        /// OnBeforePrint, its only caller, has already rejected a null Match object, so the guard
        /// below does not fire from there.
        /// </summary>
        private void FillFields(AudiologyTestInformation audiologyTestInformation, MatchTestInformation testInformation)
        {
            if (testInformation == null)
                return;

            // The header box text and layout are delegated entirely to the injected service.
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, testInformation);

            // The intelligibility caption shows only for fixed-mode tests, but its value label is
            // filled either way.
            if (testInformation.IsFixedModeTest)
            {
                this.intelligibilityLabel.Visible = true;
            }
            else
            {
                this.intelligibilityLabel.Visible = false;
            }

            // All four texts come from one formatter chosen by MatchTextMode, and the threshold
            // caption is among them, so its wording depends on the test.
            this.languageValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.Language);
            this.thresholdLabel.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.ThreshLabel);
            this.thresholdValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.Threshold);
            this.intelligibilityValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation, MatchTestViewer.MatchTextMode.Intelligibility);
            // These are raw counts with no division: 17 correct of 20 prints "17 / 20", so a zero
            // TotalItems needs no guard.
            this.scoreValue.Text = $"{testInformation.CorrectItems} / {testInformation.TotalItems}";
        }

        /// <summary>
        /// Layout comes from the resource file, keyed by control name. The chart is wrapped in a
        /// WinControlContainer so it can print.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatchSideBySideReportLetter));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.discriminationChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.intelligibilityLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.languageValue = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdValue = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.languageLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.intelligibilityValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.discriminationChart)).BeginInit();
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
            this.winControlContainer1,
            this.xrLabel2,
            this.intelligibilityLabel,
            this.languageValue,
            this.thresholdLabel,
            this.thresholdValue,
            this.scoreLabel,
            this.scoreValue,
            this.languageLabel,
            this.intelligibilityValue});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.discriminationChart;
            // 
            // discriminationChart
            // 
            resources.ApplyResources(this.discriminationChart, "discriminationChart");
            chartArea1.Name = "ChartArea1";
            this.discriminationChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.discriminationChart.Legends.Add(legend1);
            this.discriminationChart.Name = "discriminationChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.discriminationChart.Series.Add(series1);
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // intelligibilityLabel
            // 
            resources.ApplyResources(this.intelligibilityLabel, "intelligibilityLabel");
            this.intelligibilityLabel.Name = "intelligibilityLabel";
            this.intelligibilityLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibilityLabel.StylePriority.UsePadding = false;
            this.intelligibilityLabel.StylePriority.UseTextAlignment = false;
            // 
            // languageValue
            // 
            resources.ApplyResources(this.languageValue, "languageValue");
            this.languageValue.Name = "languageValue";
            this.languageValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.languageValue.StylePriority.UsePadding = false;
            // 
            // thresholdLabel
            // 
            resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
            this.thresholdLabel.Name = "thresholdLabel";
            this.thresholdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdLabel.StylePriority.UsePadding = false;
            this.thresholdLabel.StylePriority.UseTextAlignment = false;
            // 
            // thresholdValue
            // 
            resources.ApplyResources(this.thresholdValue, "thresholdValue");
            this.thresholdValue.Name = "thresholdValue";
            this.thresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdValue.StylePriority.UsePadding = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UsePadding = false;
            // 
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.languageLabel.StylePriority.UsePadding = false;
            this.languageLabel.StylePriority.UseTextAlignment = false;
            // 
            // intelligibilityValue
            // 
            resources.ApplyResources(this.intelligibilityValue, "intelligibilityValue");
            this.intelligibilityValue.Name = "intelligibilityValue";
            this.intelligibilityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibilityValue.StylePriority.UsePadding = false;
            // 
            // MatchSideBySideReportLetter
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.discriminationChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion Methods

        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        /// <summary>
        /// The header box label, filled and laid out by the layout service at print time.
        /// </summary>
        private XRLabel xrLabel2;
        private XRLabel languageLabel;
        private XRLabel languageValue;
        /// <summary>
        /// Visible only when FillFields finds a fixed-mode test; its value label is always shown.
        /// </summary>
        private XRLabel intelligibilityLabel;
        private XRLabel intelligibilityValue;
        private XRLabel thresholdValue;
        /// <summary>
        /// The one caption rewritten in FillFields; languageLabel and scoreLabel keep their
        /// resource text.
        /// </summary>
        private XRLabel thresholdLabel;
        private XRLabel scoreValue;
        private XRLabel scoreLabel;
        /// <summary>
        /// Wraps discriminationChart so the Windows Forms chart can render in the Detail band.
        /// </summary>
        private WinControlContainer winControlContainer1;
        private Chart discriminationChart;
    }
}
