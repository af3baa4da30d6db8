/*
 * These tests run the SUN viewer, its detail report, its result rules and its settings grid
 * through containers built by Container.Create. Viewer tests add the Sun viewer registrations plus
 * RegisterViewerServices, then open a test with Show. The report test registers the Sun
 * sub-reports into the container's registry first, and Print then creates, parameterizes and
 * renders the detail report before Label reads its texts. One test calls Start a second time on
 * the same viewer, so the viewer's layout must follow whichever test it was last started with.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Extensions.Sun;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Sun;
using QuareVel.AudiologyTestManagement.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.TestViewer.Sun.WindowsForms;
using QuareVel.TestViewer.Sun.WindowsForms.Reports;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The fixture holds no state; each test builds its own container and tests. GermanFixedLevelTest,
/// RegisterViewerServices, Print and Label are shared between the tests.
/// </summary>
public class SunTests
{
    /// <summary>A German SUN test at a fixed 65 dB: 9 of 12 words understood, with no stored result.</summary>
    private static SunTestInformation GermanFixedLevelTest() =>
        new DeviceImage(0x80CB)
            .Field(UniqueFieldNumbers.SunScore, DataExchangeDataType.UInt32, 9u)
            .Field(UniqueFieldNumbers.SunTotalNr, DataExchangeDataType.UInt32, 12u)
            .Field(UniqueFieldNumbers.SunTestLevel, DataExchangeDataType.UInt32, 65u)
            .Field(UniqueFieldNumbers.SunLevelMode, DataExchangeDataType.UInt32, (uint)SunLevelMode.Fixed)
            .Field(UniqueFieldNumbers.SunLanguageId, DataExchangeDataType.UInt32, (uint)SunLanguageId.German)
            .Read<SunTestInformation>();

    /// <summary>The viewer's services outside the display: the flash value converter and the test name service.</summary>
    internal static void RegisterViewerServices(ITypeRegistrationService registration)
    {
        // The flash value converter is registered under the FlashDataManagement contract.
        registration.TryRegisterTypeAsLifetimeScope<IConvertFlashToPcDataValueService, FlashToPcDataValueConverterService>();
        // Every ResourcesOutsideThisJob lookup throws, so any static-resource read on the paths
        // these tests drive fails the test.
        registration.TryRegisterExistingSingletonInstance<IProvideStaticResourcesService>(new ResourcesOutsideThisJob());
        registration.TryRegisterTypeAsLifetimeScope<IProvideTestNameService, TestNameService>();
    }

    [Fact]
    public void ViewerShowsScoreAndLevelAndLightsThePassLampForANineOfTwelveGermanTest()
    {
        // Show resolves the viewer by the test's detail type signature and starts it with the
        // test.
        var viewer = (SunTestViewer)Container.Create(DependencyRegistrationSunViewerWindowsForms.RegisterSunTestViewerWindowsForms, RegisterViewerServices)
            .Show(GermanFixedLevelTest());

        // The score label is the score and the total joined as "9 / 12".
        Assert.Equal("9 / 12", viewer.Find<LabelControl>().Single(l => l.Name == "result").Text);
        // Only the leading number and space are pinned, so the unit text after 65 is left free.
        Assert.StartsWith("65 ", viewer.Find<LabelControl>().Single(l => l.Name == "_testLevel").Text);
        // A fixed-level test hides the threshold row.
        Assert.False(viewer.Shows("_testThreshold"));
        var lamps = viewer.Find<DevExpress.XtraGauges.Win.GaugeControl>().Single().Gauges.OfType<DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorGauge>().Single().Indicators;
        // Of the three lamps, only the third is lit (state 1) for 9 of 12 German words.
        Assert.Equal(new[] { 0, 0, 1 }, lamps.Select(l => l.StateIndex));
    }

    [Fact]
    public void AfterAnAdaptiveTestTheViewerShowsTheLevelAndScoreOfAFixedLevelTestAgain()
    {
        // The adaptive test sets no score, level or language; it has 12 SNR values, a total of 8
        // and 2 training items.
        var adaptiveTest = new DeviceImage(0x80CB)
            .Field(UniqueFieldNumbers.SunLevelMode, DataExchangeDataType.UInt32, (uint)SunLevelMode.Adaptive)
            .Field(UniqueFieldNumbers.SunTotalNr, DataExchangeDataType.UInt32, 8u)
            .Field(UniqueFieldNumbers.SunTrainingItems, DataExchangeDataType.Int32, 2)
            .Field(UniqueFieldNumbers.SunSignalNoiseRatioList, DataExchangeDataType.FloatArray, new[] { 9f, 9f, 9f, 9f, 9f, 9f, -2f, -3f, -4f, -5f, -6f, 9f })
            .Read<SunTestInformation>();
        var viewer = (SunTestViewer)Container.Create(DependencyRegistrationSunViewerWindowsForms.RegisterSunTestViewerWindowsForms, RegisterViewerServices)
            .Show(adaptiveTest);
        // An adaptive test swaps the level row for the threshold row.
        Assert.True(viewer.Shows("_testThreshold") && !viewer.Shows("_testLevel"));

        // Starting the same viewer again with a fixed-level test must undo the adaptive layout.
        viewer.Start(GermanFixedLevelTest());

        Assert.True(viewer.Shows("_testLevel") && !viewer.Shows("_testThreshold"));
        // The score row is found through the layout item of the "result" label, and its visibility
        // must not be left at Never after the adaptive run.
        var scoreRow = viewer.Find<DevExpress.XtraLayout.LayoutControl>().Select(layout => layout.GetItemByControl(viewer.Find<LabelControl>().Single(l => l.Name == "result"))).Single(item => item != null);
        Assert.NotEqual(DevExpress.XtraLayout.Utils.LayoutVisibility.Never, scoreRow.Visibility);
    }

    [Fact]
    public void DetailReportShowsTheMeanSnrOfAnAdaptiveTestAndItsStoredResult()
    {
        // The report dependencies come before the Sun reports, and the sub-reports are registered
        // into the container's registry before Print asks for one.
        var typeResolver = Container.Create(DependencyRegistrationReportsDevExpress.RegisterReportsDependencies, DependencyRegistrationSunViewerWindowsForms.RegisterTestReports);
        SunSubReportRegistrationService.RegisterSubReports(typeResolver.Resolve<IProvideSubReportRegistrationService>());
        // Items 6 to 8 + 2 count: (-2 - 3 - 4 - 5 - 6) / 5 = -4 dB SNR.
        var test = new DeviceImage(0x80CB)
            .Field(UniqueFieldNumbers.SunLevelMode, DataExchangeDataType.UInt32, (uint)SunLevelMode.Adaptive)
            .Field(UniqueFieldNumbers.SunTotalNr, DataExchangeDataType.UInt32, 8u)
            .Field(UniqueFieldNumbers.SunTrainingItems, DataExchangeDataType.Int32, 2)
            .Field(UniqueFieldNumbers.SunSignalNoiseRatioList, DataExchangeDataType.FloatArray, new[] { 9f, 9f, 9f, 9f, 9f, 9f, -2f, -3f, -4f, -5f, -6f, 9f })
            .Field(UniqueFieldNumbers.SunTestResult, DataExchangeDataType.UInt32, (uint)AudiologyTestResultDetail.Referred)
            .Read<SunTestInformation>();

        var report = Print(typeResolver, test);

        // The mean SNR replaces the level for an adaptive test.
        Assert.Equal("-4 dB SNR", Label(report, "levelValue"));
        // An adaptive test shows "--" in place of a score.
        Assert.Equal("--", Label(report, "scoreValue"));
        // The stored Referred result decides the result text, which ends in " - red".
        Assert.EndsWith(" - red", Label(report, "resultValue"));
    }

    [Fact]
    public void WithoutStoredResultTheScoreDecidesByLanguage()
    {
        // Each case sets only the language, the score and an optional stored result.
        static SunTestResult Result(SunLanguageId language, int score, AudiologyTestResultDetail? stored = null) =>
            new SunTestInformation { LanguageId = language, Score = score, TestResult = stored }.GetHitRelatedTestResult();

        // German gives a valid response at 9, none at 8 and an invalid response at 6. Spanish at
        // 10 and Hindi at 20 give none, and Russian at 11 is valid. A stored Referred result
        // overrides a German score of 12 and gives InvalidResponse.
        Assert.Equal(SunTestResult.ValidResponse, Result(SunLanguageId.German, 9));
        Assert.Equal(SunTestResult.None, Result(SunLanguageId.German, 8));
        Assert.Equal(SunTestResult.InvalidResponse, Result(SunLanguageId.German, 6));
        Assert.Equal(SunTestResult.None, Result(SunLanguageId.Spanish, 10));
        Assert.Equal(SunTestResult.ValidResponse, Result(SunLanguageId.Russian, 11));
        Assert.Equal(SunTestResult.None, Result(SunLanguageId.Hindi, 20));
        Assert.Equal(SunTestResult.InvalidResponse, Result(SunLanguageId.German, 12, AudiologyTestResultDetail.Referred));
    }

    [Fact]
    public void SettingsViewerFillsItsGridWhenTheViewModelItWasBuiltWithGetsATest()
    {
        // The flash value converter is registered under two contracts, the FlashDataManagement one
        // through RegisterViewerServices and the JALROVEX kernel one here, and both map to
        // FlashToPcDataValueConverterService.
        var resolver = Container.Create(RegisterViewerServices, QuareVel.Extensions.DependencyRegistrationExtensions.RegisterServices, r =>
        {
            r.TryRegisterTypeAsLifetimeScope<QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter.IConvertFlashToPcDataValueService, FlashToPcDataValueConverterService>();
            // Every NoDetailTestNames lookup throws, so filling the grid must not ask for a detail
            // test name.
            r.TryRegisterExistingSingletonInstance<IProvideDetailTestNameService>(new NoDetailTestNames());
            r.TryRegisterTypeAsLifetimeScope<ITestSettingsViewer, TestSettingViewer>();
        });
        // The viewer is resolved before the view model is initialized, so the grid can fill only
        // if the viewer sees the same view model instance that gets the test.
        var viewer = (TestSettingViewer)resolver.Resolve<ITestSettingsViewer>();
        var test = GermanFixedLevelTest();
        test.TestName = "Quick";

        ((IProvideViewModelInitialization)resolver.Resolve<ITestViewerViewModel>()).Initialize(test);

        // The preset name from TestName ends up on the grid's last line, with two leading spaces.
        Assert.Equal("  Preset Name: Quick", viewer.Find<DevExpress.XtraVerticalGrid.VGridControl>().Single().GetLines().LastOrDefault());
    }

    /// <summary>
    /// Finds the test's detail report as the patient report asks for it and prints it with the test.
    /// </summary>
    internal static XtraReport Print(ITypeResolverService typeResolver, TestInformationBase test)
    {
        // The report is found as the patient report asks for it: an A4, half-page test-detail
        // report keyed by the test's detail type signature.
        Assert.True(typeResolver.Resolve<IProvideSubReportCreationService>().TryCreate(new SubReportInformation
        {
            PaperFormat = ReportPaperFormat.A4, PageConsumption = SubReportPageConsumption.HalfPage, ContentType = SubReportContentType.TestDetail,
            DetailReportSignature = test.DetailTestTypeSignature
        }, out XtraReport report));
        ((IAcceptReportParameterSet)report).ReportParameterSet = new ReportParameterSet
        {
            new ReportParameter { Name = Signatures.ReportParameterTestDetailId, Value = test.Id },
            new ReportParameter { Name = Signatures.ReportParameterAudiologyTestInformation, Value = new AudiologyTestInformation() },
            new ReportParameter { Name = Signatures.ReportParameterTestDetailInformation, Value = test },
        };
        // The document is created so the labels hold their rendered texts when Label reads them.
        report.CreateDocument();
        return report;
    }

    /// <summary>
    /// Single requires exactly one label of that name across all of the report's bands and throws
    /// otherwise.
    /// </summary>
    internal static string Label(XtraReport report, string name) => report.AllControls<XRLabel>().Single(label => label.Name == name).Text;

    private sealed class NoDetailTestNames : IProvideDetailTestNameService
    {
        /// <summary>
        /// Throws on every call, so any detail-name lookup fails the test using it.
        /// </summary>
        public string GetTestNameByOrderedPreferredCriteria(string testDetailName, QuareVel.JALROVEX.Model.FlashData.FlashDataRecordIdentifier flashRecordIdentifier, QuareVel.AudiologyTestManagement.Model.Enums.TestType testType) => throw new NotSupportedException();
    }

    /// <summary>
    /// Every member throws, so a viewer path that reads static resources fails the test.
    /// </summary>
    private sealed class ResourcesOutsideThisJob : IProvideStaticResourcesService
    {
        public bool TryGet(string resourceName, out string text) => throw new NotSupportedException();
        public bool TryGet(string resourceName, string cultureCode, out string text) => throw new NotSupportedException();
        public bool TryGet(string resourceName, string[] cultureCodes, out Dictionary<string, string> translations) => throw new NotSupportedException();
        public bool TryGet(Enum enumElement, out string translation, string format = null) => throw new NotSupportedException();
        public bool TryGet(Enum enumElement, string cultureCode, out string translation, string format = null) => throw new NotSupportedException();
        public bool TryGet<TEnum>(int? numericEnumValue, out string translation, string format = null) where TEnum : Enum => throw new NotSupportedException();
    }
}
