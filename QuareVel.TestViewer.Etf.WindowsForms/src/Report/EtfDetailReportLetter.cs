/*
 * Sets up the Letter ETF detail report; its static SubReportInformation labels the type as a
 * Letter, half-page, test-detail report for the ETF test signature.
 */
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.UserInterface.Model.Reports;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Etf.WindowsForms.Report
{
    public class EtfDetailReportLetter : EtfReport
    {
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.Letter, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(EtfDetailReportLetter), EtfTestInformation.TestTypeSignature);

        /// <summary>
        /// Calls the base with no layout service, so no header box is printed and the volume label
        /// starts at the top.
        /// </summary>
        public EtfDetailReportLetter()
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Letter;
        }
    }
}
