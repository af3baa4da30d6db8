/*
 * Registers the PTA audiogram as a full-page side-by-side entry on Letter paper. It subclasses the
 * A4 detail report directly and replaces only its static descriptor.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Pta.WindowsForms.Report;

/// <summary>
/// The audiogram of a PTA test as the side-by-side sub-report on Letter paper.
/// </summary>
public class PtaSideBySideReportLetter : PtaDetailReportA4
{
    /// <summary>
    /// Letter together with FullPage distinguishes this entry from PtaDetailReportLetter, which is
    /// Letter but HalfPage. Both keep TestDetail and the PTA signature.
    /// </summary>
    public new static readonly SubReportInformation SubReportInformation = new(ReportPaperFormat.Letter, SubReportPageConsumption.FullPage,
        SubReportContentType.TestDetail, typeof(PtaSideBySideReportLetter), PtaTestInformation.TestTypeSignature);

    /// <summary>
    /// No page size is set here, so the paper kind is whatever the A4 base constructor sets.
    /// </summary>
    public PtaSideBySideReportLetter(ISetupReportService setupReportService)
        : base(setupReportService)
    {
    }
}
