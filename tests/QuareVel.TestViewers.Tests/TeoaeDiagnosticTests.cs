/*
 * Registers the TEOAE diagnostic sub-reports into a registry taken from an unconfigured container.
 * It then looks up the test-detail report for each paper format and page use. Half-page slots must
 * give the detail reports and full-page slots the side-by-side reports.
 */
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms;
using QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The TEOAE diagnostic viewer and its reports draw their results with Mono's chart control, which
/// cannot be built here, so this test checks which report the patient reports get for each slot.
/// </summary>
public class TeoaeDiagnosticTests
{
    [Fact]
    public void DetailAndSideBySideSlotsOfBothPaperFormatsGetTheirOwnReport()
    {
        // Container.Create with no registration delegates still resolves the sub-report registry.
        var registry = Container.Create().Resolve<IProvideSubReportRegistrationService>();
        TeoaeDiagnosticSubReportRegistrationService.RegisterSubReports(registry);

        // A failed TryGet yields null, so a missing slot fails as an unequal assertion, not an
        // exception.
        Type Slot(ReportPaperFormat paper, SubReportPageConsumption page) =>
            registry.TryGet(new SubReportInformation { PaperFormat = paper, PageConsumption = page, ContentType = SubReportContentType.TestDetail,
                DetailReportSignature = TeoaeDiagnosticTestInformation.TestTypeSignature }, out var type) ? type : null;

        Assert.Equal(typeof(TeoaeDiagnosticDetailReportA4), Slot(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage));
        Assert.Equal(typeof(TeoaeDiagnosticDetailReportLetter), Slot(ReportPaperFormat.Letter, SubReportPageConsumption.HalfPage));
        Assert.Equal(typeof(TeoaeDiagnosticSideBySideReportA4), Slot(ReportPaperFormat.A4, SubReportPageConsumption.FullPage));
        Assert.Equal(typeof(TeoaeDiagnosticSideBySideReportLetter), Slot(ReportPaperFormat.Letter, SubReportPageConsumption.FullPage));
    }
}
