using QuareVel.AudiologyTestManagement.Model.Ust;
using QuareVel.TestViewer.Ust.WindowsForms;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The speech test viewer and its reports draw the result curve with Mono's chart control, which
/// cannot be built here, so these tests check the best score and its level that they show.
/// </summary>
public class UstTests
{
    private static UstTestInformation FixedLevelTest(MaskingModeEnum? masking) => new()
    {
        MaskingMode = masking,
        FixedLevelModeSpeechLevelList = new[] { 55, 60, 65, 70 },
        FixedLevelModeNoiseLevelList = new[] { 65, 65, 65, 65 },
        FixedLevelModeNrCorrectItemsList = new[] { 3, 0, 7, 7 },
        FixedLevelModeNrTotalItemsList = new[] { 10, 0, 10, 10 },
    };

    [Fact]
    public void BestScoreIsShownAtTheSignalToNoiseRatioWhenMaskedAndAtTheSpeechLevelOtherwise()
    {
        UstViewerHelper.GetMaxScore(FixedLevelTest(MaskingModeEnum.maskContra), out var score, out var level);
        Assert.Equal(("70 %", "0 dB"), (score, level));

        UstViewerHelper.GetMaxScore(FixedLevelTest(MaskingModeEnum.maskOff), out score, out level);
        Assert.Equal(("70 %", "65 dB"), (score, level));

        UstViewerHelper.GetMaxScore(FixedLevelTest(null), out _, out level);
        Assert.Equal("65 dB", level);
    }
}
