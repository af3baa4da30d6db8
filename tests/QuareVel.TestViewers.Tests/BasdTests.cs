/*
 * Opens the BASD viewer on device-image tests of the right ear, with 1000 Hz, 12 trials and a
 * chosen test mode and number of reversals. The tests check the label texts and which layout items
 * stay visible for each mode, including after a second Start on the same viewer. They also print
 * the A4 detail report and look up the four sub-reports. The labels are found by their control
 * names, so renaming a label breaks these tests.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.TestViewer.Basd.WindowsForms;
using QuareVel.TestViewer.Basd.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Reports.DevExpress;

namespace QuareVel.TestViewers.Tests;

public class BasdTests
{
    /// <summary>
    /// Builds a new container and viewer on every call, so each Show starts from a fresh viewer.
    /// </summary>
    private static BasdTestViewer Show(LippTestMode testMode) =>
        (BasdTestViewer)Container.Create(DependencyRegistrationBasdViewerWindowsForms.RegisterTestViewerWindowsForms).Show(Read(testMode));

    /// <summary>
    /// Reversals default to 6; passing 0 lets the report test check how a missing value is printed.
    /// </summary>
    private static BasdTestInformation Read(LippTestMode testMode, int reversals = 6) =>
            new DeviceImage(0x80BA)
                .Field(UniqueFieldNumbers.TestedEar, DataExchangeDataType.Int8, (int)DeviceEarCode.RightEar)
                .Field(UniqueFieldNumbers.LippTestMode, DataExchangeDataType.Int32, (int)testMode)
                .Field(UniqueFieldNumbers.LippTestFreq, DataExchangeDataType.Int32, 1000)
                .Field(UniqueFieldNumbers.LippTrials, DataExchangeDataType.Int32, 12)
                .Field(UniqueFieldNumbers.LippReversals, DataExchangeDataType.Int32, reversals)
                .Read<BasdTestInformation>();

    /// <summary>
    /// Single throws if no label or several labels carry the name, so a renamed or duplicated label
    /// fails the test here.
    /// </summary>
    private static LabelControl Label(BasdTestViewer viewer, string name) => viewer.Find<LabelControl>().Single(label => label.Name == name);

    /// <summary>
    /// Looks in every layout control for the item holding the label; exactly one must hold it, and
    /// the label counts as shown unless its Visibility is Never.
    /// </summary>
    private static bool IsInLayout(BasdTestViewer viewer, string name) =>
        viewer.Find<LayoutControl>().Select(layout => layout.GetItemByControl(Label(viewer, name))).Single(item => item != null).Visibility != LayoutVisibility.Never;

    [Fact]
    public void ViewerShowsTheTrialsAndReversalsOfAFrequencyDiscriminationTestOfTheRightEar()
    {
        var viewer = Show(LippTestMode.Df);

        Assert.Equal("12", Label(viewer, "labelTrials").Text);
        Assert.Equal("6", Label(viewer, "labelReversals").Text);
        // Only the tested ear's image is shown: this test is of the right ear.
        Assert.True(viewer.Shows("_rightEarImage"));
        Assert.False(viewer.Shows("_leftEarImage"));
    }

    [Fact]
    public void OnlyTheDiscriminationModesShowFrequencyTrialsAndReversals()
    {
        var viewer = Show(LippTestMode.Wav);

        // Wav hides frequency, trials and reversals, while Dt keeps reversals, as does Df.
        Assert.False(IsInLayout(viewer, "labelFrequency") || IsInLayout(viewer, "labelTrials") || IsInLayout(viewer, "labelReversals"));
        Assert.True(IsInLayout(Show(LippTestMode.Dt), "labelReversals"));
    }

    [Fact]
    public void RowsHiddenForOneTestShowAgainForALaterTestThatHasTheirValues()
    {
        var viewer = Show(LippTestMode.Wav);

        // Starting the same viewer with a Df test must bring back the rows the Wav test hid.
        viewer.Start(Read(LippTestMode.Df));

        Assert.True(IsInLayout(viewer, "labelFrequency") && IsInLayout(viewer, "labelTrials") && IsInLayout(viewer, "labelReversals"));
        Assert.Equal("12", Label(viewer, "labelTrials").Text);
    }

    [Fact]
    public void DetailReportPrintsTheTrialsAndMarksMissingValues()
    {
        var typeResolver = Container.Create(DependencyRegistrationReportsDevExpress.RegisterReportsDependencies, DependencyRegistrationBasdViewerWindowsForms.RegisterReports);
        // The sub-reports are registered into the registry the container resolves, before the
        // report is created from it.
        BasdSubReportRegistrationService.RegisterSubReports(typeResolver.Resolve<IProvideSubReportRegistrationService>());

        // With 0 reversals, the printed text is expected to show "--" in place of a value.
        var text = typeResolver.PrintDetailReport(Read(LippTestMode.Df, reversals: 0), out _);

        Assert.Contains("12", text);
        Assert.Contains("--", text);
        Assert.Equal(new[] { typeof(BasdDetailReportA4), typeof(BasdDetailReportLetter), typeof(BasdSideBySideReportA4), typeof(BasdSideBySideReportLetter) },
            Container.FindReports(BasdSubReportRegistrationService.RegisterSubReports, BasdTestInformation.TestTypeSignature));
    }
}
