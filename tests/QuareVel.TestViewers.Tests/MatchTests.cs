/*
 * Calls the Match viewer's static text and table builders directly on hand-made test information.
 * Result texts are checked under the invariant culture, so the decimal separator does not depend
 * on the machine. The table test checks the cells and row colour for one right and one wrong
 * answer.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QuareVel.AudiologyTestManagement.Model.Match;
using QuareVel.TestViewer.Match.WindowsForms;
using static QuareVel.TestViewer.Match.WindowsForms.MatchTestViewer;

namespace QuareVel.TestViewers.Tests;

/// <summary>
/// The Match viewer and its reports draw charts, which Mono's chart control cannot build, so these
/// tests check the texts and the item table the viewer and reports show beside the charts.
/// </summary>
public class MatchTests
{
    /// <summary>
    /// Packs the two letters of the language code into one int, first letter in the high byte: 0x65
    /// &lt;&lt; 8 | 0x6E = 0x656E.
    /// </summary>
    private const int English = 'e' << 8 | 'n';

    [Fact]
    public void AdaptiveNoiseTestsShowTheThresholdAgainstTheNoiseWithItsSpreadAndNoIntelligibility()
    {
        var test = new MatchTestInformation { TestMode = 1, NoiseMode = 1, Threshold = 58.04, ThresholdStandardDeviation = 2.26, LanguageId = English };

        using (new InvariantCulture())
        {
            // Adaptive mode with noise gives a signal-to-noise text with one decimal, and the
            // spread 2.26 rounds to 2.3.
            Assert.Equal("-7.0 dB SNR ± 2.3 dB", GenerateFormatedResultText(test, MatchTextMode.Threshold));
            Assert.Equal(string.Empty, GenerateFormatedResultText(test, MatchTextMode.Intelligibility));
            Assert.Equal(new CultureInfo("en").DisplayName, GenerateFormatedResultText(test, MatchTextMode.Language));
        }
    }

    [Fact]
    public void FixedLevelTestsShowTheLevelInSplAndTheShareOfCorrectItems()
    {
        using (new InvariantCulture())
        {
            Assert.Equal("65 dB SPL", GenerateFormatedResultText(new MatchTestInformation { TestMode = 0, Threshold = 65 }, MatchTextMode.Threshold));
            Assert.Equal("90%", GenerateFormatedResultText(new MatchTestInformation { TestMode = 0, CorrectItems = 18, TotalItems = 20 }, MatchTextMode.Intelligibility));
            // With zero total items the share is 0% rather than a division by zero.
            Assert.Equal("0%", GenerateFormatedResultText(new MatchTestInformation { TestMode = 0, CorrectItems = 3, TotalItems = 0 }, MatchTextMode.Intelligibility));
            // Default information has no language set and shows two dashes.
            Assert.Equal("--", GenerateFormatedResultText(new MatchTestInformation(), MatchTextMode.Language));
        }
    }

    [Fact]
    public void ItemTableListsEachItemWithItsThreeOtherPicturesAndMarksWrongAnswers()
    {
        // Item 1 (car) was among its four pictures and clicked; item 2 (ball) was not among them, and the tree was clicked.
        var test = new MatchTestInformation
        {
            TotalItems = 2, LanguageId = English, TestItemList = new[] { 3, 5 }, ClickItemList2 = new[] { 3, 6 },
            AlternativesList = new[] { 3, 7, 8, 9, 10, 11, 12, 13 }
        };
        using var table = new DataGridView();

        // Each row holds the item number, the item's picture, three other pictures and the clicked
        // picture. AlternativesList supplies four entries per item, eight for two items.
        GenerateInfoTable(test, table);

        Assert.Equal(new object[] { 1, "Car", "Bed", "Boat", "Butter", "Car" }, table.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        Assert.Equal(new object[] { 2, "Ball", "Eggs", "Duck", "Cucumber", "Tree" }, table.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        Assert.NotEqual(Color.LightCoral, table.Rows[0].DefaultCellStyle.BackColor);
        // Only the row whose click differs from its item is shaded LightCoral.
        Assert.Equal(Color.LightCoral, table.Rows[1].DefaultCellStyle.BackColor);
    }

    private sealed class InvariantCulture : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so it captures the culture in
        /// force before the switch. Dispose restores it even when an assertion inside the using
        /// block throws.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;
        public InvariantCulture() => Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        public void Dispose() => Thread.CurrentThread.CurrentCulture = _culture;
    }
}
