/*
 * Fills a one-page A4 reflex test report just before it prints, using data passed in through
 * ReportParameterSet. The designer layout is built first and BeforePrint is hooked to
 * OnBeforePrint. The public constructor then stores the two injected services. When printing
 * starts, OnBeforePrint reads the parameter set and fills the header box and the pressure label.
 * It draws the ipsi and contra charts and then moves or hides each chart and its label, depending
 * on how many subplots were drawn into it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.Extensions;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.Reflex.WindowsForms.Report
{
    public class ReflexSideBySideReportA4 : XtraReport, IAcceptReportParameterSet
    {
        #region SubReportInformation

        /// <summary>
        /// Describes this class as a full-page A4 test-detail sub-report, keyed by the reflex test
        /// type signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new(
            ReportPaperFormat.A4,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof(ReflexSideBySideReportA4),
            ReflexTestInformation.TestTypeSignature);

        #endregion

        #region Services and fields

        /// <summary>
        /// Both services are used only inside OnBeforePrint: one lays out the header box and the
        /// other is passed on to the chart drawing.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;

        #endregion

        #region Designer fields

        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private XRLabel xrLabel2;
        private WinControlContainer winControlContainer1;
        private Chart chartIpsi;
        private WinControlContainer winControlContainer2;
        private Chart chartContra;
        private BackgroundWorker backgroundWorker1;
        private XRLabel labelIpsi;
        private XRLabel labelContra;
        private XRLabel labelPressure;

        #endregion

        #region c'tor

        /// <summary>
        /// Builds the designer layout and hooks BeforePrint. Because the public constructor chains
        /// here, the controls already exist before the services are stored.
        /// </summary>
        private ReflexSideBySideReportA4()
        {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        public ReflexSideBySideReportA4(IProvideSideBySideReportLayoutService sideBySideReportLayoutService,
            IConvertFlashToPcDataValueService convertFlashToPcDataValueService) : this()
        {
            // A null service is rejected at construction, so OnBeforePrint can use both fields
            // without null checks.
            if (sideBySideReportLayoutService == null) throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            if (convertFlashToPcDataValueService == null) throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
            _convertFlashToPcDataValueService = convertFlashToPcDataValueService;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// On any early return the controls keep their designer defaults. A missing or
        /// non-ITestInformation test detail entry throws instead. A test detail that is not reflex
        /// data returns quietly.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            // Extract the test detail id from the parameter set. If it isn't available nothing is filled in.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testDetailIdObj) ||
                !(testDetailIdObj is Guid))
                return;

            // Extract the audiology test information based on the test detail id from the parameter set
            // If it isn't available nothing is filled in.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformation, out AudiologyTestInformation audiologyTestInformation) ||
                audiologyTestInformation == null)
                return;

            // Extract the test detail information based on the test detail id from the parameter set
            // If it isn't available an exception is thrown.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testDetailInformationObj) ||
                !(testDetailInformationObj is ITestInformation))
                throw new ArgumentNullException("TestDetailInformation");

            // From the test detail information extract the reflex test information. If it isn't available nothing is filled in.
            if (!(testDetailInformationObj is ReflexTestInformation reflexTestInformation))
                return;

            // Apply the top header box layout
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, reflexTestInformation);

            labelPressure.Text = reflexTestInformation.GetPressureText();

            // Both charts get the same setup before any subplots are drawn into them.
            ReflexViewerHelper.AddImagesToChart(chartIpsi);
            ReflexViewerHelper.AddImagesToChart(chartContra);

            // Draw the subplots into the charts and get the number of drawn subplots
            int numDrawnNoSubPlotsIpsi = ReflexViewerHelper.DrawChartsSubplots(reflexTestInformation, chartIpsi, false, _convertFlashToPcDataValueService, true);
            // The third argument is false for the ipsi chart and true for the contra chart. Each
            // call returns how many subplots it drew, and those counts drive the layout below.
            int numDrawnNoSubPlotsContra = ReflexViewerHelper.DrawChartsSubplots(reflexTestInformation, chartContra, true, _convertFlashToPcDataValueService, true);

            // With no ipsi subplots, the contra label and chart take over the ipsi positions, so
            // no empty gap is left at the top.
            if (numDrawnNoSubPlotsIpsi == 0)
            {
                labelContra.TopF = labelIpsi.TopF;
                winControlContainer2.TopF = winControlContainer1.TopF;
                labelIpsi.Visible = false;
                winControlContainer1.Visible = false;
            }
            else
            {
                // TopF must be set before BottomF is read on the next line. For example, an ipsi
                // chart bottom of 400 puts the label top at 410; with a 20-unit label height the
                // contra chart then starts at 435.
                labelContra.TopF = winControlContainer1.BottomF + 10f;
                winControlContainer2.TopF = labelContra.BottomF + (5f);
            }

            // If neither side drew anything, only the header box and pressure label stay visible.
            if (numDrawnNoSubPlotsContra == 0)
            {
                labelContra.Visible = false;
                winControlContainer2.Visible = false;
            }
        }

        #endregion

        #region Implementation of IAcceptReportParameterSet

        /// <summary>
        /// Set by the caller before printing. While it is null, OnBeforePrint fills in nothing.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Sizes, positions and texts come from the class resources. The WinControlContainers host
        /// the WinForms charts so they render inside the report band. KeepTogether keeps the detail
        /// band on one page.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ReflexSideBySideReportA4));
            var series1 = new Series();
            var chartArea1 = new ChartArea();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Detail = new DetailBand();
            labelPressure = new XRLabel();
            labelIpsi = new XRLabel();
            labelContra = new XRLabel();
            winControlContainer2 = new WinControlContainer();
            chartContra = new Chart();
            xrLabel2 = new XRLabel();
            winControlContainer1 = new WinControlContainer();
            chartIpsi = new Chart();
            backgroundWorker1 = new BackgroundWorker();
            ((ISupportInitialize)chartContra).BeginInit();
            ((ISupportInitialize)chartIpsi).BeginInit();
            ((ISupportInitialize)this).BeginInit();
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
            Detail.Controls.AddRange(new XRControl[] { labelPressure, labelIpsi, labelContra, winControlContainer2, xrLabel2, winControlContainer1 });
            resources.ApplyResources(Detail, "Detail");
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            // 
            // labelPressure
            // 
            resources.ApplyResources(labelPressure, "labelPressure");
            labelPressure.Name = "labelPressure";
            labelPressure.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            labelPressure.StylePriority.UseFont = false;
            // 
            // labelIpsi
            // 
            resources.ApplyResources(labelIpsi, "labelIpsi");
            labelIpsi.Name = "labelIpsi";
            labelIpsi.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            labelIpsi.StylePriority.UseFont = false;
            // 
            // labelContra
            // 
            resources.ApplyResources(labelContra, "labelContra");
            labelContra.Name = "labelContra";
            labelContra.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            labelContra.StylePriority.UseFont = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(winControlContainer2, "winControlContainer2");
            winControlContainer2.Name = "winControlContainer2";
            winControlContainer2.WinControl = chartContra;
            // 
            // chartContra
            // 
            resources.ApplyResources(chartContra, "chartContra");
            chartContra.Name = "chartContra";
            series1.Name = "Series1";
            chartContra.Series.Add(series1);
            // 
            // xrLabel2
            // 
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(winControlContainer1, "winControlContainer1");
            winControlContainer1.Name = "winControlContainer1";
            winControlContainer1.WinControl = chartIpsi;
            // 
            // chartIpsi
            // 
            chartArea1.Name = "ChartArea1";
            chartIpsi.ChartAreas.Add(chartArea1);
            resources.ApplyResources(chartIpsi, "chartIpsi");
            chartIpsi.Name = "chartIpsi";
            // 
            // ReflexSideBySideReportA4
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((ISupportInitialize)chartContra).EndInit();
            ((ISupportInitialize)chartIpsi).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
