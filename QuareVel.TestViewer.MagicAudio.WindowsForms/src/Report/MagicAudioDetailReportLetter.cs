/*
 * Defines two DevExpress report classes, one for Letter and one for A4 paper, each printing a
 * half-page MagicAudio test detail made of a label and a hosted Windows Forms chart. Each class
 * exposes a static SubReportInformation record that links its type to a paper format, a page
 * share, the TestDetail content type and the MagicAudioTestInformation type signature. The
 * constructor builds the layout, subscribes to BeforePrint and loads 28 named images into the
 * chart. ReportParameterSet must be assigned before printing; otherwise the handler returns and
 * the chart stays as designed. At BeforePrint the handler validates the parameter set and, for
 * MagicAudio detail information, passes it with the chart to
 * MagicAudioChartHelper.UpdateMagicAudioChart.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.Common;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.MagicAudio.WindowsForms.Report
{
    /// <summary>
    /// Detail report letter format
    /// </summary>
    public class MagicAudioDetailReportLetter
        : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// whether has been disposed
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Designer component container; InitializeComponent here does not create it, so it can
        /// still be null when Dispose runs.
        /// </summary>
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel2;
        /// <summary>
        /// Hosts chart1, a Windows Forms control, inside the Detail band, because XtraReport bands
        /// hold XRControls rather than WinForms controls.
        /// </summary>
        private WinControlContainer winControlContainer1;
        private Chart chart1;
        private DetailBand Detail;

        /// <summary>
        /// detail report information
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
                ReportPaperFormat.Letter,
                SubReportPageConsumption.HalfPage,
                SubReportContentType.TestDetail,
                typeof(MagicAudioDetailReportLetter),
                MagicAudioTestInformation.TestTypeSignature);

        /// <summary>
        /// Default constructor
        ///
        /// initializes the report
        /// </summary>
        public MagicAudioDetailReportLetter()
        {
            // Must come first: chart1 is created in InitializeComponent, so adding images before
            // this call would hit a null reference.
            InitializeComponent();
            // The chart is filled at print time, not here, because ReportParameterSet can only be
            // assigned through the property after construction has finished.
            this.BeforePrint += OnBeforePrint;
            // Registers 25 named images here and three more below, once per report instance and
            // before any BeforePrint runs; the chart control lets markers and other elements refer
            // to images in this collection by name.
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Bone_Forehead"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Bone_Forehead_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Forehead_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Forehead_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Mastoid_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Mastoid_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Forehead_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Forehead_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Mastoid_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Mastoid_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Not_Heard"));

            // Three more images, pfeil_hoch_blau, pfeil_hoch_rot and pfeil_hoch_sw, complete the
            // collection; each call loads a single image by its resource name.
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("pfeil_hoch_blau"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("pfeil_hoch_rot"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("pfeil_hoch_sw"));

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param><filterpriority>2</filterpriority>
        protected override void Dispose(bool disposing)
        {
            // A repeat call returns here, so the handler is not removed twice, components is not
            // disposed again and base.Dispose is skipped too.
            if (_isDisposed)
            {
                return;
            }

            // Managed cleanup runs only when disposing is true: it undoes the constructor's
            // BeforePrint subscription and disposes the designer components.
            if (disposing)
            {
                this.BeforePrint -= OnBeforePrint;

                if (null != components)
                {
                    components.Dispose();
                }

                // The flag is set only on the disposing path; a call with disposing false leaves
                // it clear and still reaches base.Dispose.
                _isDisposed = true;
            }

            // call base implementation
            base.Dispose(disposing);
        }

        /// <summary>
        /// Checks three entries of ReportParameterSet in order; a missing or wrongly typed first or
        /// second entry ends the handler quietly, leaving chart1 as InitializeComponent set it up,
        /// while a bad third entry throws.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // try to read the test detail id
            object testDetailId;
            // The test detail id must be present and boxed as a Guid; for example, an id stored as
            // the string form of a Guid fails the is Guid test and the handler returns. Its value
            // is not used after this check.
            if (null == ReportParameterSet ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out testDetailId) ||
                !(testDetailId is Guid))
            {
                return;
            }

            // try to read the audiology test information
            object audiologyTestInformation;
            // The audiology test information must be an AudiologyTestInformation instance; like
            // the id, it only gates the rest of the handler.
            if (null == ReportParameterSet ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out audiologyTestInformation) ||
                !(audiologyTestInformation is AudiologyTestInformation))
            {
                return;
            }

            object testDetailInformation;
            // Unlike the two checks above, a missing entry or one that is not an ITestInformation
            // throws ArgumentNullException with parameter name TestDetailInformation instead of
            // returning.
            if (null == ReportParameterSet ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out testDetailInformation) ||
                !(testDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // An ITestInformation of another test type passes the check above but yields null
            // here, so the report prints without drawing the chart.
            var magicAudioTestInformation = testDetailInformation as MagicAudioTestInformation;
            if (null == magicAudioTestInformation)
            {
                return;
            }

            CreateGraph(magicAudioTestInformation);
        }

        /// <summary>
        /// Hands the whole chart update to MagicAudioChartHelper, passing chart1, which already
        /// holds the named images, and false as the third argument.
        /// </summary>
        private void CreateGraph(MagicAudioTestInformation magicAudioTestInformation)
        {

            MagicAudioChartHelper.UpdateMagicAudioChart(magicAudioTestInformation, chart1, false);
        }

        #region IAcceptReportParameterSet Members

        /// <summary>
        /// Gets or sets the report parameter set.
        /// </summary>
        /// <value>The report parameter set.</value>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion

        #region Designer generated code

        /// <summary>
        /// ComponentResourceManager is created for this type, so the positions, sizes and other
        /// values applied through ApplyResources come from this class's resources. The chart gets a
        /// light gray solid border of width 2 and one chart area named magicAudioChartArea. The
        /// Detail band holds the chart container and xrLabel2, and BeginInit and EndInit bracket
        /// the setup of chart1 and of the report.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagicAudioDetailReportLetter));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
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
            // winControlContainer1
            //
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.chart1;
            //
            // chart1
            //
            this.chart1.BorderlineColor = System.Drawing.Color.LightGray;
            this.chart1.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.chart1.BorderlineWidth = 2;
            chartArea1.Name = "magicAudioChartArea";
            this.chart1.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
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
            this.xrLabel2});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            //
            // MagicAudioDetailReportLetter
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }

    /// <summary>
    /// Detail report A4 format
    /// </summary>
    public class MagicAudioDetailReportA4
        : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// report to add the common test header information into
        /// </summary>
        private readonly CommonTestInformationSubReportA4 _commonTestHeaderReport;

        /// <summary>
        /// report to add the common comment information into
        /// </summary>
        private readonly TestCommentSubReportA4 _commonCommentReport;

        /// <summary>
        /// whether has been disposed
        /// </summary>
        private bool _isDisposed;

        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel2;
        private WinControlContainer winControlContainer1;
        private Chart chart1;
        private DetailBand Detail;

        /// <summary>
        /// detail report information
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
                ReportPaperFormat.A4,
                SubReportPageConsumption.HalfPage,
                SubReportContentType.TestDetail,
                typeof(MagicAudioDetailReportA4),
                MagicAudioTestInformation.TestTypeSignature);

        /// <summary>
        /// Default constructor
        ///
        /// initializes the report
        /// </summary>
        public MagicAudioDetailReportA4()
        {
            // Follows the Letter report step for step: layout first, then the BeforePrint
            // subscription, then the 28 named images, so the same chart helper can draw into this
            // report.
            InitializeComponent();
            this.BeforePrint += OnBeforePrint;
            // Images are added in the same order as in the Letter report, so both charts end up
            // with identical image collections: the 25 Bone_, Left_Ear_, Not_Heard and Right_Ear_
            // images, then the three pfeil_hoch images.
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Bone_Forehead"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Bone_Forehead_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Air_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Forehead_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Forehead_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Mastoid_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Mastoid_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Bone_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Left_Ear_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Air_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Forehead_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Forehead_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Mastoid_Mask"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Mastoid_Mask_Not_Heard"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Not_Heared"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Bone_Threshold"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("Right_Ear_Not_Heard"));

            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("pfeil_hoch_blau"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("pfeil_hoch_rot"));
            chart1.Images.Add(MagicAudioChartHelper.GetNamedImageFromResource("pfeil_hoch_sw"));

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param><filterpriority>2</filterpriority>
        protected override void Dispose(bool disposing)
        {
            // Guards against repeat calls as in the Letter report; once _isDisposed is true,
            // base.Dispose is not called again.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                this.BeforePrint -= OnBeforePrint;

                if (null != components)
                {
                    components.Dispose();
                }

                _isDisposed = true;
            }

            // call base implementation
            base.Dispose(disposing);
        }

        /// <summary>
        /// Same three-step check; a report that never had ReportParameterSet assigned fails the
        /// first null test, returns before any lookup and prints with the unfilled chart.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // try to read the test detail id
            object testDetailId;
            if (null == ReportParameterSet ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out testDetailId) ||
                !(testDetailId is Guid))
            {
                return;
            }

            // try to read the audiology test information
            object audiologyTestInformation;
            if (null == ReportParameterSet ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out audiologyTestInformation) ||
                !(audiologyTestInformation is AudiologyTestInformation))
            {
                return;
            }

            object testDetailInformation;
            // Missing detail information, or detail information that is not an ITestInformation,
            // is the one case that throws rather than returning.
            if (null == ReportParameterSet ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out testDetailInformation) ||
                !(testDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // The as cast yields null for other test types, so the A4 report prints without a
            // filled chart instead of failing.
            var magicAudioTestInformation = testDetailInformation as MagicAudioTestInformation;
            if (null == magicAudioTestInformation)
            {
                return;
            }

            CreateGraph(magicAudioTestInformation);
        }

        /// <summary>
        /// Keeps the chart update in one place; the false flag is passed unchanged to the helper.
        /// </summary>
        private void CreateGraph(MagicAudioTestInformation magicAudioTestInformation)
        {

            MagicAudioChartHelper.UpdateMagicAudioChart(magicAudioTestInformation, chart1, false);
        }

        #region IAcceptReportParameterSet Members

        /// <summary>
        /// Gets or sets the report parameter set.
        /// </summary>
        /// <value>The report parameter set.</value>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Matches the Letter designer code except that resources are loaded for
        /// MagicAudioDetailReportA4, so the two reports differ only in what their resources set for
        /// the bands, label, container and chart.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagicAudioDetailReportA4));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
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
            // winControlContainer1
            //
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.chart1;
            //
            // chart1
            //
            this.chart1.BorderlineColor = System.Drawing.Color.LightGray;
            this.chart1.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.chart1.BorderlineWidth = 2;
            chartArea1.Name = "magicAudioChartArea";
            this.chart1.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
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
            this.xrLabel2});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            //
            // MagicAudioDetailReportA4
            //
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
