/*
 * Fills this A4 half-page ABR report when printing starts, not when it is constructed.
 * OnBeforePrint reads the test id and test information from ReportParameterSet and plots the
 * response chart, which also produces the UI traces and norm area set. Those traces feed the
 * detail data service, the latency plot and, through the shared parameter set, the appended
 * subreport. The latency chart is drawn only for tests that are neither quick ABR, eABR nor
 * ECochG.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Services.LatencyDiagram;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
	/// <summary>
	/// This report contains only exactly one abr test drawn.
	/// </summary>
	public partial class AbrDetailReportA4 : XtraReport, IAcceptReportParameterSet
	{
		private readonly AbrViewerSettingsProviderService _abrSettingsService;
		private readonly IProvideUiReportAbrDetailDataService _abrUiReportAbrDetailDataProviderService;
		private readonly AbrDiagramPlotService _abrDiagramPlotService;
		private readonly AbrDetailDataProviderService _uiAbrDetailDataProviderService;
		private readonly LevelLatencyDiagramPlotService _levelLatencyDiagramPlotService;
		/// <summary>
		/// Only one of these two subreports is appended per print, chosen by test type.
		/// </summary>
		private readonly AbrTestDetailsSubReportA4 _abrTestDetailSubReportA4;
		private readonly AbrShortTestDetailsSubReportA4 _abrShortTestDetailSubReportA4;

		/// <summary>
		/// The public constructor chains here, so InitializeComponent runs and the BeforePrint
		/// handler is attached before any dependency is checked.
		/// </summary>
		private AbrDetailReportA4()
		{
			this.InitializeComponent();
			this.BeforePrint += OnBeforePrint;
		}

		public AbrDetailReportA4(
			[NotNull] AbrViewerSettingsProviderService abrViewerSettingsProviderService,
			[NotNull] IProvideUiReportAbrDetailDataService abrUiReportAbrDetailDataProviderService,
			[NotNull] AbrDiagramPlotService abrDiagramPlotService,
			[NotNull] LevelLatencyDiagramPlotService abrLevelLatencyDiagramPlotService,
			[NotNull] AbrDetailDataProviderService abrDetailDataProviderService,
			[NotNull] AbrTestDetailsSubReportA4 abrTestDetailSubReportA4,
			[NotNull] AbrShortTestDetailsSubReportA4 abrShortTestDetailSubReportA4)
			: this()
		{
			// Each dependency is checked in turn, and the first null one throws
			// ArgumentNullException naming that parameter.
			if (abrViewerSettingsProviderService == null) {
				throw new ArgumentNullException(nameof(abrViewerSettingsProviderService));
			}

			if (abrUiReportAbrDetailDataProviderService == null) {
				throw new ArgumentNullException(nameof(abrUiReportAbrDetailDataProviderService));
			}

			if (abrDiagramPlotService == null) {
				throw new ArgumentNullException(nameof(abrDiagramPlotService));
			}

			if (abrLevelLatencyDiagramPlotService == null) {
				throw new ArgumentNullException(nameof(abrLevelLatencyDiagramPlotService));
			}

			if (abrDetailDataProviderService == null) {
				throw new ArgumentNullException(nameof(abrDetailDataProviderService));
			}

			if (abrTestDetailSubReportA4 == null) {
				throw new ArgumentNullException(nameof(abrTestDetailSubReportA4));
			}

			if (abrShortTestDetailSubReportA4 == null) {
				throw new ArgumentNullException(nameof(abrShortTestDetailSubReportA4));
			}

			_abrSettingsService = abrViewerSettingsProviderService;
			_abrUiReportAbrDetailDataProviderService = abrUiReportAbrDetailDataProviderService;
			_abrDiagramPlotService = abrDiagramPlotService;
			_uiAbrDetailDataProviderService = abrDetailDataProviderService;
			_levelLatencyDiagramPlotService = abrLevelLatencyDiagramPlotService;
			_abrTestDetailSubReportA4 = abrTestDetailSubReportA4;
			_abrShortTestDetailSubReportA4 = abrShortTestDetailSubReportA4;
		}

		/// <summary>
		/// Describes this report to the subreport infrastructure as A4, half-page, test-detail
		/// content, keyed to the quick ABR test type signature.
		/// </summary>
		public static readonly SubReportInformation SubReportInformation = new
			SubReportInformation(
				ReportPaperFormat.A4,
				SubReportPageConsumption.HalfPage,
				SubReportContentType.TestDetail,
				typeof(AbrDetailReportA4),
				QuareVel.AudiologyTestManagement.Model.Abr.AbrQuickTestInformation.TestTypeSignature);

		// IAcceptReportParameterSet implementation

		public ReportParameterSet ReportParameterSet { get; set; }

		private void OnBeforePrint(object sender, PrintEventArgs e)
		{
			// Load AbrTestInformation data
			object abrTestInformationId;
			// A missing parameter set, a missing id, or an id that is not a Guid ends printing
			// quietly. The report then keeps its designer defaults, so the Hi-Cut cell still reads
			// "2 kHz".
			if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out abrTestInformationId) ||
				!(abrTestInformationId is Guid)) {
				return;
			}

			object abrInformation;
			// Once an id is present, missing or wrongly typed test information is treated as an
			// error rather than a quiet return.
			if (ReportParameterSet == null ||
				!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out abrInformation) ||
				!(abrInformation is AudiologyTestManagement.Contracts.Model.ITestInformation)) {
				throw new ArgumentNullException("TestDetailInformation");
			}

			// Test information that is an ITestInformation but not an AbrQuickTestInformation also
			// returns quietly, with nothing plotted.
			var quickAbrInformation = abrInformation as
				AudiologyTestManagement.Model.Abr.AbrQuickTestInformation;

			if (quickAbrInformation == null) {
				return;
			}

			// The marker is read before FixJewetts is called, so the plot receives the marker as
			// it stood before that call.
			var quickJewett = quickAbrInformation.GetLatestJewettMarkerOrDefault();
			quickAbrInformation.FixJewetts();

			var isQuickAbr = quickAbrInformation.IsQuickAbr();
			var isEAbr = quickAbrInformation.IsEAbr();
			var isECochG = quickAbrInformation.IsECochG();

			// load view settings
			AbrViewerSettings abrViewerSettings = null;
			if (abrViewerSettings == null) {
				abrViewerSettings = _abrSettingsService.CreateSettingsFromTestInformation(quickAbrInformation);
			}
			Dictionary<int, UiAbrTrace> uiAbrTraces;
			NormAreaSet normAreaSet = null;
			// The chart is three units smaller than its container in both directions. For example,
			// a container about 449 by 320 gives a chart about 446 by 317.
			var newRespChart = new Chart() { Width = _pccAbrChart.Width - 3, Height = _pccAbrChart.Height - 3 };
			try {
				// The try/finally resumes layout even if Plot throws. Plot fills uiAbrTraces and
				// normAreaSet, which every later step needs, so it must run first.
				this.SuspendLayout();
				_abrDiagramPlotService.Plot(newRespChart, quickAbrInformation, quickJewett, abrViewerSettings,
					out uiAbrTraces, out normAreaSet);

				_pccAbrChart.PrintableComponent = newRespChart;
			} finally {
				this.ResumeLayout();
			}
			// read in ui report abr detail data service
			var uiReportData = _abrUiReportAbrDetailDataProviderService.Get(quickAbrInformation, uiAbrTraces);

			// The report data is built from the traces the response plot produced, so this call
			// must follow that plot.
			AssignAbrDetailInformation(uiReportData);

			// Quick ABR, eABR and ECochG tests leave the latency container empty. Other tests plot
			// latencies against the norm area set returned by the response plot.
			if (!isECochG && !isQuickAbr && !isEAbr) {
				// plot latency diagram
				try {
					this.SuspendLayout();
					var newLatencyChart = new Chart() {
						Width = _pccLatencyChart.Width - 3,
						Height = _pccLatencyChart.Height - 3
					};
					_levelLatencyDiagramPlotService.Plot(uiAbrTraces, quickAbrInformation, normAreaSet, newLatencyChart, true);
					_pccLatencyChart.PrintableComponent = newLatencyChart;
				} finally {
					this.ResumeLayout();
				}
			}
			// pass ui traces to the sub reports
			ReportParameterSet.Add(new ReportParameter {
				Name = LocalSignatures.UiAbrTracesReportParameter,
				Value = uiAbrTraces
			});

			// The traces are added to ReportParameterSet before this point, and the subreport
			// receives that same set. Quick ABR and ECochG get the short details. Everything else,
			// eABR included, gets the full details, even though eABR skipped the latency chart.
			if (quickAbrInformation.IsQuickAbr() || quickAbrInformation.IsECochG()) {
				this.AppendSubReport(
					_abrShortTestDetailSubReportA4,
					ReportParameterSet,
					ReportContentPosition.Detail,
					-1,
					false);
			} else {
				this.AppendSubReport(
					_abrTestDetailSubReportA4,
					ReportParameterSet,
					ReportContentPosition.Detail,
					-1,
					false);
			}
		}

		/// <summary>
		/// Copies the service's strings into the table cells. The stimulus-rate caption itself is
		/// overwritten with StimulusRateType, so that row's label comes from the data. Missing
		/// stimulus options or averages hide both the caption and the value. Missing additional
		/// data leaves the shrinkable label empty.
		/// </summary>
		private void AssignAbrDetailInformation([NotNull] UiReportAbrDetailData uiReportData)
		{
			if (uiReportData == null) {
				throw new ArgumentNullException(nameof(uiReportData));
			}

			xrStimulusTypeValue.Text = uiReportData.StimulusType;
			xrStimulusPolarityValue.Text = uiReportData.StimulusPolarity;
			xrLabelStimulusRate.Text = uiReportData.StimulusRateType;
			xrStimulusIntervalValue.Text = uiReportData.StimulusIntervall;
			if (uiReportData.HasStimulusOptions) {
				xrStimulusOptionsValue.Text = uiReportData.StimulusOptions;
			} else {
				xrLabelStimulusOption.Visible = false;
				xrStimulusOptionsValue.Visible = false;
			}
			if (!uiReportData.HasAverages) {
				xrLabelAverages.Visible = false;
				xrAveragesValue.Visible = false;
			}
			else {
				xrAveragesValue.Text = uiReportData.Averages;
			}
			xrLoCut.Text = uiReportData.LoCut;
			xrHiCut.Text = uiReportData.HiCut;
			xrAcFilter.Text = uiReportData.AcFilter;
			xrArtefact.Text = uiReportData.Artefact;
			if (uiReportData.HasAdditinalTestData) {
				xrAddtionalInformation.Text = uiReportData.AdditionalTestData;
			}
		}

		/// <summary>
		/// Disposes the designer's components container only on an explicit dispose, then lets the
		/// base report release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
