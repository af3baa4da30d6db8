/*
 * Builds the A4 detail page for one ASSR test on the report's DevExpress Detail band. The public
 * constructor stores the value converter and hooks OnBeforePrint. At print time that handler
 * checks three entries in ReportParameterSet and passes the ASSR test information to
 * BindTestResultGridData. BindTestResultGridData fills the settings label and, for adaptive tests,
 * the threshold chart, then stacks ear labels, ear tables and a legend below them. Controls
 * created at print time are kept in _addedControls so the next print removes them before adding
 * new ones, and Dispose unhooks the print handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Assr;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;

namespace QuareVel.TestViewer.Assr.WindowsForms.Report
{
    /// <summary>
    /// A4 detail page for one ASSR test; content is built in BeforePrint from the values in
    /// ReportParameterSet.
    /// </summary>
    public class AssrDetailReportA4 : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Assigned only in the public constructor, after the private constructor has already run
        /// InitializeComponent and hooked BeforePrint.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;
        /// <summary>
        /// Set only by a disposing call, so a call with disposing false still reaches base.Dispose
        /// and can be followed by a disposing call.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Holds only controls created at print time. The designer's settings label and chart
        /// container are not in it, so they survive the removal at the start of each run.
        /// </summary>
        private readonly List<XRControl> _addedControls = new List<XRControl>();

        /// <summary>
        /// Registers this page as an A4 ASSR detail page that starts on a new page, selected by the
        /// ASSR test type signature.
        /// </summary>
        [NotNull]
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
                                                                                                    ReportPaperFormat.A4,
                                                                                                    SubReportPageConsumption.HalfPage,
                                                                                                    SubReportContentType.TestDetail, 
                                                                                                    typeof(AssrDetailReportA4),
                                                                                                    AssrTestInformation.TestTypeSignature);


        /// <summary>
        /// The handler is attached after InitializeComponent, so the Detail band and chart fields
        /// exist before any print can reach them.
        /// </summary>
        private AssrDetailReportA4()
        {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// The converter is required; every point list and table is built through it.
        /// </summary>
        public AssrDetailReportA4([NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
            : this()
        {
            // The private constructor has already built the layout and attached the handler when
            // this check throws.
            if (convertFlashToPcDataValueService == null)
            {
                throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
            }
            _convertFlashToPcDataValueService = convertFlashToPcDataValueService;
        }

        protected override void Dispose(bool disposing)
        {
            // Repeat calls return early once a disposing call has run, so the handler is removed
            // only once.
            if (_isDisposed) return;

            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                // InitializeComponent never assigns components, so the null-conditional call keeps
                // this line from throwing.
                components?.Dispose();
                _isDisposed = true;
            }
            // Runs for both values of disposing, unlike the handler removal above.
            base.Dispose(disposing);
        }
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // A missing or mistyped test id or audiology test information skips the page silently.
            if ((ReportParameterSet == null) || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var parameterTestDetailId) || !(parameterTestDetailId is Guid))
            {
                return;
            }
            if ((ReportParameterSet == null) || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var parameterAudiologyTestInformation) || !(parameterAudiologyTestInformation is AudiologyTestInformation))
            {
                return;
            }
            // Unlike the two checks above, a missing test detail information throws instead of
            // returning.
            if ((ReportParameterSet == null) || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var parameterTestDetailInformation) || !(parameterTestDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }
            
            // The test id and the audiology test information are only checked for presence and
            // type and are not used below. The as cast turns an ITestInformation of any other type
            // into null.
            var testInformation = parameterTestDetailInformation as AssrTestInformation;
            // Test information of another test kind leaves the page without results.
            if (testInformation is null) return;
            BindTestResultGridData(testInformation);
        }
        private void BindTestResultGridData(AssrTestInformation testDetail)
        {
            if (testDetail is null)
            {
                return;
            }
            // Remove the controls added by an earlier run so they are not shown twice.
            AssrViewHelper.RemoveAddedControls(Detail, _addedControls);
            // The points are read once into a list, and the settings summary is built from that
            // list.
            var testPoints = testDetail.GetAssrPointList(_convertFlashToPcDataValueService).ToList();
            var testParameterTestInformation = AssrViewHelper.GetTestParameterSummary(testPoints);
            xrLabelTestSettings.Text = testParameterTestInformation;
            // This flag decides two things: whether the chart is filled, and whether the first ear
            // control sits below the chart container or below the settings label.
            var isAdaptiveTest = testDetail.CheckIsAssrAdaptiveTest();

            // The chart is set up before it is filled with threshold data; non-adaptive tests
            // leave it unfilled.
            if (isAdaptiveTest)
            {
                AssrViewHelper.InitializeAssrAdaptiveChart(_assrAdaptiveChart);
                AssrViewHelper.UpdateAssrThresholdChart(testDetail, _assrAdaptiveChart, _convertFlashToPcDataValueService);
            }

            // Assigned in both branches. The legend's vertical position is taken from it after the
            // switch.
            XRControl lastControl;
            switch (testDetail.Ear)
            {
                // Binaural and an unknown ear print both ears, right first, then left; any other
                // ear code prints only the table for that ear.
                case DeviceEarCode.BothEars:
                case null:
                    {
                        var xrRightEarLabel = new XRLabel{Text = CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightEar};
                        // Adaptive tests stack the ear tables below the chart container, other
                        // tests directly below the settings label, each 10 units apart.
                        Detail.AddControlToBand(xrRightEarLabel, isAdaptiveTest ? (XRControl)winControlContainer2 : xrLabelTestSettings, 10);

                        // The report's own Font is passed so the generated table text matches the
                        // rest of the page.
                        var xrRightEarTable = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.RightEar, testDetail, Font, _convertFlashToPcDataValueService);
                        // Keeps each ear table in one piece rather than splitting it across a page
                        // break.
                        xrRightEarTable.KeepTogether = true;
                        Detail.AddControlToBand(xrRightEarTable, xrRightEarLabel, 10);

                        var xrLeftEarLabel = new XRLabel{Text = CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftEar};
                        Detail.AddControlToBand(xrLeftEarLabel, xrRightEarTable, 10);

                        var xrLeftEarTable = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.LeftEar, testDetail, Font, _convertFlashToPcDataValueService);
                        xrLeftEarTable.KeepTogether = true;
                        Detail.AddControlToBand(xrLeftEarTable, xrLeftEarLabel, 10);
                        lastControl = xrLeftEarTable;
                        // All four controls are recorded so the next print removes every one of
                        // them, not only the tables.
                        _addedControls.AddRange(new XRControl[] { xrRightEarLabel, xrRightEarTable, xrLeftEarLabel, xrLeftEarTable });
                        break;
                    }
                default:
                    {
                        // The ear code is passed as it stands, so the table shows only that ear's
                        // results.
                        var xrAssrEarTable = AssrViewHelper.CreateDetailXrTable(testDetail.Ear, testDetail, Font, _convertFlashToPcDataValueService);
                        xrAssrEarTable.KeepTogether = true;
                        Detail.AddControlToBand(xrAssrEarTable, isAdaptiveTest ? (XRControl)winControlContainer2 : xrLabelTestSettings, 10);
                        lastControl = xrAssrEarTable;
                        _addedControls.Add(xrAssrEarTable);
                        break;
                    }
            }
            // reserve legend at the end of report detail
            var xrLegendTable = AssrViewHelper.CreateDetailLegendTableOneRow(Font);
            xrLegendTable.KeepTogether = true;
            // The legend is placed by hand 5 units below the last table, e.g. a table at Y 300
            // with height 120 puts the legend at Y 425.
            xrLegendTable.LocationF = new PointF(100, lastControl.Location.Y  + lastControl.Height + 5);
            // With X at 100 and a fixed width of 500, the legend spans 100 to 600 in report units,
            // whatever the width of the tables above it.
            xrLegendTable.Width = 500; 
            // Added only after its location and width are set, and recorded so the next run
            // removes it as well.
            Detail.AddControlToBand(xrLegendTable);
            _addedControls.Add(xrLegendTable);
        }

        /// <summary>
        /// Must be set before printing. If it is null, the first check in OnBeforePrint returns and
        /// the page keeps only its designer content.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        #region Designer

        private IContainer components;
        private DetailBand EmptyDetails;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private XRControlStyle xrControlStyle1;
        /// <summary>
        /// Hosts the WinForms chart through its WinControl property so the chart can be printed
        /// inside the report band.
        /// </summary>
        private WinControlContainer winControlContainer2;
        private Chart _assrAdaptiveChart;
        private XRLabel xrLabelTestSettings;

        /// <summary>
        /// Sizes, positions and fonts come from the resource file through ApplyResources. The
        /// BeginInit and EndInit pairs bracket the setup of the chart and the report so their
        /// properties are applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            var resources =
                new System.ComponentModel.ComponentResourceManager(typeof(global::QuareVel.TestViewer.Assr.WindowsForms.Report.AssrDetailReportA4));
            var chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLabelTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            _assrAdaptiveChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(_assrAdaptiveChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // EmptyDetails
            // 
            resources.ApplyResources(EmptyDetails, "EmptyDetails");
            EmptyDetails.Name = "EmptyDetails";
            EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            EmptyDetails.StylePriority.UseFont = false;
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
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabelTestSettings,
            winControlContainer2});
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            // 
            // xrLabelTestSettings
            // 
            resources.ApplyResources(xrLabelTestSettings, "xrLabelTestSettings");
            xrLabelTestSettings.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabelTestSettings.Name = "xrLabelTestSettings";
            xrLabelTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelTestSettings.StylePriority.UseBackColor = false;
            xrLabelTestSettings.StylePriority.UseBorders = false;
            xrLabelTestSettings.StylePriority.UseFont = false;
            xrLabelTestSettings.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(winControlContainer2, "winControlContainer2");
            winControlContainer2.Name = "winControlContainer2";
            winControlContainer2.WinControl = _assrAdaptiveChart;
            // 
            // _assrAdaptiveChart
            // 
            chartArea1.Name = "_chartAreaAssrThreshold";
            _assrAdaptiveChart.ChartAreas.Add(chartArea1);
            resources.ApplyResources(_assrAdaptiveChart, "_assrAdaptiveChart");
            _assrAdaptiveChart.Name = "_assrAdaptiveChart";
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // Report
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            Detail,
            TopMargin,
            BottomMargin});
            resources.ApplyResources(this, "$this");
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            xrControlStyle1});
            Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(_assrAdaptiveChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
