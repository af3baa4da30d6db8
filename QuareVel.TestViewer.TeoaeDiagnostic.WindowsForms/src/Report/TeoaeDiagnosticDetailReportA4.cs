/*
 * Turns the A4 TEOAE diagnostic side-by-side report into a half-page detail entry. The class
 * inherits the header, values and charts and adds only a new static descriptor. Both services are
 * forwarded to the base, so everything done at print time is the base's.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.Infrastructure.Annotations;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms.Report
{
    /// <summary>
    /// The TEOAE diagnostic test detail report on A4 paper: the side-by-side report's header, values and
    /// charts, registered as the test's detail report.
    /// </summary>
    public class TeoaeDiagnosticDetailReportA4 : TeoaeDiagnosticSideBySideReportA4
    {
        /// <summary>
        /// new hides the side-by-side class's field. Code naming this type reads the half-page test
        /// detail entry, and code naming the base still reads the base's own.
        /// </summary>
        public new static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4,
            SubReportPageConsumption.HalfPage,
            SubReportContentType.TestDetail,
            typeof(TeoaeDiagnosticDetailReportA4),
            TeoaeDiagnosticTestInformation.TestTypeSignature);

        /// <summary>
        /// Both services are forwarded to the base unchanged. Nothing of this class's own is set,
        /// not even the paper kind.
        /// </summary>
        public TeoaeDiagnosticDetailReportA4(
            [NotNull] IProvideSideBySideReportLayoutService sideBySideReportLayoutService,
            [NotNull] IProvideTestResultTextService testResultService)
            : base(sideBySideReportLayoutService, testResultService)
        {
        }
    }
}
