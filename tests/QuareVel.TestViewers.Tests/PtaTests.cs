/*
 * Passes hand-made PTA test information for two ears to the viewer's table helper and reads the
 * bound rows by property name. Each ear's frequencies get their own rows, and the other ear's
 * columns stay null. A -99 value or a missing list shows as a dash.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.TestViewer.Pta.WindowsForms;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The PTA viewer and its reports draw the audiogram with Mono's chart control, which cannot be
/// built here, so this test checks the result table the viewer shows beside it.
/// </summary>
public class PtaTests
{
    [Fact]
    public void ResultTableGivesEachEarItsOwnColumnsAndDashesForFrequenciesNotTested()
    {
        // -99 marks a frequency with no value in the threshold and masking lists.
        const int notTested = -99;
        var left = new PtaTestInformation { Ear = DeviceEarCode.LeftEar, AudiogramFrequencyList = new[] { 500, 1000 },
            AudiogramThresholdList = new[] { 20, notTested }, MaskingAirList = new[] { 35, notTested } };
        var right = new PtaTestInformation { Ear = DeviceEarCode.RightEar, AudiogramFrequencyList = new[] { 500 },
            AudiogramThresholdList = new[] { 45 }, MaskingAirList = new[] { notTested } };
        using var grid = new GridControl();
        var view = new BandedGridView();

        PtaViewerHelper.UpdateAudioResultTable(grid, view, new List<PtaTestInformation> { left, right });

        // Three rows are expected: left 500 Hz, left 1000 Hz, right 500 Hz. The 500 Hz of the two
        // ears is not merged into one row.
        var rows = ((IEnumerable<object>)grid.DataSource).ToList();
        // Cells are trimmed before comparing, and a null cell stays null through ?.Trim.
        IEnumerable<string> Column(string name) => rows.Select(row => ((string)row.GetType().GetProperty(name).GetValue(row))?.Trim());
        Assert.Equal(new[] { "20", "-", null }, Column("AirConductionValueLeft"));
        Assert.Equal(new[] { "35", "-", null }, Column("AirMaskingValueLeft"));
        Assert.Equal(new[] { null, null, "45" }, Column("AirConductionValueRight"));
        Assert.Equal(new[] { null, null, "-" }, Column("AirMaskingValueRight"));
        // At least one band must group exactly two child bands.
        Assert.Contains(view.Bands, band => band.Children.Count == 2);
    }

    [Fact]
    public void ResultTableShowsAnAirTestBesideABoneOnlyTest()
    {
        var air = new PtaTestInformation { Ear = DeviceEarCode.LeftEar, AudiogramFrequencyList = new[] { 500 },
            AudiogramThresholdList = new[] { 20 }, MaskingAirList = new[] { 35 } };
        var bone = new PtaTestInformation { Ear = DeviceEarCode.RightEar, AudiogramFrequencyList = new[] { 500 },
            ThresholdsBoneList = new[] { 15 }, MaskingBoneList = new[] { 30 } };
        using var grid = new GridControl();

        PtaViewerHelper.UpdateAudioResultTable(grid, new BandedGridView(), new List<PtaTestInformation> { air, bone });

        var rows = ((IEnumerable<object>)grid.DataSource).ToList();
        IEnumerable<string> Column(string name) => rows.Select(row => ((string)row.GetType().GetProperty(name).GetValue(row))?.Trim());
        Assert.Equal(new[] { "20", null }, Column("AirConductionValueLeft"));
        // The air-only left test has no bone lists, so its bone masking cell shows a dash rather
        // than null.
        Assert.Equal(new[] { "-", null }, Column("BoneMaskingValueLeft"));
        Assert.Equal(new[] { null, "-" }, Column("AirConductionValueRight"));
        // Likewise the bone-only right test shows dashes in both air columns.
        Assert.Equal(new[] { null, "-" }, Column("AirMaskingValueRight"));
        Assert.Equal(new[] { null, "15" }, Column("BoneConductionValueRight"));
    }
}
