/*
 * Fills the letter-format ASSR detail subreport when printing starts. The constructor hooks
 * OnBeforePrint to BeforePrint. That handler takes the test detail from ReportParameterSet, which
 * must be set before printing, and passes it to BindTestResultGridData. That method writes the
 * parameter summary into the settings label and fills the threshold chart for adaptive tests. It
 * then adds one detail table per ear, or two for combined ear codes, and ends with a legend note.
 * Each control it creates is recorded in _addedControls, so a later print can remove it first.
 */
using System;
using System.Collections.Generic;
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

namespace QuareVel.TestViewer.Assr.WindowsForms.Report
{
	/// <summary>
	/// Implements the ASSR detail report in letter format
	/// </summary>
	public partial class AssrDetailReportLetter : XtraReport, IAcceptReportParameterSet
	{
		#region Private Fields

		/// <summary>
		/// Converts stored device values for display, and is shared by the parameter summary, the
		/// chart and the detail tables.
		/// </summary>
		private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;
		private bool _isDisposed;
		/// <summary>
		/// Holds the controls created by BindTestResultGridData, so the next run can take them out
		/// of the Detail band before adding new ones.
		/// </summary>
		private readonly List<XRControl> _addedControls = new List<XRControl>();

		#endregion Private Fields

		#region Constructor / Destructor

