/*
 * Sets up the A4 variant of the DPOAE threshold side-by-side report. Its static
 * SubReportInformation labels the type as an A4, full-page, test-detail report for the DPOAE
 * threshold test signature. The constructor hands the side-by-side layout service to the base
 * report and then sets the paper to A4.
 */
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms.Report
{
    public class DpoaeThresholdSideBySideReportA4 : DpoaeThresholdReport
    {
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.FullPage, SubReportContentType.TestDetail, typeof(DpoaeThresholdSideBySideReportA4), DpoaeThresholdTestInformation.TestTypeSignature);

        public DpoaeThresholdSideBySideReportA4(IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            : base(sideBySideReportLayoutService)
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        }
    }
}
