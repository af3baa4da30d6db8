/*
 * Sets up the Letter ETF side-by-side report. Its static SubReportInformation labels the type as a
 * Letter, full-page, test-detail report for the ETF test signature.
 */
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Etf.WindowsForms.Report
{
    public class EtfSideBySideReportLetter : EtfReport
    {
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.Letter, SubReportPageConsumption.FullPage, SubReportContentType.TestDetail, typeof(EtfSideBySideReportLetter), EtfTestInformation.TestTypeSignature);

        /// <summary>
        /// Passing the layout service makes the base add the header label and shift the content
        /// down 30.
        /// </summary>
        public EtfSideBySideReportLetter(IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            : base(sideBySideReportLayoutService)
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Letter;
        }
    }
}
