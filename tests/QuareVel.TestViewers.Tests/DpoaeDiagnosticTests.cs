/*
 * Feeds hand-made DPOAE diagnostic data to the viewer's grid helper and reads the bound rows by
 * property name through reflection. One test checks the row order and which frequency cells get a
 * result image. The other checks that mode 3 leaves the grid unbound.
 */
using System.Collections;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The DPOAE diagnostic viewer and its reports draw DP-grams with Mono's chart control, which
/// cannot be built here, so this test checks the result grid the viewer shows beside them.
/// </summary>
public class DpoaeDiagnosticTests
{
    /// <summary>
    /// Elements pair by index: 1000 Hz at 55, 2000 Hz at 55 and 1000 Hz at 65, so two levels and
    /// two frequencies occur.
    /// </summary>
    private static DpoaeDiagnosticTestInformation Test(int? mode) => new()
    {
        DpDiagnosticMode = mode,
        Frequency2Elements = new[] { 1000, 2000, 1000 },
        Frequency2NominalLevelElements = new[] { 55, 55, 65 },
        DpoaeElements = new[] { 60.0, 50.0, 62.0 },
        NoiseElements = new[] { 50.0, 48.0, 51.0 },
        SingleResultElements = new[] { JalrovexTestResultDetail.Pass, JalrovexTestResultDetail.Referred, JalrovexTestResultDetail.Pass },
    };

    [Fact]
    public void ResultGridHasOneRowPerStimulusLevelWithTheHighestOnTopAndAResultAtEachTestedFrequency()
    {
        using var grid = new GridControl();
        var view = new GridView();

        DpoaeDiagnosticUiHelper.PopulateResultGrid(view, grid, Test(mode: null), 45);

        var rows = ((ArrayList)grid.DataSource).Cast<object>().ToList();
        object Cell(int row, string name) => rows[row].GetType().GetProperty(name).GetValue(rows[row]);
        // Only the first line of each level cell is compared, with a trailing carriage return
        // trimmed; the 65 row must come before the 55 row.
        Assert.Equal(new[] { "L2 = 65 [dB SPL]", "L2 = 55 [dB SPL]" }, new[] { 0, 1 }.Select(r => ((string)Cell(r, "DbValue")).Split('\n')[0].TrimEnd('\r')));
        Assert.NotNull(Cell(1, "TestResultImage1000"));
        Assert.NotNull(Cell(1, "TestResultImage2000"));
        // No element used 1500 Hz, and 2000 Hz was tested only at 55, so both cells stay null.
        Assert.Null(Cell(1, "TestResultImage1500"));
        Assert.Null(Cell(0, "TestResultImage2000"));
    }

    [Fact]
    public void InTheModeWithoutSingleLevelResultsTheGridIsLeftAsItWas()
    {
        using var grid = new GridControl();

        DpoaeDiagnosticUiHelper.PopulateResultGrid(new GridView(), grid, Test(mode: 3), 45);

        Assert.Null(grid.DataSource);
    }
}
