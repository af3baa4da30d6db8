/*
 * Defines a Letter-format test-detail subreport for speech tests. The static SubReportInformation
 * describes it by paper format, page consumption, content type, report type and test type
 * signature. The constructor builds a fixed layout: labels plus a chart and a grid, which are
 * Windows Forms controls hosted in containers inside the Detail band. Content is filled only when
 * printing starts. OnBeforePrint checks ReportParameterSet for a Guid detail id and the test
 * information, then CreateGraph fills the labels through UstViewerHelper and draws the chart and
 * grid through UstTestViewer. ReportParameterSet therefore has to be assigned before printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Ust;
using QuareVel;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.AudiologyTestManagement.Model;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Reports.DevExpress;

namespace QuareVel.TestViewer.Ust.WindowsForms.Report
{
    /// <summary>
    /// Letter page for one speech test. It fills the labels, draws the chart and fills the grid
    /// when printing starts.
    /// </summary>
    public class UstDetailReportLetter : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Create testViewer Sub Report Information
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.Letter,
            SubReportPageConsumption.HalfPage,
            SubReportContentType.TestDetail,
            typeof(UstDetailReportLetter),
            UstTestInformation.TestTypeSignature);

        bool _isDisposed;

        private IContainer components;
        private DetailBand EmptyDetails;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel ustResultGraphLabel;
        /// <summary>
        /// Hosts ustResultChart so the report can print the chart.
        /// </summary>
        private WinControlContainer winControlContainer1;
        private Chart ustResultChart;
        private DetailBand Detail;
        /// <summary>
        /// Hosts gridControl1, whose main view is gridView1, so the result grid prints inside the
        /// Detail band.
        /// </summary>
        private WinControlContainer winControlContainer2;
        private GridControl gridControl1;
        private GridView gridView1;
        /// <summary>
        /// Three label/value pairs. CreateGraph writes the values for every speech test and
        /// replaces the label captions for NVA and Freiburger tests.
        /// </summary>
        private XRLabel speachThresholdValue;
        private XRLabel speechThresholdLabel;
        private XRLabel VoiceHearingValue;
        private XRLabel VoiceHearingLabel;
        private XRLabel WordUnderstandingValue;
        private XRLabel WordUnderstandingLabel;

        public UstDetailReportLetter()
        {
            // Creates every control and band that CreateGraph later writes to. Texts and positions
            // come from the resource file, keyed by each control's name.
            InitializeComponent();

            // Content is filled only at print time from ReportParameterSet; Dispose removes this
            // handler.
            BeforePrint += OnBeforePrint;
        }

        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless. The flag is set only on the disposing path.
            if (_isDisposed) return;

            if (disposing)
            {
                // -- Unsubscribe from events --
                BeforePrint -= OnBeforePrint;

                // InitializeComponent never assigns components, so it is null here and the
                // null-conditional call does nothing.
                components?.Dispose();
                _isDisposed = true;
            }

            // Runs on the first call whether or not disposing is true. Repeat calls after a
            // disposing call return early above.
            base.Dispose(disposing);
        }

        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // Without a Guid detail id, the page prints with its design-time texts and no data.
            if (
                ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var rawDetailTypeId)
                || !(rawDetailTypeId is Guid))
                return; // cannot do anything without knowing the detail type id

            // Once an id is present, missing or wrong-typed test information is an error rather
            // than a silent skip.
            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation,
                    out var rawTestDetailInformation)
                || !(rawTestDetailInformation is ITestInformation))
                throw new ArgumentNullException("TestDetailInformation");

            // Other ITestInformation types are accepted but leave the page unfilled.
            var ustTestInformation = rawTestDetailInformation as UstTestInformation;
            if (ustTestInformation == null)
                return;

            CreateGraph(ustTestInformation);
        }

        /// <summary>
        /// Writes the generic values, draws the chart, lets the NVA and then the Freiburger
        /// overrides replace captions and values, and fills the grid last.
        /// </summary>
        private void CreateGraph(UstTestInformation ustTestInformation)
        {
            // OnBeforePrint already passes only non-null values, so this guard matters only for
            // other callers.
            if (ustTestInformation == null)
                return;  // do nothing


            // Generic values are set first. The NVA and Freiburger blocks below overwrite the
            // labels and replace the two values with the maximum score and its level, so they must
            // stay after these lines.
            speachThresholdValue.Text = UstViewerHelper.SetThresholdText(ustTestInformation);
            // A null level leaves the value blank, and a level of -100 prints as "--". Any other
            // level is formatted with the common unit format and the dB text.
            VoiceHearingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.VoiceHearingLevel);
            WordUnderstandingValue.Text =
                UstViewerHelper.GetLevelTextWithDb(ustTestInformation.WordUnderstandingLevel);

            // The chart uses the same test data regardless of category; only the label texts
            // change afterwards.
            UstTestViewer.DrawUstChart(ustResultChart, ustTestInformation, false);

            // check if this is the new UST test (added NVA Spraak test)
            if (ustTestInformation.TestCategory == SpeechTestCategories.ust_dutch_nva_test)
            {
                // update general display labels
                ustResultGraphLabel.Text = UstViewerHelper.ustNvaTestName;
                // Captions come from the helper's fixed Dutch strings, not from resources, so they
                // don't follow the report's localization.
                speechThresholdLabel.Text = UstViewerHelper.ustNvaThresh;
                VoiceHearingLabel.Text = UstViewerHelper.ustNvaMaxScore;
                WordUnderstandingLabel.Text = UstViewerHelper.ustNvaDbOpt;
                // calculate max. score
                string maxScore, maxScoreSNR;
                // Converts each fixed-level entry that has items into a whole percentage and picks
                // the highest. The reported level is the speech level, or speech minus noise when
                // masking is on. GetMaxScore throws if the correct-items list is empty.
                UstViewerHelper.GetMaxScore(ustTestInformation, out maxScore, out maxScoreSNR);
                VoiceHearingValue.Text = maxScore;
                WordUnderstandingValue.Text = maxScoreSNR;
            }

            // check if this is an old Freiburger test, which need to be updated
            if (UstViewerHelper.isFreiburger(ustTestInformation.TestName))
            {
                // update general display labels
                ustResultGraphLabel.Text = UstViewerHelper.ustFbgTestName;
                // The NVA and Freiburger checks are not exclusive. If both match, this block runs
                // last and its texts win.
                speechThresholdLabel.Text = UstViewerHelper.ustFbgThresh;
                // Fixed German captions replace the generic or NVA ones.
                VoiceHearingLabel.Text = UstViewerHelper.ustFbgMaxScore;
                WordUnderstandingLabel.Text = UstViewerHelper.ustFbgDbOpt;
                // calculate max. score
                string maxScore, maxScoreSNR;
                UstViewerHelper.GetMaxScore(ustTestInformation, out maxScore, out maxScoreSNR);
                VoiceHearingValue.Text = maxScore;
                WordUnderstandingValue.Text = maxScoreSNR;
            }

            // The grid is filled last, after the chart and labels.
            UstTestViewer.PopulateResultGrid(gridView1, gridControl1, ustTestInformation);
        }

        /// <summary>
        /// Must be set before printing. OnBeforePrint reads the detail id and test information from
        /// it.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Builds the report layout. BeginInit and EndInit bracket the chart, grid and report setup
        /// so their settings apply together. Only Detail, TopMargin and BottomMargin are added to
        /// Bands, so those are the bands that print.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(UstDetailReportLetter));
            EmptyDetails = new DetailBand();
            ustResultGraphLabel = new XRLabel();
            winControlContainer1 = new WinControlContainer();
            ustResultChart = new Chart();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Detail = new DetailBand();
            WordUnderstandingValue = new XRLabel();
            WordUnderstandingLabel = new XRLabel();
            VoiceHearingValue = new XRLabel();
            VoiceHearingLabel = new XRLabel();
            speachThresholdValue = new XRLabel();
            speechThresholdLabel = new XRLabel();
            winControlContainer2 = new WinControlContainer();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            ((ISupportInitialize)ustResultChart).BeginInit();
            ((ISupportInitialize)gridControl1).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            //
            // EmptyDetails
            //
            EmptyDetails.Expanded = false;
            resources.ApplyResources(EmptyDetails, "EmptyDetails");
            EmptyDetails.Name = "EmptyDetails";
            EmptyDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            EmptyDetails.StylePriority.UseFont = false;
            //
            // ustResultGraphLabel
            //
            resources.ApplyResources(ustResultGraphLabel, "ustResultGraphLabel");
            ustResultGraphLabel.Name = "ustResultGraphLabel";
            ustResultGraphLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            ustResultGraphLabel.StylePriority.UseBackColor = false;
            ustResultGraphLabel.StylePriority.UseFont = false;
            ustResultGraphLabel.StylePriority.UseTextAlignment = false;
            //
            // winControlContainer1
            //
            resources.ApplyResources(winControlContainer1, "winControlContainer1");
            winControlContainer1.Name = "winControlContainer1";
            winControlContainer1.WinControl = ustResultChart;
            //
            // ustResultChart
            //
            ustResultChart.BorderlineColor = Color.LightGray;
            ustResultChart.BorderlineDashStyle = ChartDashStyle.Solid;
            ustResultChart.BorderlineWidth = 2;
            ustResultChart.BorderSkin.BackColor = Color.LightGray;
            ustResultChart.BorderSkin.BorderWidth = 2;
            resources.ApplyResources(ustResultChart, "ustResultChart");
            ustResultChart.Name = "ustResultChart";
            //
            // TopMargin
            //
            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";
            //
            // BottomMargin
            //
            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";
            //
            // Detail
            //
            Detail.Controls.AddRange(new XRControl[]
            {
                WordUnderstandingValue,
                WordUnderstandingLabel,
                VoiceHearingValue,
                VoiceHearingLabel,
                speachThresholdValue,
                speechThresholdLabel,
                winControlContainer2,
                ustResultGraphLabel,
                winControlContainer1
            });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.StylePriority.UseFont = false;
            //
            // WordUnderstandingValue
            //
            resources.ApplyResources(WordUnderstandingValue, "WordUnderstandingValue");
            WordUnderstandingValue.Name = "WordUnderstandingValue";
            WordUnderstandingValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            WordUnderstandingValue.StylePriority.UseFont = false;
            //
            // WordUnderstandingLabel
            //
            resources.ApplyResources(WordUnderstandingLabel, "WordUnderstandingLabel");
            WordUnderstandingLabel.Name = "WordUnderstandingLabel";
            WordUnderstandingLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            WordUnderstandingLabel.StylePriority.UseFont = false;
            //
            // VoiceHearingValue
            //
            resources.ApplyResources(VoiceHearingValue, "VoiceHearingValue");
            VoiceHearingValue.Name = "VoiceHearingValue";
            VoiceHearingValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            VoiceHearingValue.StylePriority.UseFont = false;
            //
            // VoiceHearingLabel
            //
            resources.ApplyResources(VoiceHearingLabel, "VoiceHearingLabel");
            VoiceHearingLabel.Name = "VoiceHearingLabel";
            VoiceHearingLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            VoiceHearingLabel.StylePriority.UseFont = false;
            //
            // speachThresholdValue
            //
            resources.ApplyResources(speachThresholdValue, "speachThresholdValue");
            speachThresholdValue.Name = "speachThresholdValue";
            speachThresholdValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            speachThresholdValue.StylePriority.UseFont = false;
            //
            // speechThresholdLabel
            //
            resources.ApplyResources(speechThresholdLabel, "speechThresholdLabel");
            speechThresholdLabel.Name = "speechThresholdLabel";
            speechThresholdLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            speechThresholdLabel.StylePriority.UseFont = false;
            //
            // winControlContainer2
            //
            resources.ApplyResources(winControlContainer2, "winControlContainer2");
            winControlContainer2.Name = "winControlContainer2";
            winControlContainer2.WinControl = gridControl1;
            //
            // gridControl1
            //
            resources.ApplyResources(gridControl1, "gridControl1");
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            //
            // gridView1
            //
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsPrint.AutoWidth = false;
            //
            // UstDetailReportLetter
            //
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((ISupportInitialize)ustResultChart).EndInit();
            ((ISupportInitialize)gridControl1).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