		/// <summary>
		/// The public constructor chains here, so the designer layout exists and the print handler
		/// is attached before the service is stored.
		/// </summary>
		private AssrDetailReportLetter()
		{
			InitializeComponent();
			BeforePrint += OnBeforePrint;
		}

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="convertFlashToPcDataValueService">The service to convert the ASSR specific presentation values for the UI</param>
		public AssrDetailReportLetter([NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
			: this()
		{
			if (convertFlashToPcDataValueService == null) {
				throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
			}
			_convertFlashToPcDataValueService = convertFlashToPcDataValueService;
		}

		/// <see cref="XtraReport" />
		protected override void Dispose(bool disposing)
		{
			// Once a disposing call has run, later calls return here, so the handler is not
			// unhooked twice.
			if (_isDisposed) {
				return;
			}

			if (disposing) {
				BeforePrint -= OnBeforePrint;
				components?.Dispose();
				_isDisposed = true;
			}
			base.Dispose(disposing);
		}
		#endregion Constructor / Destructor

		#region Public Properties

		/// <summary>
		/// The parameters handed over to the report
		/// </summary>
		public ReportParameterSet ReportParameterSet { get; set; }

		#endregion Public Properties

		#region Private EventHandlers

		/// <summary>
		/// The event handler that is sent from the viewer subreport provider to prepare the data of the subreport.
		/// In this event the data is loaded for representation.
		/// </summary>
		private void OnBeforePrint(object sender, PrintEventArgs e)
		{
			// A missing or mistyped parameter makes the handler return and leaves the band as
			// designed. A Guid test detail id and an AudiologyTestInformation must both be
			// present, although only the test detail is used below.
			if (ReportParameterSet == null) {
				return;
			}
			if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testDetailId)) {
				return;
			}
			if (!(testDetailId is Guid)) {
				return;
			}
			if (ReportParameterSet == null) {
				return;
			}
			if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var audiologyTestInformationObj)) {
				return;
			}
			if (!(audiologyTestInformationObj is AudiologyTestInformation audiologyTestInformation)) {
				return;
			}
			// Unlike the checks above, a missing test detail, or one that is not an
			// ITestInformation, throws instead of returning.
			if (ReportParameterSet == null) {
				throw new ArgumentNullException("TestDetailInformation");
			}
			if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testDetailInformationObj)) {
				throw new ArgumentNullException("TestDetailInformation");
			}
			if (!(testDetailInformationObj is ITestInformation)) {
				throw new ArgumentNullException("TestDetailInformation");
			}
			// An ITestInformation of another test type passes the checks above but is skipped
			// here.
			var testDetail = testDetailInformationObj as AssrTestInformation;
			if (testDetail == null) {
				return;
			}
			BindTestResultGridData(testDetail);
		}

		#endregion Private EventHandlers

		#region Private helper 

		/// <summary>
		/// Update the values in the test detail grid
		/// </summary>
		private void BindTestResultGridData(AssrTestInformation testDetail)
		{
			if (testDetail == null) {
				return;
			}
			// Remove the controls added by an earlier run so they are not shown twice.
			AssrViewHelper.RemoveAddedControls(Detail, _addedControls);
			// The summary text is built from the converted ASSR point list.
			var testParameterString = AssrViewHelper.GetTestParameterSummary(testDetail.GetAssrPointList(_convertFlashToPcDataValueService).ToList());
			xrLabelTestSettings.Text = testParameterString;

			// Only adaptive tests fill the threshold chart, which is updated for BothEars whatever
			// the test's own ear is.
			if (testDetail.CheckIsAssrAdaptiveTest()) {
				AssrViewHelper.InitializeAssrAdaptiveChart(_assrAdaptiveChart);
				AssrViewHelper.UpdateAssrThresholdChart(testDetail, _assrAdaptiveChart, _convertFlashToPcDataValueService, DeviceEarCode.BothEars);
			}

			XRControl lastControl;
			// row for right ear
			switch (testDetail.Ear) {
				// Combined ear codes get two tables, right ear first, each under its own label.
				// Any other ear gets one table for testDetail.Ear.
				case DeviceEarCode.BothEarsObsolete:
				case DeviceEarCode.BothEars:
				case DeviceEarCode.BothLoudspeakers:
					var labelRightEar = new XRLabel(){ Text = CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightEar };
					var xrAssrDetailTableRightEar = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.RightEar, testDetail, Font, _convertFlashToPcDataValueService);
					xrAssrDetailTableRightEar.KeepTogether = true;
					// The first new control follows the chart container for adaptive tests and the
					// settings label otherwise. Each later control is passed the one added just
					// before it.
					Detail.AddControlToBand(labelRightEar, testDetail.CheckIsAssrAdaptiveTest() ? (XRControl)winControlContainer2: xrLabelTestSettings, 10);
					Detail.AddControlToBand(xrAssrDetailTableRightEar, labelRightEar, 10);
					// Add the left control then
					var labelLeftEar = new XRLabel(){ Text = CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftEar };
					Detail.AddControlToBand(labelLeftEar, xrAssrDetailTableRightEar, 10);

					var xrAssrDetailTableLeftEar = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.LeftEar, testDetail, Font, _convertFlashToPcDataValueService);
					xrAssrDetailTableLeftEar.KeepTogether = true;
					Detail.AddControlToBand(xrAssrDetailTableLeftEar, labelLeftEar, 10);
					// lastControl keeps the bottom-most table, so the legend note can be placed
					// under it.
					lastControl = xrAssrDetailTableLeftEar;
					// All four are recorded, so the next BindTestResultGridData run removes them.
					_addedControls.AddRange(new XRControl[] { labelRightEar, xrAssrDetailTableRightEar, labelLeftEar, xrAssrDetailTableLeftEar });
					break;
				default:
					var xrAssrDetailTable = AssrViewHelper.CreateDetailXrTable(testDetail.Ear, testDetail, Font, _convertFlashToPcDataValueService);
					xrAssrDetailTable.KeepTogether = true;
					// This uses the same anchor choice as the right-ear label in the combined
					// case.
					Detail.AddControlToBand(xrAssrDetailTable, testDetail.CheckIsAssrAdaptiveTest() ? (XRControl)winControlContainer2 : xrLabelTestSettings, 10);
					lastControl = xrAssrDetailTable;
					_addedControls.Add(xrAssrDetailTable);
					break;
			}

			// Add the note at the end
			var xrLabelNote = AssrViewHelper.CreateDetailLegendTableOneRow(Font);
			xrLabelNote.KeepTogether = true;
			// The note goes at x 100, 5 units below the bottom of lastControl. A table at Y 200
			// with height 80 puts it at Y 285.
			xrLabelNote.LocationF = new PointF(100, lastControl.Location.Y + lastControl.Height + 5);
			xrLabelNote.Width = 500;
			Detail.AddControlToBand(xrLabelNote);
			// The note is recorded like the tables, so a repeat print does not show two notes.
			_addedControls.Add(xrLabelNote);
		}

		#endregion Private helper
	}
}
