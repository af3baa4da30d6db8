using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.TestViewer.MagicAudio.WindowsForms;
using QuareVel.TestViewer.MagicAudio.WindowsForms.Report;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The viewer and the reports show the audiogram as a chart, which Mono's charting does not
/// implement: the reports' lookup is tested.
/// </summary>
public class MagicAudioTests
{
    [Fact]
    public void ReportsAreFoundAsThePatientReportsAskForThem()
    {
        Assert.Equal(new[] { typeof(MagicAudioDetailReportA4), typeof(MagicAudioDetailReportLetter), typeof(MagicAudioSideBySideReportA4), typeof(MagicAudioSideBySideReportLetter) },
            Container.FindReports(MagicAudioSubReportRegistrationService.RegisterSubReports, MagicAudioTestInformation.TestTypeSignature));
    }
}
