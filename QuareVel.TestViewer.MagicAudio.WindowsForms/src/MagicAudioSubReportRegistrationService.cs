/*
 * Registers the sub-report information of the four MagicAudio reports (detail and side-by-side,
 * each in A4 and Letter) with the given service. The service is used without a null check.
 */
using QuareVel.TestViewer.MagicAudio.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;


namespace QuareVel.TestViewer.MagicAudio.WindowsForms
{
    public class MagicAudioSubReportRegistrationService
    {
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            subReportRegistrationService.Register(MagicAudioDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(MagicAudioDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(MagicAudioSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(MagicAudioSideBySideReportLetter.SubReportInformation);
        }
    }
}
