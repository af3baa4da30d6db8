/*
 * Builds ASSR tests from device images, with the Point helper encoding each point in the device's
 * layout. The tests fill the viewer's result grid, build one ear's table for the reports, and look
 * up the four sub-reports through Container.FindReports. The grid is initialized once, and each
 * update must rebuild its frequency columns for the test it is given.
 */
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.InstrumentManagement.Model;
using QuareVel.TestViewer.Assr.WindowsForms;
using QuareVel.TestViewer.Assr.WindowsForms.Report;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The viewer and the reports hold an ASSR chart, which Mono's charting does not implement: the
/// result grid the viewer fills, the ear tables the reports print and the reports' lookup are
/// tested instead.
/// </summary>
public class AssrTests
{
    /// <summary>
    /// One converter is shared by all the tests; it is passed to every grid and table call.
    /// </summary>
    private static readonly FlashToPcDataValueConverterService FlashToPc = new();

    /// <summary>A point as the device stores it: ear, frequency, level and result, two bytes each.</summary>
    private static byte[] Point(DeviceEarCode ear, int frequency, int level, AssrPointResult result) =>
        new[] { (int)ear, frequency, level, (int)result, 0, 0, 0, 0 }.SelectMany(value => BitConverter.GetBytes((ushort)value)).ToArray();

    /// <summary>At 40 dB the left ear passes at 500 Hz and is referred at 1 kHz; the right ear passes at 500 Hz.</summary>
    private static AssrTestInformation BothEarsTest() =>
        new DeviceImage(0x80C1)
            .Field(UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (int)DeviceEarCode.BothEars)
            .Field(UniqueFieldNumbers.AssrPoints, DataExchangeDataType.UInt8Array, Point(DeviceEarCode.LeftEar, 500, 40, AssrPointResult.Pass))
            .Field(UniqueFieldNumbers.AssrPoints, DataExchangeDataType.UInt8Array, Point(DeviceEarCode.LeftEar, 1000, 40, AssrPointResult.Referred))
            .Field(UniqueFieldNumbers.AssrPoints, DataExchangeDataType.UInt8Array, Point(DeviceEarCode.RightEar, 500, 40, AssrPointResult.Pass))
            .Read<AssrTestInformation>();

    [Fact]
    public void ResultGridShowsOneRowPerEarAndLevelWithAColumnPerTestedFrequency()
    {
        var grid = new GridControl();
        var view = new GridView(grid);
        grid.MainView = view;
        // Sets up the grid's fixed columns; the tests call it before any update.
        AssrViewHelper.InitializeAssrFixedModeGrid(grid, view);

        AssrViewHelper.UpdateTestResultsGrid(grid, view, BothEarsTest(), FlashToPc);

        var rows = ((IEnumerable<AssrResultRow>)grid.DataSource).ToList();
        // Rows come out left ear first, then right, one per ear at the single 40 dB level.
        Assert.Equal(new[] { DeviceEarCode.LeftEar, DeviceEarCode.RightEar }, rows.Select(row => row.Ear).ToArray());
        Assert.Equal(new[] { AssrPointResult.Pass, AssrPointResult.Referred }, new[] { rows[0].AssrTestResult500Hz, rows[0].AssrTestResult1000Hz });
        // Only frequency columns carry a Tag, so the tags list the tested frequencies in order:
        // 500, then 1000.
        Assert.Equal(new[] { 500, 1000 }, view.Columns.Where(column => column.Tag != null).Select(column => Convert.ToInt32(column.Tag)));
    }

    [Fact]
    public void ResultGridFilledForAnotherTestShowsOnlyThatTestsFrequencies()
    {
        var grid = new GridControl();
        var view = new GridView(grid);
        grid.MainView = view;
        AssrViewHelper.InitializeAssrFixedModeGrid(grid, view);
        var rightEarAt2000Hz = new DeviceImage(0x80C1)
            .Field(UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (int)DeviceEarCode.RightEar)
            .Field(UniqueFieldNumbers.AssrPoints, DataExchangeDataType.UInt8Array, Point(DeviceEarCode.RightEar, 2000, 40, AssrPointResult.Pass))
            .Read<AssrTestInformation>();

        // The grid is filled with the two-ear test first, so the next update must replace its 500
        // and 1000 Hz columns, not add to them.
        AssrViewHelper.UpdateTestResultsGrid(grid, view, BothEarsTest(), FlashToPc);
        AssrViewHelper.UpdateTestResultsGrid(grid, view, rightEarAt2000Hz, FlashToPc);

        Assert.Equal(new[] { 2000 }, view.Columns.Where(column => column.Tag != null).Select(column => Convert.ToInt32(column.Tag)));
    }

    [Fact]
    public void EarTableOfTheReportsMarksPassedPointsGreenAndTakesOneEarOnly()
    {
        // The left ear passes at 500 Hz and is referred at 1 kHz, so its table should hold one
        // green and one coral cell.
        var table = AssrViewHelper.CreateDetailXrTable(DeviceEarCode.LeftEar, BothEarsTest(), new Font("Arial", 8f), FlashToPc);

        var cellColors = table.Rows.SelectMany(row => row.Cells).Select(cell => cell.BackColor).Where(color => color == Color.PaleGreen || color == Color.LightCoral);
        Assert.Contains(Color.PaleGreen, cellColors);
        Assert.Contains(Color.LightCoral, cellColors);
        // A table shows one ear only; BothEars is rejected with ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => AssrViewHelper.CreateDetailXrTable(DeviceEarCode.BothEars, BothEarsTest(), new Font("Arial", 8f), FlashToPc));
    }

    [Fact]
    public void ReportsAreFoundAsThePatientReportsAskForThem()
    {
        // The expected order follows FindReports' loops: half page on A4 and then Letter, followed
        // by full page on A4 and then Letter.
        Assert.Equal(new[] { typeof(AssrDetailReportA4), typeof(AssrDetailReportLetter), typeof(AssrSideBySideReportA4), typeof(AssrSideBySideReportLetter) },
            Container.FindReports(AssrSubReportRegistrationService.RegisterSubReports, AssrTestInformation.TestTypeSignature));
    }
}
