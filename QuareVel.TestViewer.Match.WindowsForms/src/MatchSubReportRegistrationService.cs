/*
 * Hands the static descriptors of the four Match report classes, detail and side-by-side on A4 and
 * Letter, to one registration service.
 */
namespace QuareVel.TestViewer.Match.WindowsForms
{
    using UserInterface.Contracts.Reports.Services;
    using QuareVel.TestViewer.Match.WindowsForms.Report;

    /// <summary>
    /// Makes the four Match report layouts known to the sub-report registry.
    /// </summary>
    public static class MatchSubReportRegistrationService
    {
        public static void RegisterDpoaeDiagnosticSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            subReportRegistrationService.Register(MatchDetailReportA4.SubReportInformation);
            // MatchDetailReportLetter hides the A4 field with new, so naming this class registers
            // the Letter, half-page entry rather than the A4 one a second time.
            subReportRegistrationService.Register(MatchDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(MatchSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(MatchSideBySideReportLetter.SubReportInformation);
        }
    }
}
