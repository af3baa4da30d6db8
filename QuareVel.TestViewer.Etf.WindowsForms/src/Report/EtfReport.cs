/*
 * Builds one detail band in code and fills it only when printing starts. The BeforePrint handler
 * reads the test from ReportParameterSet and sets the header box through the layout service when
 * one was given. It then writes the ear canal volume label and draws the chart with
 * EtfChartHelper, the same helper the viewer uses. The chart is a Windows Forms control placed in
 * the band through a WinControlContainer. Subclasses choose the paper size and whether to pass a
 * layout service.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.Etf.WindowsForms.Report
{
    /// <summary>
    /// Prints an ETF test: its ear canal volume and admittance trace, and in the side-by-side
    /// layout the header box above them.
    /// </summary>
    public abstract class EtfReport : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Null for detail reports. When set, it adds the header label to the band and enables the
        /// header box call before printing.
        /// </summary>
        private readonly IProvideSideBySideReportLayoutService _sideBySideReportLayoutService;
        private readonly XRLabel _headerLabel = new XRLabel { Name = "headerLabel", HeightF = 25F, WidthF = 325F };
        private readonly XRLabel _ecvLabel = new XRLabel { Name = "ecvLabel", HeightF = 20F, WidthF = 325F };
        private readonly Chart _chart = new Chart { Name = "chart1", Width = 325, Height = 200 };

        /// <summary>
        /// Without a layout service the report prints no header box, as a detail report.
        /// </summary>
        protected EtfReport(IProvideSideBySideReportLayoutService sideBySideReportLayoutService = null)
        {
            _sideBySideReportLayoutService = sideBySideReportLayoutService;
            // With a header, everything moves down 30: the label sits at 30, the chart runs from
            // 55 to 255, and the band is 260 high. Without one, the label sits at 0, the chart at
            // 25, and the band is 230 high.
            float top = 0F;
            var detail = new DetailBand { KeepTogether = true };
            if (_sideBySideReportLayoutService != null)
            {
                detail.Controls.Add(_headerLabel);
                top = 30F;
            }

            _ecvLabel.TopF = top;
            detail.Controls.Add(_ecvLabel);
            detail.Controls.Add(new WinControlContainer { Name = "chartContainer", WinControl = _chart, TopF = top + 25F, WidthF = 325F, HeightF = 200F });
            detail.HeightF = top + 230F;
            Bands.Add(detail);
            // The controls are filled only when printing starts, so ReportParameterSet must be set
            // before then.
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

            if (!ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out object testDetailInformation) || !(testDetailInformation is ITestInformation))
            {
                throw new ArgumentNullException("TestDetailInformation");
            }

            // A test of another type is skipped quietly, leaving the label and chart unfilled.
            if (!(testDetailInformation is EtfTestInformation etfTestInformation))
            {
                return;
            }

            // The cast holds, because the first check returned unless the value was an
            // AudiologyTestInformation.
            _sideBySideReportLayoutService?.ApplyHeaderBoxLayout(_headerLabel, (AudiologyTestInformation)audiologyTestInformation, etfTestInformation);
            _ecvLabel.Text = EtfChartHelper.GetEcvText(etfTestInformation);
            EtfChartHelper.DrawEtfChart(_chart, etfTestInformation);
        }

        /// <summary>
        /// Also disposes the chart control that the container shows, after unhooking the print
        /// handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                _chart.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
