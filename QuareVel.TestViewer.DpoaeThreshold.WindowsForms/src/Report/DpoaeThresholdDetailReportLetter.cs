/*
 * Sets up the Letter variant of the DPOAE threshold detail report. Its static SubReportInformation
 * labels the type as a Letter, half-page, test-detail report for the DPOAE threshold test
 * signature. The constructor uses the base's parameterless constructor and then sets the paper to
 * Letter.
 */
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.UserInterface.Model.Reports;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms.Report
{
    public class DpoaeThresholdDetailReportLetter : DpoaeThresholdReport
    {
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.Letter, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(DpoaeThresholdDetailReportLetter), DpoaeThresholdTestInformation.TestTypeSignature);

        public DpoaeThresholdDetailReportLetter()
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Letter;
        }
    }
}
