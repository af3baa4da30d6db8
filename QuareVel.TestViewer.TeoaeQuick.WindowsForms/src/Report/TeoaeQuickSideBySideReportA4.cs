/*
 * Leaves the TEOAE quick A4 detail report's content and behaviour as they are and only adds a
 * separate sub-report registration record that names this derived type.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.TeoaeQuick.WindowsForms.Report
{
    /// <summary>
    /// The TEOAE quick test on the side-by-side report, A4 paper: the detail report's values and
    /// charts, registered for the side-by-side layout.
    /// </summary>
    public class TeoaeQuickSideBySideReportA4 : TeoaeQuickDetailReportA4
    {
        /// <summary>
        /// The new modifier hides the base class's static field, so code reading
        /// SubReportInformation through this type gets a full-page A4 test-detail record pointing
        /// at TeoaeQuickSideBySideReportA4 instead of the base report.
        /// </summary>
        public new static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.A4,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof(TeoaeQuickSideBySideReportA4),
            TeoaeQuickTestInformation.TestTypeSignature);

        /// <summary>
        /// The result-text service goes straight to the base constructor; this class keeps no state
        /// of its own.
        /// </summary>
        public TeoaeQuickSideBySideReportA4([NotNull] IProvideTestResultTextService testResultService)
            : base(testResultService)
        {
        }
    }
}
