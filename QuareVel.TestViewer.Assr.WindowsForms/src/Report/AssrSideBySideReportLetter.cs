/*
 * Builds a Letter-size DevExpress report for one ASSR test and places the right and left ear
 * results side by side. The constructor creates the designer layout and attaches the BeforePrint
 * handler. That handler reads the caller's ReportParameterSet, checks it, and rebuilds the dynamic
 * content: header labels, the shared test-settings text, the adaptive threshold charts, one detail
 * table per ear and an optional legend. Each created table is stored in _addedControls, and the
 * next print run removes those tables first. The static SubReportInformation describes this report
 * by paper format, page use, content type and ASSR test type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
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
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using static QuareVel.Signatures;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;

namespace QuareVel.TestViewer.Assr.WindowsForms.Report
{
    public class AssrSideBySideReportLetter : XtraReport, IAcceptReportParameterSet
    {
        #region Private Fields

        /// <summary>
        /// Fills both header labels from the audiology and ASSR test information.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        /// <summary>
        /// Passed on to every point, chart and table helper so they can convert the test's stored
        /// values.
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;

        /// <summary>
        /// Lets Dispose run only once; it is set only on the disposing path.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Detail tables and the legend created by OnBeforePrint. They are passed to
        /// RemoveAddedControls at the start of each run so a reprint does not show them twice.
        /// </summary>
        private readonly List<XRControl> _addedControls = new List<XRControl>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="AssrSideBySideReportLetter" /> class.
        /// </summary>
        private AssrSideBySideReportLetter()
        {
            // The designer controls must exist before the handler that changes them is attached.
            InitializeComponent();

            // Subscribed once per instance and removed again in Dispose.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="AssrSideBySideReportLetter" /> class.
        ///     Legt eine neue Instanz der Klasse <see cref="AssrSideBySideReportLetter" /> an.
        /// </summary>
        /// <param name="sideBySideReportLayoutService">The side by side report layout service.</param>
        /// <param name="convertFlashToPcDataValueService">The convert flash to pc data value service.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     Thrown when an invalid <paramref name="sideBySideReportLayoutService"/>, <paramref name="convertFlashToPcDataValueService" /> argument is set.
        /// </exception>
        public AssrSideBySideReportLetter
            ([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService,
             [NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
            : this()
        {
            // The private constructor has already run through this(), so the layout exists even
            // when these checks throw.
            if (sideBySideReportLayoutService == null)
            {
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            }

            if (convertFlashToPcDataValueService == null)
            {
                throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
            }

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
            _convertFlashToPcDataValueService = convertFlashToPcDataValueService;
        }

        #endregion

        #region Other Properties

        /// <summary>
        /// Must be set before printing. While it is null, OnBeforePrint returns at once and the
        /// report prints only the designer layout.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion

        #region Eventhandler

        /// <summary>
        ///     Handles the <see cref="BeforePrint" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PrintEventArgs" /> instance containing the event data.</param>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            #region Check required parameters

            // TestId is required
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(ReportParameterTestDetailId, out var testId)
                || !(testId is Guid))
            {
                // A missing test id, or one that is not a Guid, quietly skips filling the report;
                // the value is only checked and not used later.
                return;
            }

            // Check AudiologyTestInformation
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(ReportParameterAudiologyTestInformation, out var audiologyTestInformation)
                || !(audiologyTestInformation is AudiologyTestInformation))
            {
                // A missing or wrongly typed AudiologyTestInformation also skips the report
                // quietly.
                return;
            }

            // Check is type known
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(ReportParameterTestDetailInformation, out var testInformation)
                || !(testInformation is ITestInformation))
            {
                // Unlike the two checks above, missing or non-ITestInformation detail information
                // throws, with the parameter key as its name.
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Detail information of another test type passes the check above, but here it ends the
            // run without output.
            var assrTestInformation = testInformation as AssrTestInformation;
            if (assrTestInformation == null)
            {
                return;
            }

            #endregion

            // Remove the controls added by an earlier run so they are not shown twice.
            AssrViewHelper.RemoveAddedControls(Detail, _addedControls);

            // Both headers get the same content; labelHeader2 is taken off again later when only
            // one ear was tested.
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(labelHeader, (AudiologyTestInformation)audiologyTestInformation, assrTestInformation);
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(labelHeader2, (AudiologyTestInformation)audiologyTestInformation, assrTestInformation);

            // The summary is built once from all points of the test, and both settings labels show
            // the same text.
            var parameterSetting = AssrViewHelper
                .GetTestParameterSummary(assrTestInformation.GetAssrPointList(_convertFlashToPcDataValueService).ToList());
            xrRightEarTestSettings.Text = parameterSetting;
            xrLeftEarTestSettings.Text = xrRightEarTestSettings.Text;

            // For a non-adaptive test, both chart containers are removed and the band is set to
            // 50. The tables below then use the settings labels as their reference control.
            if (!AssrTestInformationExtension.CheckIsAssrAdaptiveTest(assrTestInformation))
            {
                Detail.RemoveControlFromBand(assrAdaptiveChartContainer);
                Detail.RemoveControlFromBand(assrAdaptiveChartContainer2);

                Detail.Height = 50;
            }

            // One ear or two ear report
            if (AssrTestInformationExtension.CheckIsAssrAdaptiveTest(assrTestInformation))
            {
                // In an adaptive test the first chart is always used: it shows the right ear, or
                // the only ear.
                AssrViewHelper.InitializeAssrAdaptiveChart(_assrAdaptiveChart);

                // With both ears, each chart is filtered to one ear: right in the first, left in
                // the second.
                if (assrTestInformation.Ear == DeviceEarCode.BothEars)
                {
                    AssrViewHelper.InitializeAssrAdaptiveChart(_assrAdaptiveChart2);
                    AssrViewHelper.UpdateAssrThresholdChart(
                        assrTestInformation, _assrAdaptiveChart, _convertFlashToPcDataValueService,
                        DeviceEarCode.RightEar);
                    AssrViewHelper.UpdateAssrThresholdChart(
                        assrTestInformation, _assrAdaptiveChart2, _convertFlashToPcDataValueService,
                        DeviceEarCode.LeftEar);
                }
                else
                {
                    // With a single ear, the chart receives DeviceEarCode.BothEars so that all points
                    // of the test land in the one remaining chart. The unused right-hand chart and
                    // header are removed.
                    Detail.RemoveControlFromBand(assrAdaptiveChartContainer2);
                    Detail.RemoveControlFromBand(labelHeader2);

                    AssrViewHelper.UpdateAssrThresholdChart(
                        assrTestInformation, _assrAdaptiveChart, _convertFlashToPcDataValueService,
                        DeviceEarCode.BothEars);
                }
            }

            // Check which ear 
            if (assrTestInformation.Ear == DeviceEarCode.BothEars)
            {
                // AddControlToBand takes a reference control. It is the settings label of the same
                // side when there is no chart, and that side's chart container in an adaptive
                // test.
                var assrDetailTable = AssrViewHelper.CreateDetailXrTable(
                    DeviceEarCode.RightEar,
                    assrTestInformation,
                    Font,
                    _convertFlashToPcDataValueService);
                Detail.AddControlToBand(
                    assrDetailTable,
                    !AssrTestInformationExtension.CheckIsAssrAdaptiveTest(assrTestInformation)
                        ? xrRightEarTestSettings
                        : (XRControl)assrAdaptiveChartContainer);
                // Kept so the next print run removes this table before adding a new one.
                _addedControls.Add(assrDetailTable);

                assrDetailTable = AssrViewHelper.CreateDetailXrTable(
                    DeviceEarCode.LeftEar,
                    assrTestInformation,
                    Font,
                    _convertFlashToPcDataValueService);
                Detail.AddControlToBand(
                    assrDetailTable,
                    !AssrTestInformationExtension.CheckIsAssrAdaptiveTest(assrTestInformation)
                        ? xrLeftEarTestSettings
                        : (XRControl)assrAdaptiveChartContainer2);
                _addedControls.Add(assrDetailTable);
            }
            else
            {
                // Single-ear layout: the second header and the left settings label go away. The
                // table is built for the test's own ear but is placed in the first column. A
                // left-ear-only test therefore still fills the right-hand column's position.
                Detail.RemoveControlFromBand(labelHeader2);
                Detail.RemoveControlFromBand(xrLeftEarTestSettings);

                var assrDetailTable = AssrViewHelper.CreateDetailXrTable(
                    assrTestInformation.Ear,
                    assrTestInformation,
                    Font,
                    _convertFlashToPcDataValueService);

                Detail.AddControlToBand(
                    assrDetailTable,
                    !AssrTestInformationExtension.CheckIsAssrAdaptiveTest(assrTestInformation)
                        ? xrRightEarTestSettings
                        : (XRControl)assrAdaptiveChartContainer);
                _addedControls.Add(assrDetailTable);
            }

            // Print legend if necessary
            if (ReportParameterSet.TryGetSimpleValue<bool>(ReportParameterPrintLegend, out var printLegend)
                && printLegend)
            {
                var legendTable = AssrViewHelper.CreateDetailLegendTable(Font);
                // Added without a reference control, and tracked like the tables so a reprint does
                // not duplicate it.
                this.AddControlToDetailBand(legendTable);
                _addedControls.Add(legendTable);
            }
        }

        #endregion

        /// <summary>
        ///     Releases the unmanaged resources used by the report and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     true to release both managed and unmanaged resources; false to release only unmanaged
        ///     resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here once a disposing call has finished.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Detaching the handler stops any later BeforePrint from touching controls that
                // are being released.
                BeforePrint -= OnBeforePrint;

                // InitializeComponent never assigns components, so the null check keeps this line
                // from throwing.
                components?.Dispose();

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        #region Description of report layout

        /// <summary>
        /// Registers this report as a full-page Letter test-detail layout for the ASSR test type
        /// signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation
            = new SubReportInformation(
                ReportPaperFormat.Letter,
                SubReportPageConsumption.FullPage,
                SubReportContentType.TestDetail,
                typeof(AssrSideBySideReportLetter),
                AssrTestInformation.TestTypeSignature);

        #endregion

        /// <summary>
        /// Creates the designer layout: sizes, positions and texts come from the resource file
        /// through ApplyResources. Each Chart is wrapped in a WinControlContainer and gets its own
        /// chart area named _chartAreaAssrThreshold. The BeginInit/EndInit pairs delay
        /// initialisation of both charts and the report until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AssrSideBySideReportLetter));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            labelHeader2 = new DevExpress.XtraReports.UI.XRLabel();
            assrAdaptiveChartContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            _assrAdaptiveChart2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            labelHeader = new DevExpress.XtraReports.UI.XRLabel();
            assrAdaptiveChartContainer = new DevExpress.XtraReports.UI.WinControlContainer();
            _assrAdaptiveChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLeftEarTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            xrRightEarTestSettings = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(_assrAdaptiveChart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_assrAdaptiveChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // EmptyDetails
            //
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            //
            // xrControlStyle1
            //
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            //
            // labelHeader2
            //
            resources.ApplyResources(this.labelHeader2, "labelHeader2");
            this.labelHeader2.KeepTogether = true;
            this.labelHeader2.Name = "labelHeader2";
            this.labelHeader2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelHeader2.StylePriority.UseBackColor = false;
            this.labelHeader2.StylePriority.UseFont = false;
            this.labelHeader2.StylePriority.UseTextAlignment = false;
            //
            // assrAdaptiveChartContainer2
            //
            resources.ApplyResources(this.assrAdaptiveChartContainer2, "assrAdaptiveChartContainer2");
            this.assrAdaptiveChartContainer2.Name = "assrAdaptiveChartContainer2";
            this.assrAdaptiveChartContainer2.WinControl = this._assrAdaptiveChart2;
            //
            // _assrAdaptiveChart2
            //
            chartArea3.Name = "_chartAreaAssrThreshold";
            this._assrAdaptiveChart2.ChartAreas.Add(chartArea3);
            resources.ApplyResources(this._assrAdaptiveChart2, "_assrAdaptiveChart2");
            this._assrAdaptiveChart2.Name = "_assrAdaptiveChart2";
            //
            // labelHeader
            //
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.KeepTogether = true;
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelHeader.StylePriority.UseBackColor = false;
            this.labelHeader.StylePriority.UseFont = false;
            this.labelHeader.StylePriority.UseTextAlignment = false;
            //
            // assrAdaptiveChartContainer
            //
            resources.ApplyResources(this.assrAdaptiveChartContainer, "assrAdaptiveChartContainer");
            this.assrAdaptiveChartContainer.Name = "assrAdaptiveChartContainer";
            this.assrAdaptiveChartContainer.WinControl = this._assrAdaptiveChart;
            //
            // _assrAdaptiveChart
            //
            chartArea4.Name = "_chartAreaAssrThreshold";
            this._assrAdaptiveChart.ChartAreas.Add(chartArea4);
            resources.ApplyResources(this._assrAdaptiveChart, "_assrAdaptiveChart");
            this._assrAdaptiveChart.Name = "_assrAdaptiveChart";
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
            this.xrLeftEarTestSettings,
            this.xrRightEarTestSettings,
            this.assrAdaptiveChartContainer,
            this.labelHeader2,
            this.labelHeader,
            this.assrAdaptiveChartContainer2});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.KeepTogetherWithDetailReports = true;
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            //
            // xrLeftEarTestSettings
            //
            resources.ApplyResources(this.xrLeftEarTestSettings, "xrLeftEarTestSettings");
            this.xrLeftEarTestSettings.KeepTogether = true;
            this.xrLeftEarTestSettings.Name = "xrLeftEarTestSettings";
            this.xrLeftEarTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLeftEarTestSettings.StylePriority.UseBackColor = false;
            this.xrLeftEarTestSettings.StylePriority.UseFont = false;
            this.xrLeftEarTestSettings.StylePriority.UseTextAlignment = false;
            //
            // xrRightEarTestSettings
            //
            resources.ApplyResources(this.xrRightEarTestSettings, "xrRightEarTestSettings");
            this.xrRightEarTestSettings.KeepTogether = true;
            this.xrRightEarTestSettings.Name = "xrRightEarTestSettings";
            this.xrRightEarTestSettings.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrRightEarTestSettings.StylePriority.UseBackColor = false;
            this.xrRightEarTestSettings.StylePriority.UseFont = false;
            this.xrRightEarTestSettings.StylePriority.UseTextAlignment = false;
            //
            // AssrSideBySideReportLetter
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(_assrAdaptiveChart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_assrAdaptiveChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #region Window Controls

        private IContainer components;

        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.WinControlContainer assrAdaptiveChartContainer;
        /// <summary>
        /// A WinForms chart inside assrAdaptiveChartContainer. AssrViewHelper configures it and
        /// fills it at print time.
        /// </summary>
        private Chart _assrAdaptiveChart;
        private DevExpress.XtraReports.UI.XRLabel labelHeader;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private WinControlContainer assrAdaptiveChartContainer2;
        /// <summary>
        /// Second chart, filled only for both-ear adaptive tests; otherwise its container is
        /// removed.
        /// </summary>
        private Chart _assrAdaptiveChart2;
        private XRLabel labelHeader2;
        private XRLabel xrRightEarTestSettings;
        private XRLabel xrLeftEarTestSettings;

        #endregion
    }
}
