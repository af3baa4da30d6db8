/*
 * Registers the tympanometry sub-reports into a registry from an unconfigured container and
 * queries it the way the patient reports do. Half-page slots must give the detail reports and
 * full-page slots the side-by-side reports, one per paper format.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.TestViewer.Tymp.WindowsForms;
using QuareVel.TestViewer.Tymp.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The tympanometry viewer and its reports draw the tympanogram with Mono's chart control, which
/// cannot be built here, so this test checks which report the patient reports get for each slot.
/// </summary>
public class TympTests
{
    [Fact]
    public void DetailAndSideBySideSlotsOfBothPaperFormatsGetTheirOwnReport()
    {
        var registry = Container.Create().Resolve<IProvideSubReportRegistrationService>();
        TympSubReportRegistrationService.RegisterSubReports(registry);

        // TryGet's false result maps to null, so the equality check reports a missing slot instead
        // of throwing.
        Type Slot(ReportPaperFormat paper, SubReportPageConsumption page) =>
            registry.TryGet(new SubReportInformation { PaperFormat = paper, PageConsumption = page, ContentType = SubReportContentType.TestDetail,
                DetailReportSignature = TympTestInformation.TestTypeSignature }, out var type) ? type : null;

        // Same key for every slot except paper format and page use.
        Assert.Equal(typeof(TympDetailReportA4), Slot(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage));
        Assert.Equal(typeof(TympDetailReportLetter), Slot(ReportPaperFormat.Letter, SubReportPageConsumption.HalfPage));
        Assert.Equal(typeof(TympSideBySideReportA4), Slot(ReportPaperFormat.A4, SubReportPageConsumption.FullPage));
        Assert.Equal(typeof(TympSideBySideReportLetter), Slot(ReportPaperFormat.Letter, SubReportPageConsumption.FullPage));
    }
}
