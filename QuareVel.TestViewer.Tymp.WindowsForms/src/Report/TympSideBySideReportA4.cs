/*
 * Builds an A4, full-page report for one Tymp test and fills it in just before it prints. The
 * public constructor builds the designer layout, attaches OnBeforePrint and stores the header
 * layout service. The caller must then set ReportParameterSet. When printing starts, OnBeforePrint
 * reads the test detail id, the audiology test information and the test detail information from
 * that set. Only when the detail is a TympTestInformation does it pass them to FillFields, which
 * writes the header box, the three value labels and the chart.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.Tymp.WindowsForms.Report
{
    /// <summary>
    ///     Describes the A4 paper compatible test detail report
    /// </summary>
    public class TympSideBySideReportA4 : XtraReport, IAcceptReportParameterSet
    {
        #region Constants.

        /// <summary>
        /// Static descriptor linking A4 paper, full-page use and test detail content to this report
        /// type and to the Tymp test type signature.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new(ReportPaperFormat.A4,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof(TympSideBySideReportA4),
            TympTestInformation.TestTypeSignature);

        #endregion

        #region Constructors.

        /// <summary>
        ///     Default constructor.
        /// </summary>
        private TympSideBySideReportA4()
            : base()
        {
            //It is absolutely a must, so don't delete this code block!
            InitializeComponent();
            // The controls are filled at print time, not at construction. If ReportParameterSet is
            // unset or lacks the expected entries when printing starts, the handler returns and
            // the controls keep what InitializeComponent gave them.
            this.BeforePrint += OnBeforePrint;
        }

        #endregion

        #region EventHandlers.

        /// <summary>
        ///     Triggered before the report class to be printed.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            //Check whether the report parameter set has the test detail record identifier mapped or not
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var parameterValue) ||
                parameterValue is not Guid)
                return;

            //Get the audiology test information first
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetComplexValue<AudiologyTestInformation>(
                    Signatures.ReportParameterAudiologyTestInformation, out var audiologyTestInformation) ||
                audiologyTestInformation == null)
                return;

            //Get the test detail information next
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var parameterTestDetailInformation) ||
                parameterTestDetailInformation is not ITestInformation)
                throw new ArgumentNullException("TestDetailInformation");

            //Return if the test is not Tymp
            if (parameterTestDetailInformation is not TympTestInformation testInformation)
                return;

            //Initialize the parameter values
            FillFields(audiologyTestInformation, testInformation);
        }

        #endregion

        #region Private Methods.

        /// <summary>
        ///     Fills all linked fields.
        /// </summary>
        private void FillFields(AudiologyTestInformation audiologyTestInformation,
            TympTestInformation testInformation)
        {
            // The injected service writes the header box from both the audiology-level and the
            // test-level information. This call depends on the field set by the public
            // constructor.
            _sideBySideReportLayoutService
                .ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, testInformation);

            // Only the label* controls receive values. textPeak, textECV and textFrq are not
            // written by this code and keep what the resources applied to them.
            labelPeak.Text = TympViewerHelper.GetPeakText(testInformation);

            labelECV.Text = TympViewerHelper.GetEcvText(testInformation);

            labelProbetone.Text = TympViewerHelper.GetProbetoneText(testInformation);

            // chart1 is a WinForms chart hosted by winControlContainer1, so what is drawn on it
            // here is what appears on the page.
            TympViewerHelper.DrawTympChart(chart1, testInformation);
        }

        #endregion

        #region Components.

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components = null;

        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private XRLabel xrLabel2;
        private XRLabel textECV;
        private XRLabel labelECV;
        private XRLabel labelPeak;
        private XRLabel textPeak;
        /// <summary>
        /// Wraps chart1 so the WinForms chart can sit among the report's own controls in the Detail
        /// band.
        /// </summary>
        private WinControlContainer winControlContainer1;
        private Chart chart1;
        private XRLabel textFrq;
        private XRLabel labelProbetone;

        /// <summary>
        ///     This method is essential for designer to support the report.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TympSideBySideReportA4));
            chart1 = new Chart();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Detail = new DetailBand();
            textFrq = new XRLabel();
            labelProbetone = new XRLabel();
            xrLabel2 = new XRLabel();
            textECV = new XRLabel();
            labelECV = new XRLabel();
            textPeak = new XRLabel();
            labelPeak = new XRLabel();
            winControlContainer1 = new WinControlContainer();
            ((ISupportInitialize)(chart1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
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
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                textFrq,
                labelProbetone,
                xrLabel2,
                textECV,
                labelECV,
                textPeak,
                labelPeak,
                winControlContainer1
            });
            resources.ApplyResources(Detail, "Detail");
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            //
            // textFrq
            //
            resources.ApplyResources(textFrq, "textFrq");
            textFrq.Name = "textFrq";
            textFrq.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            textFrq.StylePriority.UsePadding = false;
            textFrq.StylePriority.UseTextAlignment = false;
            //
            // labelProbetone
            //
            resources.ApplyResources(labelProbetone, "labelProbetone");
            labelProbetone.Name = "labelProbetone";
            labelProbetone.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            labelProbetone.StylePriority.UsePadding = false;
            //
            // xrLabel2
            //
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            //
            // textECV
            //
            resources.ApplyResources(textECV, "textECV");
            textECV.Name = "textECV";
            textECV.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            textECV.StylePriority.UsePadding = false;
            textECV.StylePriority.UseTextAlignment = false;
            //
            // labelECV
            //
            resources.ApplyResources(labelECV, "labelECV");
            labelECV.Name = "labelECV";
            labelECV.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            labelECV.StylePriority.UsePadding = false;
            //
            // textPeak
            //
            resources.ApplyResources(textPeak, "textPeak");
            textPeak.Name = "textPeak";
            textPeak.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            textPeak.StylePriority.UsePadding = false;
            textPeak.StylePriority.UseTextAlignment = false;
            //
            // labelPeak
            //
            resources.ApplyResources(labelPeak, "labelPeak");
            labelPeak.Name = "labelPeak";
            labelPeak.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            labelPeak.StylePriority.UsePadding = false;
            //
            // winControlContainer1
            //
            resources.ApplyResources(winControlContainer1, "winControlContainer1");
            winControlContainer1.Name = "winControlContainer1";
            winControlContainer1.WinControl = chart1;
            //
            // chart1
            //
            resources.ApplyResources(chart1, "chart1");
            chart1.Name = "chart1";
            //
            // TympSideBySideReportA4
            //
            this.Bands.AddRange(new Band[]
            {
                Detail,
                TopMargin,
                BottomMargin
            });
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((ISupportInitialize)(chart1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }


        /// <summary>
        ///     Determines whether the object was disposed or not
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Set only by the public constructor, which rejects null. FillFields calls it first, so
        /// the report must be created through that constructor.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

        /// <summary>
        ///     Clears all the resources used
        /// </summary>
        /// <param name="disposing">Determines whether it is called constented by the client or not</param>
        protected override void Dispose(bool disposing)
        {
            // Once a disposing call has set the flag, later calls stop here and do not reach the
            // base class again.
            if (_isDisposed)
                return;

            // Only this branch unsubscribes the handler, disposes components and sets the flag. A
            // call with disposing false skips all three, leaves the flag clear and goes straight
            // to the base class.
            if (disposing)
            {
                //Unsubscribe
                this.BeforePrint -= OnBeforePrint;

                //Dispose the container itself
                if (components != null) components.Dispose();

                //It could be from the container or the base class
                _isDisposed = true;
            }

            // Every call that gets past the flag check reaches the base class, including the first
            // managed one.
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// This constructor runs the private constructor first, so the layout is built and
        /// OnBeforePrint attached before the service argument is checked. A null service therefore
        /// throws after that setup has already run.
        /// </summary>
        public TympSideBySideReportA4(IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            : this()
        {
            if (sideBySideReportLayoutService == null)
            {
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            }

            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        #region Implementation of IAcceptReportParameterSet

        /// <summary>
        ///     Parameter set that used by the report
        /// </summary>
        public ReportParameterSet? ReportParameterSet { get; set; }

        #endregion
    }
}
