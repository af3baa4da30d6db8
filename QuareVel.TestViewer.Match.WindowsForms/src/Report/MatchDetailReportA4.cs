/*
 * Prints the detail page for one match test as a DevExpress report. Construction builds the layout
 * and subscribes OnBeforePrint, and the public constructor also stores a header sub-report and a
 * comment sub-report. Each print pass reads ReportParameterSet. When the entries are present and
 * the detail entry is a MatchTestInformation, the pass writes label texts and has MatchTestViewer
 * draw two charts and a grid into hosted WinForms controls. Dispose unhooks the handler.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Match;
using QuareVel.Infrastructure.Annotations;

// ReSharper disable once CheckNamespace

namespace QuareVel.TestViewer.Match.WindowsForms.Report
{
    /// <summary>
    ///     Report for listing information about an assessement of a single MatchTest in detail..
    /// </summary>
    public class MatchDetailReportA4 : XtraReport,
        UserInterface.Contracts.Reports.IAcceptReportParameterSet
    {
        /// <summary>
        /// Registers this type as a full-page A4 landscape single-test detail report, matched
        /// through the MatchTest type signature.
        /// </summary>
        public static readonly UserInterface.Model.Reports.SubReports.SubReportInformation SubReportInformation =
            new UserInterface.Model.Reports.SubReports.SubReportInformation(
                UserInterface.Model.Reports.ReportPaperFormat.A4,
                UserInterface.Model.Reports.SubReports.SubReportPageConsumption.HalfPage,
                UserInterface.Model.Reports.SubReports.SubReportContentType.TestDetail,
                subReportType: typeof(MatchDetailReportA4),
                MatchTestInformation.TestTypeSignature);

        /// <summary>
        /// Set only by the public constructor, which guarantees it is non-null once that
        /// constructor returns.
        /// </summary>
        private readonly UserInterface.SubReports.WithDevExpress.AudiologyTests.Common
            .CommonTestInformationSubReportA4 _commonTestHeaderReport;

        /// <summary>
        /// Set only by the public constructor, with the same non-null guarantee as the header
        /// sub-report.
        /// </summary>
        private readonly UserInterface.SubReports.WithDevExpress.Comments.TestComments.TestCommentSubReportA4
            _commonCommentReport;

        /// <summary>
        /// Keeps a repeated disposing call from unhooking, disposing or calling base again.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// The caption comes from resources, but FillFields overwrites it with the ThreshLabel
        /// text, so the printed caption depends on the test.
        /// </summary>
        private XRLabel thresholdLabel;
        /// <summary>
        /// Receives the correct-of-total text on each filled print pass.
        /// </summary>
        private XRLabel scoreValue;
        /// <summary>
        /// Its caption comes only from resources and is never written at print time.
        /// </summary>
        private XRLabel scoreLabel;
        private XRLabel thresholdValue;

        #region c'tor

        /// <summary>
        /// The public constructor chains here, so BeforePrint is subscribed exactly once per
        /// instance.
        /// </summary>
        private MatchDetailReportA4()
        {
            // This must run before any print pass, because OnBeforePrint writes into the controls
            // created here.
            InitializeComponent();

            // Dispose removes this same handler.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        ///     ctor
        /// </summary>
        /// <param name="commonTestHeaderReport"></param>
        /// <param name="commentsReport"></param>
        public MatchDetailReportA4([NotNull] UserInterface.SubReports.WithDevExpress.AudiologyTests.Common
                .CommonTestInformationSubReportA4 commonTestHeaderReport,
            [NotNull] UserInterface.SubReports.WithDevExpress.Comments.TestComments.TestCommentSubReportA4 commentsReport) : this()
        {
            // Both sub-reports are required; a null argument throws before either field is
            // assigned.
            if (commonTestHeaderReport == null)
            {
                throw new ArgumentNullException(nameof(commonTestHeaderReport));
            }

            if (commentsReport == null)
            {
                throw new ArgumentNullException(nameof(commentsReport));
            }

            // Runs only after both null checks pass, so neither field is ever left half-set.
            _commonTestHeaderReport = commonTestHeaderReport;
            _commonCommentReport = commentsReport;
        }

        #endregion

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // _isDisposed is set only on the disposing path, so a call from the finalizer path
            // does not block a later explicit Dispose from unhooking the handler and disposing
            // components.
            if (_isDisposed)
            {
                // A second disposing call ends here without reaching base.Dispose.
                return;
            }

            if (disposing)
            {
                // Mirrors the subscription made in the private constructor.
                BeforePrint -= OnBeforePrint;

                // InitializeComponent never assigns components, so the null-conditional keeps this
                // from throwing.
                components?.Dispose();

                _isDisposed = true;
            }

            // Runs on both the disposing and the finalizer path.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on every print pass and reads ReportParameterSet again each time, so changing the
        /// set between prints changes the output.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // Fields are filled only when the parameter set carries both a Guid test id and an
            // AudiologyTestInformation; otherwise labels, charts and table keep their designer
            // values.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailId, out var selectedTestIdObject) ||
                !(selectedTestIdObject is Guid))
            {
                return;
            }

            // The AudiologyTestInformation value is only type-checked here and is not read any
            // further.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterAudiologyTestInformation, out var paramValue) ||
                !(paramValue is AudiologyTestInformation))
            {
                return;
            }

            // Unlike the two checks above, which only leave the report unfilled, a missing or
            // non-ITestInformation detail entry throws and stops the print pass.
            if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(QuareVel.Signatures.ReportParameterTestDetailInformation, out var testDetailInformation) || !(testDetailInformation is ITestInformation))
            {
                // The exception type is ArgumentNullException even when the entry is present but
                // has the wrong type.
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Detail information of another test type is skipped without an error, so the page
            // prints with designer defaults.
            if (!(testDetailInformation is MatchTestInformation matchTestInformation))
            {
                return;
            }

            // Each call writes into a control created by InitializeComponent, so none of them
            // allocates a new control.
            FillFields(matchTestInformation);
            MatchTestViewer.GenerateProgressChart(matchTestInformation, progrChart);
            // A fixed font size of 9 is passed for this chart only; the progress chart call gets
            // no font size.
            MatchTestViewer.GeneratePsychometricFunctionChart(matchTestInformation, psychChart, fontSize: 9);
            MatchTestViewer.GenerateInfoTable(matchTestInformation, itemTable);
        }

        /// <summary>
        /// Called only from OnBeforePrint, after the type checks have passed.
        /// </summary>
        private void FillFields(MatchTestInformation testInformation)
        {
            if (testInformation == null)
            {
                // Leaves every label unchanged.
                return;
            }
            
            // Only the caption label is toggled; intelligibilityValue is written in every mode and
            // is not hidden here.
            if (testInformation.IsFixedModeTest)
            {
                // For example, a fixed-mode test prints the intelligibility caption next to its
                // value.
                intelligibility.Visible = true;
            }
            else
            {
                // In this mode intelligibilityValue still receives formatter text, but it prints
                // without its caption.
                intelligibility.Visible = false;
            }

            // All four texts come from one formatter, and only the MatchTextMode argument differs.
            languageValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation,
                MatchTestViewer.MatchTextMode.Language);
            thresholdLabel.Text = MatchTestViewer.GenerateFormatedResultText(testInformation,
                MatchTestViewer.MatchTextMode.ThreshLabel);
            thresholdValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation,
                MatchTestViewer.MatchTextMode.Threshold);
            intelligibilityValue.Text = MatchTestViewer.GenerateFormatedResultText(testInformation,
                MatchTestViewer.MatchTextMode.Intelligibility);
            // Shows raw counts rather than a percentage, e.g. 18 correct of 20 prints "18 / 20".
            scoreValue.Text = $"{testInformation.CorrectItems} / {testInformation.TotalItems}";
        }

        /// <inheritdoc />
        public UserInterface.Model.Reports.ReportParameterSet ReportParameterSet { get; set; }

        #region winforms-designer unfriendly code

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// InitializeComponent never assigns this field, which is why Dispose null-checks it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private XRLabel intelligibility;
        private XRLabel intelligibilityValue;
        private XRLabel languageLabel;
        private XRLabel languageValue;
        /// <summary>
        /// A WinControlContainer lets a WinForms control print inside the Detail band. Container 1
        /// hosts progrChart, container 2 hosts psychChart and container 3 hosts itemTable.
        /// </summary>
        private WinControlContainer winControlContainer2;
        private Chart psychChart;
        private WinControlContainer winControlContainer1;
        private Chart progrChart;
        private WinControlContainer winControlContainer3;
        /// <summary>
        /// Alternate rows get a light grey background and the columns fill the width.
        /// GenerateInfoTable fills the rows at print time.
        /// </summary>
        private System.Windows.Forms.DataGridView itemTable;
        /// <summary>
        /// Its position in the Detail band comes from resources. Content placed after it starts on
        /// a new page.
        /// </summary>
        private XRPageBreak xrPageBreak1;

        /// <summary>
        /// Positions, sizes and captions come from the resource file; BeginInit and EndInit bracket
        /// the grid, both charts and the report so their settings are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::QuareVel.TestViewer.Match.WindowsForms.Report.MatchDetailReportA4));
            var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            var chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            var legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            var series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            var chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            var legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            var series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdValue = new DevExpress.XtraReports.UI.XRLabel();
            this.thresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPageBreak1 = new DevExpress.XtraReports.UI.XRPageBreak();
            this.winControlContainer3 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.itemTable = new System.Windows.Forms.DataGridView();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.psychChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.progrChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.intelligibility = new DevExpress.XtraReports.UI.XRLabel();
            this.intelligibilityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.languageLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.languageValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.itemTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.psychChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progrChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UsePadding = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UseFont = false;
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // thresholdValue
            // 
            resources.ApplyResources(this.thresholdValue, "thresholdValue");
            this.thresholdValue.Name = "thresholdValue";
            this.thresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdValue.StylePriority.UsePadding = false;
            // 
            // thresholdLabel
            // 
            resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
            this.thresholdLabel.Name = "thresholdLabel";
            this.thresholdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdLabel.StylePriority.UseFont = false;
            this.thresholdLabel.StylePriority.UsePadding = false;
            this.thresholdLabel.StylePriority.UseTextAlignment = false;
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
            this.xrPageBreak1,
            this.winControlContainer3,
            this.winControlContainer2,
            this.winControlContainer1,
            this.intelligibility,
            this.intelligibilityValue,
            this.languageLabel,
            this.languageValue,
            this.scoreValue,
            this.scoreLabel,
            this.thresholdValue,
            this.thresholdLabel});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            // 
            // xrPageBreak1
            // 
            resources.ApplyResources(this.xrPageBreak1, "xrPageBreak1");
            this.xrPageBreak1.Name = "xrPageBreak1";
            // 
            // winControlContainer3
            // 
            resources.ApplyResources(this.winControlContainer3, "winControlContainer3");
            this.winControlContainer3.Name = "winControlContainer3";
            this.winControlContainer3.WinControl = this.itemTable;
            // 
            // itemTable
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.itemTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.itemTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.itemTable.BackgroundColor = System.Drawing.SystemColors.Control;
            this.itemTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.itemTable, "itemTable");
            this.itemTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.itemTable.Name = "itemTable";
            this.itemTable.RowHeadersVisible = false;
            this.itemTable.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.psychChart;
            // 
            // psychChart
            // 
            chartArea1.Name = "ChartArea1";
            this.psychChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.psychChart.Legends.Add(legend1);
            resources.ApplyResources(this.psychChart, "psychChart");
            this.psychChart.Name = "psychChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.psychChart.Series.Add(series1);
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.progrChart;
            // 
            // progrChart
            // 
            chartArea2.Name = "ChartArea1";
            this.progrChart.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.progrChart.Legends.Add(legend2);
            resources.ApplyResources(this.progrChart, "progrChart");
            this.progrChart.Name = "progrChart";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.progrChart.Series.Add(series2);
            // 
            // intelligibility
            // 
            resources.ApplyResources(this.intelligibility, "intelligibility");
            this.intelligibility.Name = "intelligibility";
            this.intelligibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibility.StylePriority.UseFont = false;
            this.intelligibility.StylePriority.UsePadding = false;
            this.intelligibility.StylePriority.UseTextAlignment = false;
            // 
            // intelligibilityValue
            // 
            resources.ApplyResources(this.intelligibilityValue, "intelligibilityValue");
            this.intelligibilityValue.Name = "intelligibilityValue";
            this.intelligibilityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.intelligibilityValue.StylePriority.UsePadding = false;
            // 
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.languageLabel.StylePriority.UseFont = false;
            this.languageLabel.StylePriority.UsePadding = false;
            this.languageLabel.StylePriority.UseTextAlignment = false;
            // 
            // languageValue
            // 
            resources.ApplyResources(this.languageValue, "languageValue");
            this.languageValue.Name = "languageValue";
            this.languageValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.languageValue.StylePriority.UsePadding = false;
            // 
            // MatchDetailReportA4
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.itemTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.psychChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progrChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
