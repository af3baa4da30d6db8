/*
 * Builds the printed page for one ASSR test as a full-page A4 test-detail subreport, filling
 * designer-created labels and charts from the report parameters just before printing. The public
 * constructor takes a layout service and a value-conversion service. The BeforePrint handler reads
 * the test id, the audiology test and the test detail from ReportParameterSet, so that set must be
 * in place before printing. The handler fills the header and settings labels, draws threshold
 * charts when the test is adaptive, and adds per-ear detail tables plus an optional legend.
 * Controls it adds are kept in a list so the next print run removes them first.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Extensions.Assr;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using ParameterNames = QuareVel.Signatures;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;

namespace QuareVel.TestViewer.Assr.WindowsForms.Report
{
    public partial class AssrSideBySideReportA4 : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Describes this report as a full-page A4 test-detail subreport for the ASSR test type
        /// signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.A4,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof (AssrSideBySideReportA4),
            AssrTestInformation.TestTypeSignature);

        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;

        private bool _isDisposed;
        /// <summary>
        /// Holds the tables and legend added to Detail during the last BeforePrint run; they are
        /// removed at the start of the next run so repeated printing does not stack copies.
        /// </summary>
        private readonly List<XRControl> _addedControls = new List<XRControl>();

        /// <summary>
        /// The public constructor chains to this one, so the designer controls exist and the
        /// BeforePrint handler is hooked before the service arguments are checked.
        /// </summary>
        private AssrSideBySideReportA4()
        {
            InitializeComponent();

            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// Both services are required; a null argument throws ArgumentNullException before either
        /// field is set.
        /// </summary>
        public AssrSideBySideReportA4([NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService, [NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
            : this()
        {
            if (sideBySideReportLayoutService == null)
            {
                throw new ArgumentNullException("sideBySideReportLayoutService");
            }

            if (convertFlashToPcDataValueService == null)
            {
                throw new ArgumentNullException("convertFlashToPcDataValueService");
            }

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
            _convertFlashToPcDataValueService = convertFlashToPcDataValueService;
        }

        /// <summary>
        /// Only a call with disposing true sets _isDisposed, so any later call returns at once;
        /// unhooking BeforePrint stops a disposed report from running OnBeforePrint.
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

                components?.Dispose();

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Does all data binding for the page. A missing or mistyped test id or audiology test ends
        /// the handler silently and leaves the designer layout as it is. Missing test detail
        /// information throws. A test detail that is not an ASSR test also ends the handler
        /// silently.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            object testDetailIdEntry;

            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(ParameterNames.ReportParameterTestDetailId, out testDetailIdEntry)
                || !(testDetailIdEntry is Guid))
            {
                return;
            }

            object audiologyTestInformationEntry;

            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(ParameterNames.ReportParameterAudiologyTestInformation, out audiologyTestInformationEntry)
                || !(audiologyTestInformationEntry is AudiologyTestInformation))
            {
                return;
            }

            object testDetailInformationEntry;

            if (ReportParameterSet == null
                || !ReportParameterSet.TryGetValue(ParameterNames.ReportParameterTestDetailInformation, out testDetailInformationEntry)
                || !(testDetailInformationEntry is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            var assrTestInformation = testDetailInformationEntry as AssrTestInformation;

            if (assrTestInformation == null)
            {
                return;
            }

            // Remove the controls added by an earlier run so they are not shown twice.
            AssrViewHelper.RemoveAddedControls(Detail, _addedControls);

            // Both headers get the same layout and data; labelHeader2 is removed further down when
            // only one ear is shown.
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(labelHeader, (AudiologyTestInformation)audiologyTestInformationEntry, assrTestInformation);
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(labelHeader2, (AudiologyTestInformation)audiologyTestInformationEntry, assrTestInformation);

            // The summary is built from the test's point list, converted with the value-conversion
            // service. The same text goes into both settings labels, one per ear.
            string summaryText = AssrViewHelper.GetTestParameterSummary(assrTestInformation.GetAssrPointList(_convertFlashToPcDataValueService).ToList());

            xrRightEarTestSettings.Text = summaryText;
            xrLeftEarTestSettings.Text = xrRightEarTestSettings.Text;

            // A non-adaptive test drops both chart containers and sets the band height to 50, so
            // only labels and tables remain.
            if (!assrTestInformation.CheckIsAssrAdaptiveTest())
            {
                Detail.RemoveControlFromBand(assrAdaptiveChartContainer);
                Detail.RemoveControlFromBand(assrAdaptiveChartContainer2);

                Detail.Height = 50;
            }

            if (assrTestInformation.CheckIsAssrAdaptiveTest())
            {
                AssrViewHelper.InitializeAssrAdaptiveChart(_assrAdaptiveChart);
                // With both ears, the first chart gets the right-ear thresholds and the second
                // chart the left-ear ones. Otherwise the second chart and the second header are
                // removed, and the first chart is filled with the BothEars code.
                if (assrTestInformation.Ear == DeviceEarCode.BothEars)
                {
                    AssrViewHelper.InitializeAssrAdaptiveChart(_assrAdaptiveChart2);
                    AssrViewHelper.UpdateAssrThresholdChart(
                                assrTestInformation,
                                _assrAdaptiveChart,
                                _convertFlashToPcDataValueService,
                                DeviceEarCode.RightEar
                                );
                    AssrViewHelper.UpdateAssrThresholdChart(
                        assrTestInformation,
                        _assrAdaptiveChart2,
                        _convertFlashToPcDataValueService,
                        DeviceEarCode.LeftEar
                        );
                }
                else
                {
                    Detail.RemoveControlFromBand(assrAdaptiveChartContainer2);
                    Detail.RemoveControlFromBand(labelHeader2);

                    AssrViewHelper.UpdateAssrThresholdChart(
                                assrTestInformation,
                                _assrAdaptiveChart,
                                _convertFlashToPcDataValueService,
                                DeviceEarCode.BothEars
                                );
                }
            }

            // Each table is added with a reference control: the ear's chart container for an
            // adaptive test, and the ear's settings label otherwise.
            if (assrTestInformation.Ear == DeviceEarCode.BothEars)
            {
                XRTable table = AssrViewHelper.CreateDetailXrTable(
                    DeviceEarCode.RightEar,
                    assrTestInformation,
                    Font,
                    _convertFlashToPcDataValueService);

                // R - Content
                Detail.AddControlToBand(
                    table,
                    assrTestInformation.CheckIsAssrAdaptiveTest()
                        ? assrAdaptiveChartContainer
                        : (XRControl)xrRightEarTestSettings,
                    10);

                XRTable leftEarTable = AssrViewHelper.CreateDetailXrTable(
                    DeviceEarCode.LeftEar,
                    assrTestInformation,
                    Font,
                    _convertFlashToPcDataValueService);

                // L - Content

                Detail.AddControlToBand(
                    leftEarTable,
                    assrTestInformation.CheckIsAssrAdaptiveTest()
                        ? assrAdaptiveChartContainer2
                        : (XRControl)xrLeftEarTestSettings,
                    10);
                // Tracking both tables lets the next run remove them before new ones are added.
                _addedControls.AddRange(new XRControl[] { table, leftEarTable });
            }
            else
            {
                // Single-ear output uses only the first header, the right settings label and the
                // first chart, whichever ear was tested, so the second header and the left
                // settings label are dropped.
                Detail.RemoveControlFromBand(labelHeader2);
                Detail.RemoveControlFromBand(xrLeftEarTestSettings);

                // The table is built for the test's own ear. For example, an adaptive
                // left-ear-only test gets one LeftEar table, added with assrAdaptiveChartContainer
                // as its reference control.
                XRTable table = AssrViewHelper.CreateDetailXrTable(
                    assrTestInformation.Ear,
                    assrTestInformation,
                    Font,
                    _convertFlashToPcDataValueService);

                // R - Content
                Detail.AddControlToBand(
                    table,
                    assrTestInformation.CheckIsAssrAdaptiveTest()
                        ? assrAdaptiveChartContainer
                        : (XRControl)xrRightEarTestSettings,
                    10);
                _addedControls.Add(table);
            }

            bool printLegend;
            // The legend is added only when the print-legend parameter is present and true. It is
            // tracked for removal in the same way as the tables.
            if (ReportParameterSet.TryGetSimpleValue(ParameterNames.ReportParameterPrintLegend, out printLegend) && printLegend)
            {
                var legendTable = AssrViewHelper.CreateDetailLegendTable(Font);
                this.AddControlToDetailBand(legendTable);
                _addedControls.Add(legendTable);
            }
        }

        /// <summary>
        /// Must be set before printing; while it is null, OnBeforePrint returns without changing
        /// the layout.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }
    }
}
