/*
 * Holds shared fixed values: ascending boundary indices that split one sequence into three
 * subtests, a results count, and a color palette.
 */
namespace QuareVel.TestViewer.Maus.WindowsForms
{
    class Constants
    {
        public const int SubtestAStart = 0;
        /// <summary>
        /// Each start also ends the previous subtest, so subtest A covers indices 0 through 18.
        /// </summary>
        public const int SubtestBStart = 19;
        public const int SubtestCStart = 43;
        public const int MausEnd = 65;
        public const int MausTotalResults = 6;
        /// <summary>
        /// Five colors, ordered from red through to green.
        /// </summary>
        public static System.Drawing.Color[] ResultColors = new System.Drawing.Color[]
        {
            System.Drawing.Color.Red,
            System.Drawing.Color.Orange,
            System.Drawing.Color.Yellow,
            System.Drawing.Color.LightGreen,
            System.Drawing.Color.Green
        };
    }
}
