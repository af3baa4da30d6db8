/*
 * These tests check the ABR viewer's logic apart from its charts. Each test either reads an ABR
 * test from a DeviceImage's fields or builds an AbrQuickTestInformation directly, then hands it to
 * one piece of that logic: the norm-area service resolved from a fresh container, the settings
 * provider, the marker-text and amplitude helpers, the weighted-average service, or the report
 * lookup through Container.FindReports. The tests share no state.
 */
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Services.Transducers;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Abr;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Reports.AbrDetailReport;
using QuareVel.TestViewer.Abr.Reports.SideBySideReport;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.TransducerManagement.Contracts.Services;
using QuareVel.TransducerManagement.Model;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The viewer, its view model and the reports draw the traces as chart series, which Mono's
/// charting does not implement: the norm areas, settings and marker texts they are drawn with,
/// and the reports' lookup, are tested instead.
/// </summary>
public class AbrTests
{
    /// <summary>A standard ABR with clicks on headphones (probe type 34304) for the given age group.</summary>
    private static AbrQuickTestInformation ClickOnHeadphones(int ageGroup) =>
        new DeviceImage(0x80CE, DataExchangeDataType.Int32)
            .Field(UniqueFieldNumbers.AbrQuickStimulusType, DataExchangeDataType.Int32, (int)AbrStimulusType.Click)
            .Field(UniqueFieldNumbers.TransducerTypes, DataExchangeDataType.Int32Array, new[] { 34304 })
            .Field(UniqueFieldNumbers.AbrQuickNormAreaId, DataExchangeDataType.UInt16, ageGroup)
            .Read<AbrQuickTestInformation>();

    [Fact]
    public void NormAreasOfTheTestsAgeGroupAreChosenForItsTransducerAndStimulusAndOnlyAdultOnesAreMeasured()
    {
        var normAreas = Container.Create(DependencyRegistrationAbr.Register, r =>
        {
            // The real transducer information service is registered so the headphone probe type on
            // the test is what picks the norm area's transducer.
            r.TryRegisterTypeAsLifetimeScope<IProvideTransducerInformationService, TransducerInformationService>();
            // Every NoResources lookup throws, so this test fails if choosing a norm area tries to
            // read any text.
            r.TryRegisterExistingSingletonInstance<IProvideStaticResourcesService>(new NoResources());
        }).Resolve<IProvideAbrNormAreaService>();

        // The two tests differ only in their norm-area id, so the patient types asserted below can
        // come only from that field.
        var adult = normAreas.GetTestDefinedNormAreaOrDefault(ClickOnHeadphones(4));
        var newBorn = normAreas.GetTestDefinedNormAreaOrDefault(ClickOnHeadphones(0));

        Assert.Equal((NormAreaPatientType.Adult, GenericTransducerType.Headphone, AbrStimulusType.Click), (adult.PatientType, adult.GenericTransducerType, adult.StimulusType));
        Assert.Equal(NormAreaPatientType.NewBorn, newBorn.PatientType);
        Assert.Equal((false, true), (adult.IsExperimental, newBorn.IsExperimental));
    }

    [Fact]
    public void StoredViewerSettingsComeBackFromTheTestAndEcochgIsSortedByTime()
    {
        var settingsService = new AbrViewerSettingsProviderService();
        // NormAreasToShow 0b101 sets bits 0 and 2, and the assertion below reads them as waves 1,
        // 3 and 5: true, false, true.
        var test = new AbrQuickTestInformation { TestTypeCode = FlashDataRecordIdentifiers.AbrRecord, SelectedAbrChartType = (int)AbrTraceSortOption.Overlapped, NormAreasToShow = 0b101 };
        var ecochg = new AbrQuickTestInformation { TestTypeCode = FlashDataRecordIdentifiers.ECochGRecord, SelectedAbrChartType = (int)AbrTraceSortOption.Overlapped };

        var settings = settingsService.CreateSettingsFromTestInformation(test);

        Assert.Equal((int)AbrTraceSortOption.Overlapped, settings.AbrTraceSortOption);
        // The test sets no scaling factor, so 500 is whatever the service gives for an unset one.
        Assert.Equal(500, settings.ScalingFactor);
        Assert.Equal(new[] { true, false, true }, new[] { 1, 3, 5 }.Select(settings.IsNormAreaWaveSelected));
        // The ECochG test stores Overlapped but comes back Chronologically, so its stored sort
        // option is not used.
        Assert.Equal((int)AbrTraceSortOption.Chronologically, settingsService.CreateSettingsFromTestInformation(ecochg).AbrTraceSortOption);
    }

