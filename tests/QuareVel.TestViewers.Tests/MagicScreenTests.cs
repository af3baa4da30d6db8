/*
 * Builds a left-ear screening test through DeviceImage. The first test checks the viewer's result
 * grid and ear images. The second checks the detail report's grid and the report lookup for this
 * test type. Grid rows are read by property name through reflection.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.TestViewer.MagicScreen.WindowsForms;
using QuareVel.TestViewer.MagicScreen.WindowsForms.Report;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Reports.DevExpress;

namespace QuareVel.TestViewers.Tests;

public class MagicScreenTests
{
    /// <summary>A left-ear screening at 30 dB: heard at 250 Hz and 1.5 kHz, not heard at 2 kHz.</summary>
    private static MagicScreenTestInformation LeftEarScreening() =>
        new DeviceImage(0x80D0)
            .Field(UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (int)DeviceEarCode.LeftEar)
            .Field(UniqueFieldNumbers.MagicScreenScreeningLevel, DataExchangeDataType.Int32, 30)
            .Field(UniqueFieldNumbers.MagicScreenAudiogramFrequenciesList, DataExchangeDataType.Int32Array, new[] { 250, 1500, 2000 })
            .Field(UniqueFieldNumbers.MagicScreenAudiogramThresholds, DataExchangeDataType.UInt8Array, new byte[] { 0xAA, 0xAA, 0xBB })
            .Read<MagicScreenTestInformation>();

    [Fact]
    public void ViewerShowsOneRowPerLevelWithTheResultOfEachFrequencyAndTheTestedEar()
    {
        var viewer = (MagicScreenTestViewer)Container.Create(DependencyRegistrationMagicScreenViewerWindowsForms.RegisterTestViewerWindowsForms).Show(LeftEarScreening());

        var grid = viewer.Find<GridControl>().Single();
        // Assert.Single fails on more than one row; the image has one screening level, so exactly
        // one row is expected.
        var row = Assert.Single((IEnumerable<object>)grid.DataSource);
        Assert.Equal(30, row.GetType().GetProperty("Level").GetValue(row));
        // The results follow the frequency order of the image. The first two threshold bytes are
        // equal and come out as valid responses; the third differs and comes out invalid.
        Assert.Equal(new object[] { MagicSingleTestResult.ValidResponse, MagicSingleTestResult.ValidResponse, MagicSingleTestResult.InvalidResponse },
            new[] { 1, 2, 3 }.Select(i => row.GetType().GetProperty($"Frequency{i}Result").GetValue(row)));
        // The first column is skipped. Captions switch to kHz from 1000 Hz up, with whole values
        // losing their decimals: 1500 shows as 1.5 and 2000 as 2.
        Assert.Equal(new[] { "250 Hz", "1.5 kHz", "2 kHz" }, ((GridView)grid.MainView).Columns.Skip(1).Take(3).Select(c => c.Caption));
        // Only the tested ear's image is visible.
        Assert.True(viewer.Shows("_leftEarImage"));
        Assert.False(viewer.Shows("_rightEarImage"));
    }

    [Fact]
    public void DetailReportIsFoundAsTheReportsAskForItAndFillsItsResultGrid()
    {
        var typeResolver = Container.Create(DependencyRegistrationReportsDevExpress.RegisterReportsDependencies, DependencyRegistrationMagicScreenViewerWindowsForms.RegisterTestReports);
        // The resolved registry must hold this test type's sub-reports before printing, or the
        // detail report cannot be looked up.
        MagicScreenSubReportRegistrationService.RegisterSubReports(typeResolver.Resolve<IProvideSubReportRegistrationService>());

        typeResolver.PrintDetailReport(LeftEarScreening(), out var report);

        // The report must host exactly one Windows Forms control, and that control is the result
        // grid.
        var grid = (GridControl)report.AllControls<WinControlContainer>().Single().WinControl;
        var row = Assert.Single((IEnumerable<object>)grid.DataSource);
        Assert.Equal(MagicSingleTestResult.InvalidResponse, row.GetType().GetProperty("Frequency3Result").GetValue(row));
        // Expected order: detail A4, detail Letter, side-by-side A4, side-by-side Letter.
        Assert.Equal(new[] { typeof(MagicScreenDetailReportA4), typeof(MagicScreenDetailReportLetter), typeof(MagicScreenSideBySideReportA4), typeof(MagicScreenSideBySideReportLetter) },
            Container.FindReports(MagicScreenSubReportRegistrationService.RegisterSubReports, MagicScreenTestInformation.TestTypeSignature));
    }
}
