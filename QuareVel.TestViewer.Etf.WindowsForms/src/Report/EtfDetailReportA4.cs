/*
 * Sets up the A4 ETF detail report; its static SubReportInformation labels the type as an A4,
 * half-page, test-detail report for the ETF test signature.
 */
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.UserInterface.Model.Reports;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Etf.WindowsForms.Report
{
    public class EtfDetailReportA4 : EtfReport
    {
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(EtfDetailReportA4), EtfTestInformation.TestTypeSignature);

        /// <summary>
        /// Calls the base with no layout service, so no header box is printed and the volume label
        /// starts at the top.
        /// </summary>
        public EtfDetailReportA4()
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        }
    }
}
