/*
 * Sets up the A4 variant of the DPOAE threshold detail report. Its static SubReportInformation
 * labels the type as an A4, half-page, test-detail report for the DPOAE threshold test signature.
 * The constructor uses the base's parameterless constructor and then sets the paper to A4.
 */
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.UserInterface.Model.Reports;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms.Report
{
    public class DpoaeThresholdDetailReportA4 : DpoaeThresholdReport
    {
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(DpoaeThresholdDetailReportA4), DpoaeThresholdTestInformation.TestTypeSignature);

        public DpoaeThresholdDetailReportA4()
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        }
    }
}
