using QuareVel.TestViewer.Reflex.WindowsForms;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The reflex viewer and its reports draw the reflex traces with Mono's chart control, which cannot
/// be built here, so this test checks how the threshold table heads its stimulus columns.
/// </summary>
public class ReflexTests
{
    [Fact]
    public void NoiseStimuliAreNamedByTheirBandAndTonesInWholeKilohertz()
    {
        Assert.Equal(new[] { "BB", "LP", "HP", "500", "1k", "2k" },
            new[] { 32000, 34268, 36768, 500, 1000, 2500 }.Select(ReflexViewerHelper.GetFrequencyLabelShort));
    }
}