    [Fact]
    public void EcochgMarkerTextsGiveTheAmplitudesAndTheirRatio()
    {
        Assert.Equal("SP 50nV", AbrQuickTestHelper.SpMarkerText(50));
        // The expected text goes through string.Format, so the decimal separator follows the
        // current culture just as the helper's does: 50 / 200 gives 0.25.
        Assert.Equal(string.Format("SP/AP {0:0.00}", 0.25), AbrQuickTestHelper.SpApMarkerText(50, 200));
        // A zero AP amplitude gives an empty text rather than a ratio.
        Assert.Equal(string.Empty, AbrQuickTestHelper.SpApMarkerText(50, 0));
        Assert.Equal(string.Empty, AbrQuickTestHelper.ApMarkerText(null));
    }

    [Fact]
    public void EcochgAmplitudesOfMarkersNearTheTraceEndAverageTheSamplesLeftThere()
    {
        // Ten samples rising from 0 to 9; marker value 5 sits at sample 8, one before the end.
        var trace = Enumerable.Range(0, 10).Select(i => (sbyte)i).ToArray();

        // The first trace is also passed as the second, so SP and AP are measured on the same ten
        // samples.
        AbrQuickTestHelper.ComputeEcgAmplitudes(trace, 1, trace, 1, new[] { 5, 0, 0, 5 }, new byte[] { 1, 0, 1, 1 }, 0, out var sp, out var ap);

        // SP at sample 0 averages samples 0 to 2; the baseline and AP average samples 6 to 9.
        Assert.Equal(-6, sp);
        // The expected −6 is 1 − 7: samples 0 to 2 average 1, and samples 6 to 9 sum to 30, which
        // averages 7 when divided as whole numbers. AP averages the same samples as the baseline,
        // so their difference is 0.
        Assert.Equal(0, ap);
    }

    [Fact]
    public void WeightedAverageOfALevelWhoseLaterTraceIsLongerSumsTheSamplesOfTheFirstTracesLength()
    {
        // Two traces at one level; the later one holds more samples than the first.
        static UiAbrTrace Trace(int sequenceNumber, int samples) =>
            new() { TraceNumber = sequenceNumber, TestSequenceNumber = sequenceNumber, StimulusLevel = 60, IsVisible = true, AbrTraceRawData = Enumerable.Repeat((sbyte)1, samples).ToArray() };
        // Each sample is 1, so every summed sample equals the number of traces that add to it.
        var traces = new[] { Trace(0, 4), Trace(1, 6) };
        var test = new AbrQuickTestInformation { TestTypeCode = FlashDataRecordIdentifiers.AbrRecord };
        var traceData = Container.Create(DependencyRegistrationAbr.Register).Resolve<UiAbrTraceDataCreationService>();

        // Both traces share level 60, so exactly one weighted entry is expected.
        var weighted = (WeightedUiAbrTrace)Assert.Single(traceData.CreateWeightedAverageAbrTraceData(test, traces, 6).Values);
        // The adjustment is made with the longer, later trace, and its result must match the first
        // sum.
        var adjusted = traceData.AdjustWeightedAbrTraceData(test, traces, 6, traces[1], weighted);

        // Four entries of 2 means both traces were summed over the first trace's four samples, and
        // the later trace's two extra samples were dropped.
        Assert.Equal(new float[] { 2, 2, 2, 2 }, weighted.WeightedData);
        Assert.Equal(new float[] { 2, 2, 2, 2 }, adjusted.WeightedData);
        Assert.Equal(2, adjusted.AverageWeightSum);
    }

    [Fact]
    public void ReportsAreFoundAsThePatientReportsAskForThem()
    {
        // The order follows FindReports' query: half page A4, half page Letter, full page A4, full
        // page Letter.
        Assert.Equal(new[] { typeof(AbrDetailReportA4), typeof(AbrDetailReportLetter), typeof(AbrSideBySideReportA4), typeof(AbrSideBySideReportLetter) },
            Container.FindReports(AbrReportRegistrationService.RegisterSubReports, AbrQuickTestInformation.TestTypeSignature));
    }

    /// <summary>Choosing norm areas reads no texts.</summary>
    private sealed class NoResources : IProvideStaticResourcesService
    {
        public bool TryGet(string resourceName, out string text) => throw new NotSupportedException();
        public bool TryGet(string resourceName, string cultureCode, out string text) => throw new NotSupportedException();
        public bool TryGet(string resourceName, string[] cultureCodes, out Dictionary<string, string> translations) => throw new NotSupportedException();
        public bool TryGet(Enum enumElement, out string translation, string format = null) => throw new NotSupportedException();
        public bool TryGet(Enum enumElement, string cultureCode, out string translation, string format = null) => throw new NotSupportedException();
        public bool TryGet<TEnum>(int? numericEnumValue, out string translation, string format = null) where TEnum : Enum => throw new NotSupportedException();
    }
}
