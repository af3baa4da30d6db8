/*
 * Fills the Letter-size test-detail page just before it prints. The constructor builds the
 * designer layout and hooks BeforePrint, and the handler reads the test detail id, the test detail
 * information and the optional audiology test information from ReportParameterSet. When these
 * check out, CreateGraph fills the header label, the three value labels and both charts, so the
 * caller must set ReportParameterSet before printing.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using QuareVel.Infrastructure.Annotations;

using DevExpress.XtraReports.UI;

using static QuareVel.Signatures;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;

using System;
using QuareVel.TestViewer.Teoae.Common.WindowsForms;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms.Report
{
    public partial class TeoaeDiagnosticSideBySideReportA4 : XtraReport, IAcceptReportParameterSet
    {
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        private readonly IProvideTestResultTextService _testResultService;
        private bool _isDisposed;

        /// <summary>
        /// Kept private so callers must pass both services; the public constructor chains here
        /// first.
        /// </summary>
        private TeoaeDiagnosticSideBySideReportA4()
        {
            InitializeComponent();

            BeforePrint += OnBeforePrint;
        }

        public TeoaeDiagnosticSideBySideReportA4(
            [NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService, 
            [NotNull] IProvideTestResultTextService testResultService)
            : this()
        {
            // The designer layout already exists when these checks throw ArgumentNullException.
            if (sideBySideReportLayoutService == null)
            {
                throw new ArgumentNullException(nameof(sideBySideReportLayoutService));
            }
            if (testResultService == null)
            {
                throw new ArgumentNullException(nameof(testResultService));
            }
            _testResultService = testResultService;
            _sideBySideReportLayoutService = sideBySideReportLayoutService;
        }

        protected override void Dispose(bool disposing)
        {
            // _isDisposed is set only on the disposing path, so a repeated Dispose skips unhooking
            // and the base call.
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

        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            object objValue;
            // With no parameter set, no id, or an id that is not a Guid, the handler returns and
            // the designer layout prints unchanged.
            if ((ReportParameterSet == null)
                || !ReportParameterSet.TryGetValue(ReportParameterTestDetailId, out objValue) 
                || !(objValue is Guid))
            {
                return;
            }

            object testDetailInformationValue;
            if ((ReportParameterSet == null)
                || !ReportParameterSet.TryGetValue(ReportParameterTestDetailInformation, out testDetailInformationValue)
                || !(testDetailInformationValue is ITestInformation))
            {
                // Once an id is present, missing or wrongly typed test information is an error,
                // not a skip.
                throw new ArgumentNullException("TestDetailInformation");
            }

            var info = testDetailInformationValue as TeoaeDiagnosticTestInformation;
            // Information of another test type passes the ITestInformation check but is skipped
            // here.
            if (info == null)
            {
                return;
            }

            // Audiology information is optional: the TryGetValue result is ignored and the as-cast
            // passes null when it is absent or of another type.
            ReportParameterSet.TryGetValue(ReportParameterAudiologyTestInformation, out var audiologyTestInformation);
            CreateGraph(audiologyTestInformation as AudiologyTestInformation, info);
        }

        private void CreateGraph(AudiologyTestInformation audiologyTestInformation, TeoaeDiagnosticTestInformation teoaeDiagnosticTestInformation)
        {
            if (teoaeDiagnosticTestInformation == null)
            {
                return;
            }

            _sideBySideReportLayoutService.ApplyHeaderBoxLayout(xrLabel2, audiologyTestInformation, teoaeDiagnosticTestInformation);
            // The ##0 pattern keeps at least one digit and adds no separators, so 0 gives "0 %"
            // and 1234 gives "1234 %".
            artefactValue.Text      = string.Format("{0:##0} %", teoaeDiagnosticTestInformation.Artefact);
            stabilityValue.Text     = $"{teoaeDiagnosticTestInformation.Stability:##0} %";
            resultValue.Text        = _testResultService.GetDetailTestResultName(teoaeDiagnosticTestInformation.TestResult);

            // The shared viewer methods draw into the chart controls the designer placed in
            // WinControlContainers.
            TeoaeDiagnosticTestViewer.UpdateStackedChart(teoaeDiagnosticTestInformation, stackedChart);
            TeoaeDiagnosticTestViewer.UpdateWaveChart(teoaeDiagnosticTestInformation, waveForm);
        }

        public ReportParameterSet ReportParameterSet { get; set; }
    }
}
