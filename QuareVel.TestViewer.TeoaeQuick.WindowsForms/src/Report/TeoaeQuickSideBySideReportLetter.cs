/*
 * Makes the TEOAE quick Letter detail report usable as a full-page side-by-side entry by
 * inheriting it and hiding its static descriptor. The base class keeps all the filling. This class
 * changes only what the entry states about page use.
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
    /// The TEOAE quick test on the side-by-side report, Letter paper: the detail report's values and
    /// charts, registered for the side-by-side layout.
    /// </summary>
    public class TeoaeQuickSideBySideReportLetter : TeoaeQuickDetailReportLetter
    {
        /// <summary>
        /// FullPage with TestDetail content and the quick test signature. The base field stays in
        /// place for code that names the base type.
        /// </summary>
        public new static readonly SubReportInformation SubReportInformation = new SubReportInformation(
            ReportPaperFormat.Letter,
            SubReportPageConsumption.FullPage,
            SubReportContentType.TestDetail,
            typeof(TeoaeQuickSideBySideReportLetter),
            TeoaeQuickTestInformation.TestTypeSignature);

        /// <summary>
        /// Only the result-text service is forwarded. Unlike the diagnostic reports, no layout
        /// service is taken.
        /// </summary>
        public TeoaeQuickSideBySideReportLetter([NotNull] IProvideTestResultTextService testResultService)
            : base(testResultService)
        {
        }
    }
}
