/*
 * Registers the PTA audiogram as a full-page side-by-side entry on A4 by subclassing the A4 detail
 * report. Only the static descriptor is new.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Model.Reports.SubReports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewer.Pta.WindowsForms.Report;

/// <summary>
/// The audiogram of a PTA test as the side-by-side sub-report on A4 paper.
/// </summary>
public class PtaSideBySideReportA4 : PtaDetailReportA4
{
    /// <summary>
    /// Shadows the base descriptor with new. The content type stays TestDetail, so full-page
    /// consumption is what sets it apart from the half-page Letter detail entry.
    /// </summary>
    public new static readonly SubReportInformation SubReportInformation = new(ReportPaperFormat.A4, SubReportPageConsumption.FullPage,
        SubReportContentType.TestDetail, typeof(PtaSideBySideReportA4), PtaTestInformation.TestTypeSignature);

    /// <summary>
    /// The setup service is passed to the base unchanged, and rendering is the A4 detail report's.
    /// </summary>
    public PtaSideBySideReportA4(ISetupReportService setupReportService)
        : base(setupReportService)
    {
    }
}
