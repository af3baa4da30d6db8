/*
 * Fills a half-page A4 sub-report for a quick TEOAE test, registered through SubReportInformation
 * under the quick test type signature. The host assigns ReportParameterSet; then, on BeforePrint,
 * OnBeforePrint looks up the test detail id and the test information in it. When the information
 * is a TeoaeQuickTestInformation, CreateGraph writes the artefact, stability and result labels. It
 * then hands the spectrum and waveform charts to TeoaeQuickTestViewer to draw. The service that
 * names the result is supplied through the public constructor and is read only inside CreateGraph.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.TeoaeQuick.WindowsForms.Report
{
	/// <summary>
	///     this sub-report will contain the teoae test information
	/// </summary>
	public class TeoaeQuickDetailReportA4 : XtraReport, IAcceptReportParameterSet
	{
		#region Declarations

		/// <summary>
		///     delivers the sub-report information
		/// </summary>
		public static readonly SubReportInformation SubReportInformation = new SubReportInformation(
			ReportPaperFormat.A4,
			SubReportPageConsumption.HalfPage,
			SubReportContentType.TestDetail,
			typeof(TeoaeQuickDetailReportA4),
			TeoaeQuickTestInformation.TestTypeSignature
		);

		#endregion

		#region Variables

		/// <summary>
		/// Turns the stored test result into the text shown in resultValue; only the public
		/// constructor assigns it, so an instance built by the private constructor alone would hold
		/// null here.
		/// </summary>
		private readonly IProvideTestResultTextService _testResultService;
		/// <summary>
		/// Makes Dispose run its cleanup once; it is set only on a call with disposing true.
		/// </summary>
		private bool _isDisposed;
		private IContainer components;
		private DetailBand EmptyDetails;
		private XRLabel xrLabel2;
		private WinControlContainer winControlContainer1;
		/// <summary>
		/// Hosted in winControlContainer1, with a logarithmic X axis starting at 500 and hidden Y
		/// labels set up in InitializeComponent; its data comes from
		/// TeoaeQuickTestViewer.UpdateSpectrumChart.
		/// </summary>
		private System.Windows.Forms.DataVisualization.Charting.Chart spectrumChart;
		private WinControlContainer winControlContainer2;
		/// <summary>
		/// Hosted in winControlContainer2 and filled by TeoaeQuickTestViewer.UpdateWaveChart.
		/// </summary>
		private System.Windows.Forms.DataVisualization.Charting.Chart waveForm;
		private XRLabel xrLabel3;
		/// <summary>
		/// The three value labels are rewritten on each print, while the matching text labels keep
		/// the wording from the resources.
		/// </summary>
		private XRLabel artefactValue;
		private XRLabel stabilityValue;
		private XRLabel resultText;
		private XRLabel stabilityText;
		private XRLabel artefactText;
		private XRLabel resultValue;
		private DetailBand Detail;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;

		#endregion

		#region Constructor

		/// <summary>
		///     the constructor is private to ensure that the view-model will be created prior accessing the data
		/// </summary>
		private TeoaeQuickDetailReportA4()
		{
			// All bands and controls must exist before the handler is attached, because
			// OnBeforePrint writes straight into the labels and charts.
			this.InitializeComponent();

			this.BeforePrint += this.OnBeforePrint;
		}

		/// <summary>
		///     All required references shall be passed via the constructor to ensure that the report can be properly initialized
		/// </summary>
		/// <param name="testResultService">the service which provides the pass-result view name.</param>
		public TeoaeQuickDetailReportA4(
			[NotNull] IProvideTestResultTextService testResultService
		)
			: this()
		{
			if (testResultService == null)
			{
				// A missing service fails here at construction rather than later, where
				// CreateGraph would dereference it during printing.
				throw new ArgumentNullException(nameof(testResultService));
			}

			this._testResultService = testResultService;
		}

		#endregion

		#region Methods

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// A repeated call returns at once, so the handler is not removed twice and
			// base.Dispose is not called again.
			if (this._isDisposed)
			{
				return;
			}

			// Unhooks BeforePrint so a disposed report no longer writes into its controls.
			if (disposing)
			{
				// remove event mapping
				this.BeforePrint -= this.OnBeforePrint;

#pragma warning disable IDE0031
				this.components?.Dispose();
#pragma warning restore IDE0031

				this._isDisposed = true;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		///     This method will be executed, ja before loading a report
		/// </summary>
		/// <param name="sender">the sending object</param>
		/// <param name="e">and event argument</param>
		private void OnBeforePrint(
			object sender,
			PrintEventArgs e
		)
		{
			// Without a Guid under the test detail id key, the handler returns and the report
			// prints its designer content; the id is only checked, not used further.
			if (
				this.ReportParameterSet == null
				|| !this.ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var dataId)
				|| !(dataId is Guid)
			) return;

			// Once an id is present, test information is required: a missing entry or one that is
			// not an ITestInformation throws and stops the print.
			if (
				this.ReportParameterSet == null
				|| !this.ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testInformation)
				|| !(testInformation is AudiologyTestManagement.Contracts.Model.ITestInformation)
			)
			{
				throw new ArgumentNullException("TestDetailInformation");
			}

			// Other ITestInformation types pass the check above but leave every control untouched.
			if (!(testInformation is TeoaeQuickTestInformation teoaeTestInformation)) return;

			this.CreateGraph(teoaeTestInformation);
		}

		/// <summary>
		///     this method will update the internal charting control
		/// </summary>
		/// <param name="teoaeQuickTestInformation">the teoae detail test information</param>
		private void CreateGraph(
			TeoaeQuickTestInformation teoaeQuickTestInformation
		)
		{
			if (teoaeQuickTestInformation == null) return;

			// The format "##0" prints a whole number with at least one digit and no decimals, so
			// 42 gives "42 %" and 0 gives "0 %".
			this.artefactValue.Text = $"{teoaeQuickTestInformation.Artefact:##0} %";
			this.stabilityValue.Text = $"{teoaeQuickTestInformation.Stability:##0} %";
			// Uses the injected service, so the wording of the result follows that service rather
			// than the report resources.
			this.resultValue.Text = this._testResultService.GetDetailTestResultName(teoaeQuickTestInformation.TestResult);

			// Both charts are filled by the shared viewer helper from the same test information.
			TeoaeQuickTestViewer.UpdateSpectrumChart(teoaeQuickTestInformation, this.spectrumChart);
			TeoaeQuickTestViewer.UpdateWaveChart(teoaeQuickTestInformation, this.waveForm);
		}

		#endregion

		#region IAcceptReportParameterSet

		/// <summary>
		///     this property will receive the report parameter set which contains our information
		/// </summary>
		public UserInterface.Model.Reports.ReportParameterSet ReportParameterSet { get; set; }

		#endregion

		#region Component Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(TeoaeQuickDetailReportA4));
			var chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			var chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			this.EmptyDetails = new DetailBand();
			this.resultValue = new XRLabel();
			this.artefactValue = new XRLabel();
			this.stabilityValue = new XRLabel();
			this.resultText = new XRLabel();
			this.stabilityText = new XRLabel();
			this.artefactText = new XRLabel();
			this.xrLabel3 = new XRLabel();
			this.winControlContainer2 = new WinControlContainer();
			this.waveForm = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.xrLabel2 = new XRLabel();
			this.winControlContainer1 = new WinControlContainer();
			this.spectrumChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.TopMargin = new TopMarginBand();
			this.BottomMargin = new BottomMarginBand();
			this.Detail = new DetailBand();
			((ISupportInitialize) (this.waveForm)).BeginInit();
			((ISupportInitialize) (this.spectrumChart)).BeginInit();
			((ISupportInitialize) (this)).BeginInit();
			// 
			// EmptyDetails
			// 
			this.EmptyDetails.Expanded = false;
			resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
			this.EmptyDetails.Name = "EmptyDetails";
			this.EmptyDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
			this.EmptyDetails.StylePriority.UseFont = false;

			// 
			// resultValue
			// 
			resources.ApplyResources(this.resultValue, "resultValue");
			this.resultValue.Name = "resultValue";
			this.resultValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.resultValue.StylePriority.UseFont = false;
			// 
			// artefactValue
			// 
			resources.ApplyResources(this.artefactValue, "artefactValue");
			this.artefactValue.Name = "artefactValue";
			this.artefactValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.artefactValue.StylePriority.UseFont = false;
			// 
			// stabilityValue
			// 
			resources.ApplyResources(this.stabilityValue, "stabilityValue");
			this.stabilityValue.Name = "stabilityValue";
			this.stabilityValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.stabilityValue.StylePriority.UseFont = false;
			// 
			// resultText
			// 
			resources.ApplyResources(this.resultText, "resultText");
			this.resultText.Name = "resultText";
			this.resultText.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.resultText.StylePriority.UseFont = false;
			this.resultText.StylePriority.UseTextAlignment = false;
			// 
			// stabilityText
			// 
			resources.ApplyResources(this.stabilityText, "stabilityText");
			this.stabilityText.Name = "stabilityText";
			this.stabilityText.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.stabilityText.StylePriority.UseFont = false;
			this.stabilityText.StylePriority.UseTextAlignment = false;
			// 
			// artefactText
			// 
			resources.ApplyResources(this.artefactText, "artefactText");
			this.artefactText.Name = "artefactText";
			this.artefactText.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.artefactText.StylePriority.UseFont = false;
			this.artefactText.StylePriority.UseTextAlignment = false;
			// 
			// xrLabel3
			// 
			resources.ApplyResources(this.xrLabel3, "xrLabel3");
			this.xrLabel3.Name = "xrLabel3";
			this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel3.StylePriority.UseBackColor = false;
			this.xrLabel3.StylePriority.UseFont = false;
			this.xrLabel3.StylePriority.UseTextAlignment = false;
			// 
			// winControlContainer2
			// 
			resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
			this.winControlContainer2.Name = "winControlContainer2";
			this.winControlContainer2.WinControl = this.waveForm;
			// 
			// waveForm
			// 
			this.waveForm.BorderlineColor = Color.LightGray;
			this.waveForm.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			this.waveForm.BorderlineWidth = 2;
			chartArea1.Name = "waveFormChartArea";
			this.waveForm.ChartAreas.Add(chartArea1);
			resources.ApplyResources(this.waveForm, "waveForm");
			this.waveForm.Name = "waveForm";
			// 
			// xrLabel2
			// 
			resources.ApplyResources(this.xrLabel2, "xrLabel2");
			this.xrLabel2.Name = "xrLabel2";
			this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel2.StylePriority.UseBackColor = false;
			this.xrLabel2.StylePriority.UseFont = false;
			this.xrLabel2.StylePriority.UseTextAlignment = false;
			// 
			// winControlContainer1
			// 
			resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
			this.winControlContainer1.Name = "winControlContainer1";
			this.winControlContainer1.WinControl = this.spectrumChart;
			// 
			// spectrumChart
			// 
			this.spectrumChart.BorderlineColor = Color.LightGray;
			this.spectrumChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			this.spectrumChart.BorderlineWidth = 2;
			this.spectrumChart.BorderSkin.BackColor = Color.LightGray;
			this.spectrumChart.BorderSkin.BorderWidth = 2;
			chartArea2.AxisX.IsLogarithmic = true;
			chartArea2.AxisX.IsStartedFromZero = false;
			chartArea2.AxisX.MajorGrid.Enabled = false;
			chartArea2.AxisX.MajorTickMark.Enabled = false;
			chartArea2.AxisX.Minimum = 500D;
			chartArea2.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
			chartArea2.AxisX.Title = "kHz";
			chartArea2.AxisX.TitleAlignment = StringAlignment.Far;
			chartArea2.AxisY.LabelStyle.Enabled = false;
			chartArea2.AxisY.MajorGrid.Enabled = false;
			chartArea2.AxisY.MajorTickMark.Enabled = false;
			chartArea2.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
			chartArea2.AxisY2.MajorGrid.Enabled = false;
			chartArea2.AxisY2.MajorTickMark.Enabled = false;
			chartArea2.Name = "teoaeSpectrum";
			this.spectrumChart.ChartAreas.Add(chartArea2);
			resources.ApplyResources(this.spectrumChart, "spectrumChart");
			this.spectrumChart.Name = "spectrumChart";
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
			this.Detail.Controls.AddRange(new XRControl[]
			{
				this.xrLabel2, this.winControlContainer1, this.artefactText, this.stabilityText, this.resultText,
				this.stabilityValue, this.artefactValue, this.resultValue, this.xrLabel3, this.winControlContainer2
			});
			resources.ApplyResources(this.Detail, "Detail");
			this.Detail.Name = "Detail";
			this.Detail.StylePriority.UseFont = false;
			// 
			// TeoaeQuickDetailReportA4
			// 
			this.Bands.AddRange(new Band[] {this.TopMargin, this.BottomMargin, this.Detail});
			resources.ApplyResources(this, "$this");
			this.Version = "19.1";
			((ISupportInitialize) (this.waveForm)).EndInit();
			((ISupportInitialize) (this.spectrumChart)).EndInit();
			((ISupportInitialize) (this)).EndInit();
		}

		#endregion
	}
}
