/*
 * Describes the A4 side-by-side report of a Magic screen test to the sub-report registry and sets
 * the matching DevExpress page size. All layout and filling come from the base class and the
 * layout service it is given. The descriptor is static, so it can be read without building a
 * report.
 */
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.MagicScreen.WindowsForms.Report
{
    /// <summary>
    /// The side-by-side column of a screening test on A4 paper.
    /// </summary>
    public class MagicScreenSideBySideReportA4 : MagicScreenSideBySideReport
    {
        /// <summary>
        /// A4, full page, test detail and the Magic screen signature. The Letter sibling differs
        /// only in its format and type.
        /// </summary>
        public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.FullPage, SubReportContentType.TestDetail, typeof(MagicScreenSideBySideReportA4), MagicScreenTestInformation.TestTypeSignature);

        public MagicScreenSideBySideReportA4(IProvideSideBySideReportLayoutService sideBySideReportLayoutService)
            : base(sideBySideReportLayoutService)
        {
            // PaperKind sets the DevExpress page size. It must agree with the A4 format named in
            // the descriptor.
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        }
    }
}
