/*
 * Builds the Letter-sized variant of the full page magic audio test detail sub report: a header
 * label and a Windows Forms chart placed into the report by a WinControlContainer. The private
 * constructor applies the designer layout, fills the chart's image collection and attaches the
 * BeforePrint handler. The public constructor chains to it and stores the required layout service.
 * At print time the handler checks three ReportParameterSet entries in a fixed order and, for
 * MagicAudioTestInformation only, lets the layout service fill the header label and
 * MagicAudioChartHelper redraw the chart. The static SubReportInformation registers this type for
 * Letter paper, full page use, test detail content and the magic audio test type signature.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.MagicAudio.WindowsForms.Report
{
    /// <summary>
    ///     This is the magic audio report layout class for LETTER paper size
    /// </summary>
    public class MagicAudioSideBySideReportLetter : XtraReport, IAcceptReportParameterSet 
    {
        /// <summary>
        ///     The side by side report layout service needed to adjust the positions, etc.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;

        /// <summary>
        ///     The disposed flag. Is set to True on the first call of Dispose(bool).
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        ///     Standard layout constructor
        /// </summary>
        private MagicAudioSideBySideReportLetter()
        {
            // chart1 exists only after InitializeComponent returns, so the layout must be built
            // before any image is added.
            InitializeComponent();
            // Adds each named resource image to the chart's image collection once per instance,
            // ahead of the chart redraw that UpdateMagicAudioChart performs on this chart at
            // BeforePrint.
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
            // Hooked only after the chart is ready; the matching removal is in Dispose.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        ///     This is the custom constructor used by the code behind of this.
        /// </summary>
        /// <param name="sideBySideReportLayoutService">The side by side report layout service needed to adjust the positions, etc.</param>
        public MagicAudioSideBySideReportLetter(IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            : this()
        {
            // The service is used unchecked in OnBeforePrint, so rejecting null here moves the
            // failure from print time to construction time.
            if (sideBySideReportLayoutService == null) {
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            }

            // Stored after the chained constructor has already created the layout and loaded the
            // images.
            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // A set flag makes every later call return immediately, skipping both this cleanup and
            // the base call; only the disposing branch sets it.
            if (_isDisposed) {
                return;
            }

            // When disposing is true, the BeforePrint handler is removed and the designer
            // container, if present, is disposed before the flag is set.
            if (disposing) {
                // Unhook all event handlers for this element and its children
                BeforePrint -= OnBeforePrint;

                // Disposes the components in this instance
                components?.Dispose();

                // Prevent DoubleDispose
                _isDisposed = true;
            }

            // Reached for both values of disposing, after the cleanup above.
            base.Dispose(disposing);
        }

        /// <summary>
        ///     The event handler for the BeforePrint event
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        [SuppressMessage("ReSharper", "UnusedParameter.Global")]
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // The test detail id must be present and be a boxed Guid; a value of any other type,
            // such as the same Guid held as a string, makes the handler return silently, and label
            // and chart keep their designed state. The id itself is not used afterwards.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object subReportTestDetailId) ||
                !(subReportTestDetailId is Guid))
            {
                // no proper value at hand, no refresh
                return;
            }

            // A missing audiology test information, or one of another type, also ends the handler
            // silently; this check comes before the test detail check, so such input never reaches
            // the throw below.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out object subReportAudiologyTestInformation) ||
                !(subReportAudiologyTestInformation is AudiologyTestInformation))
            {
                // no proper value at hand, no refresh
                return;
            }

            // Here a missing entry, or one that is not an ITestInformation, is treated as an error
            // instead of being skipped.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object subReportTestDetailInformation) ||
                !(subReportTestDetailInformation is ITestInformation))
            {
                // Thrown out of the BeforePrint handler, so it reaches the code that raised the
                // event.
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Test information of any other type leaves the report unchanged; a match binds the
            // typed variable used by the two calls below.
            if (!(subReportTestDetailInformation is MagicAudioTestInformation subReportMagicAudioInformation))
            {
                return;
            }

            // The second check already confirmed the type, so this cast cannot fail; the header
            // label takes its content from both information objects.
            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, (AudiologyTestInformation)subReportAudiologyTestInformation, subReportMagicAudioInformation);
            // Redraws chart1 from the magic audio information after the header is laid out,
            // relying on the images added in the constructor.
            MagicAudioChartHelper.UpdateMagicAudioChart(subReportMagicAudioInformation, chart1, false);
        }

        #region [Implementation of IAcceptReportParameterSet]

        /// <summary>
        ///     Gets the report parameter set for the subreport.
        /// </summary>
        /// <value>The report parameter set.</value>
        public ReportParameterSet ReportParameterSet { get; set; }

        #endregion

        /// <summary>
        ///     Provides user information about this sub report
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.Letter,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof (MagicAudioSideBySideReportLetter),
            MagicAudioTestInformation.TestTypeSignature 
            );

        #region [Designer generated code]

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// The single data band holding the label and the chart container, with KeepTogether set so
        /// its content is not split across pages.
        /// </summary>
        private DetailBand Detail;
        /// <summary>
        /// Target of ApplyHeaderBoxLayout when printing starts.
        /// </summary>
        private XRLabel xrLabel2;
        /// <summary>
        /// Wraps chart1, a Windows Forms control, so it can be placed in the Detail band.
        /// </summary>
        private WinControlContainer winControlContainer1;
        /// <summary>
        /// Created in InitializeComponent with one chart area named magicAudioChartArea; its images
        /// come from the constructor and its data from BeforePrint.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;

        /// <summary>
        ///     Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MagicAudioSideBySideReportLetter));
            var magicAudioChartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.xrLabel2 = new XRLabel();
            this.winControlContainer1 = new WinControlContainer();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.Detail = new DetailBand();
            ((ISupportInitialize)this.chart1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.BorderWidth = 0F;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseBorderWidth = false;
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
            this.chart1.BorderlineColor = Color.Empty;
            magicAudioChartArea.Name = "magicAudioChartArea";
            this.chart1.ChartAreas.Add(magicAudioChartArea);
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
            this.Detail.Controls.AddRange(new XRControl[] {
                this.xrLabel2,
                this.winControlContainer1});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            // 
            // MagicAudioSideBySideReportLetter
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((ISupportInitialize)this.chart1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
