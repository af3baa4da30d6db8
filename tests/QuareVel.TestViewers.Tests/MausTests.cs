/*
 * Builds a youngest-age-group MAUS test from a device image and checks its six scores and colour
 * bands, first in the viewer and then in the detail report. It then checks a test without age
 * reference and the band limits directly. Scores and Bands are index-aligned and shared by the
 * viewer and report tests, so changing the point data means updating both arrays.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.TestViewer.Maus.WindowsForms;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Reports.DevExpress;

namespace QuareVel.TestViewers.Tests;

public class MausTests
{
    /// <summary>
    /// A test of the youngest age group: 17 syllable sequence points, 10 words under noise on the
    /// right and none on the left, all 23 phoneme discrimination points and no phoneme identification.
    /// </summary>
    private static MausTestInformation YoungestAgeGroupTest()
    {
        // One flag per point, 89 in all. The indices set are 0 to 16 (17 points), ten points from
        // 19 to 37, and 43 to 65 (23 points); all others stay 0.
        var points = new int[89];
        foreach (var i in Enumerable.Range(0, 17).Concat(new[] { 19, 20, 21, 25, 26, 27, 31, 32, 33, 37 }).Concat(Enumerable.Range(43, 23)))
        {
            points[i] = 1;
        }

        return new DeviceImage(0x80DE)
            .Field(UniqueFieldNumbers.MausPointList, DataExchangeDataType.Int32Array, points)
            .Field(UniqueFieldNumbers.MausAgeRef, DataExchangeDataType.Int32, 0)
            .Read<MausTestInformation>();
    }

    private static readonly int[] Scores = { 17, 10, 0, 10, 23, 0 };
    private static readonly Color[] Bands = { Color.Yellow, Color.Yellow, Color.Red, Color.Red, Color.Green, Color.Red };

    [Fact]
    public void ViewerShowsTheSixScoresShadedByTheirRatingBands()
    {
        var viewer = (MausTestViewer)Container.Create(DependencyRegistrationMausViewerWindowsForms.RegisterTestViewerWindowsForms).Show(YoungestAgeGroupTest());

        // Each score label is found by name, _score0 to _score5, so the list is in score order.
        var labels = Enumerable.Range(0, 6).Select(i => viewer.Find<LabelControl>().Single(l => l.Name == "_score" + i)).ToList();
        Assert.Equal(Scores.Select(s => s.ToString()), labels.Select(l => l.Text));
        Assert.Equal(Bands, labels.Select(l => l.BackColor));
        // The fifth score's green band takes white text, while yellow takes black, as the last
        // test checks.
        Assert.Equal(Color.White, labels[4].ForeColor);
    }

    [Fact]
    public void DetailReportShowsTheSameScoresAndBands()
    {
        var typeResolver = Container.Create(DependencyRegistrationReportsDevExpress.RegisterReportsDependencies, DependencyRegistrationMausViewerWindowsForms.RegisterTestReports);
        MausSubReportRegistrationService.RegisterSubReports(typeResolver.Resolve<IProvideSubReportRegistrationService>());

        var report = SunTests.Print(typeResolver, YoungestAgeGroupTest());

        Assert.Equal(Scores.Select(s => s.ToString()), Enumerable.Range(0, 6).Select(i => SunTests.Label(report, "label_result" + i)));
        Assert.Equal(Bands, Enumerable.Range(0, 6).Select(i => report.AllControls<DevExpress.XtraReports.UI.XRLabel>().Single(l => l.Name == "label_result" + i).BackColor));
    }

    [Fact]
    public void DetailReportPrintsTheScoresOfATestWithoutAgeReferenceUnshaded()
    {
        var typeResolver = Container.Create(DependencyRegistrationReportsDevExpress.RegisterReportsDependencies, DependencyRegistrationMausViewerWindowsForms.RegisterTestReports);
        MausSubReportRegistrationService.RegisterSubReports(typeResolver.Resolve<IProvideSubReportRegistrationService>());
        var test = YoungestAgeGroupTest();
        // Clearing the age reference leaves no bands to rate against, so none of the band colours
        // may appear in the report.
        test.AgeRef = null;

        var report = SunTests.Print(typeResolver, test);

        var labels = Enumerable.Range(0, 6).Select(i => report.AllControls<DevExpress.XtraReports.UI.XRLabel>().Single(l => l.Name == "label_result" + i)).ToList();
        Assert.Equal(Scores.Select(s => s.ToString()), labels.Select(l => l.Text));
        Assert.DoesNotContain(labels, l => Bands.Contains(l.BackColor));
    }

    /// <summary>
    /// A score equal to a limit already belongs to the band above. With the youngest limits, 9, 10,
    /// 17, 30 and 37 fall into five bands from red to green.
    /// </summary>
    [Fact]
    public void AScoreEqualToABandLimitReachesTheNextBandAndOlderChildrenNeedMore()
    {
        // Syllable sequences, youngest group: limits 10, 17, 30, 36; oldest group: 12, 20, 32, 35.
        Assert.Equal(new[] { Color.Red, Color.Orange, Color.Yellow, Color.LightGreen, Color.Green },
            new[] { 9, 10, 17, 30, 37 }.Select(score => MausTestViewer.GetResultColor(score, 0, 0)));
        // With the second argument 2, a score of 10 lies below the first limit, 12, and stays red.
        Assert.Equal(Color.Red, MausTestViewer.GetResultColor(10, 2, 0));
        Assert.Equal(Color.Black, MausTestViewer.GetForeColorFor(Color.Yellow));
    }
}
