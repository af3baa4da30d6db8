/*
 * Base of the DPOAE threshold report classes. The constructor builds one detail band holding a
 * chart, plus a header label above it when a side-by-side layout service is given. Nothing is
 * drawn until BeforePrint, so ReportParameterSet must be assigned before printing. The handler
 * then reads the test from it, lays out the header if there is one, and fills the chart through
 * DpoaeThresholdChartHelper.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms.Report
{
    /// <summary>
    /// Prints the estimated thresholds of a DPOAE threshold test as the viewer draws them, and in
    /// the side-by-side layout the header box above them.
    /// </summary>
    public abstract class DpoaeThresholdReport : XtraReport, IAcceptReportParameterSet
    {
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        private readonly XRLabel _headerLabel = new XRLabel { Name = "headerLabel", HeightF = 25F, WidthF = 325F };
        private readonly Chart _chart = new Chart { Name = "chart1", Width = 325, Height = 250 };

        /// <summary>
        /// Without a layout service the report prints no header box, as a detail report.
        /// </summary>
        protected DpoaeThresholdReport(IProvideSideBySideReportLayoutService sideBySideReportLayoutService = null)
        {
            _sideBySideReportLayoutService = sideBySideReportLayoutService;
            _chart.ChartAreas.Add(new ChartArea("dpoaeThresholdChartArea"));
            // The chart images are added once here, before any test data is drawn.
            DpoaeThresholdChartHelper.AddImagesToChart(_chart);

            float top = 0F;
            var detail = new DetailBand { KeepTogether = true };
            if (_sideBySideReportLayoutService != null)
            {
                detail.Controls.Add(_headerLabel);
                // The chart starts at 30, leaving 5 units below the 25-high header label.
                top = 30F;
            }

            detail.Controls.Add(new WinControlContainer { Name = "chartContainer", WinControl = _chart, TopF = top, WidthF = 325F, HeightF = 250F });
            // The band is 5 units taller than the chart: 285 with a header box, 255 without.
            detail.HeightF = top + 255F;
            Bands.Add(detail);
            // Filling waits for BeforePrint because the parameter set is assigned after
            // construction.
            BeforePrint += OnBeforePrint;
        }

        public ReportParameterSet ReportParameterSet { get; set; }

        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // As in the other test reports: without a test id or the stored test nothing is filled,
            // and a missing test detail is the caller's error.
            if (ReportParameterSet == null ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out object testDetailId) || !(testDetailId is Guid) ||
                !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out object audiologyTestInformation) || !(audiologyTestInformation is AudiologyTestInformation))
            {
                return;
            }

            // Once the checks above pass, a missing detail entry, or one that is not
            // ITestInformation, throws and stops the print.
            if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object testDetailInformation) || !(testDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // Another test type is valid input but not for this report, so the chart stays empty.
            if (!(testDetailInformation is DpoaeThresholdTestInformation dpoaeThresholdTestInformation))
            {
                return;
            }

            // Only the side-by-side variant has a header box to lay out.
            _sideBySideReportLayoutService?.ApplyHeaderBoxLayout(_headerLabel, (AudiologyTestInformation)audiologyTestInformation, dpoaeThresholdTestInformation);
            DpoaeThresholdChartHelper.UpdateDpoaeThresholdChart(dpoaeThresholdTestInformation, _chart);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handler is detached before the chart it fills is disposed.
                BeforePrint -= OnBeforePrint;
                _chart.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
