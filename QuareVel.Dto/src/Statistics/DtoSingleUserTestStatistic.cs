/*
 * Holds one test type's results for one user account, with whole-number percentages next to raw
 * totals, overall and per ear.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.Dto.Statistics
{
    public class DtoSingleUserTestStatistic
    {
        public TestType TestType { get; set; }

        public Guid UserAccountId { get; set; }

        /// <summary>
        /// The percentages are int while the counts below are long, and nothing here derives one
        /// from the other.
        /// </summary>
        public int PercentagePass { get; set; }
        public int PercentageRefer { get; set; }
        public int PercentageIncomplete { get; set; }

        public long ResultsPass { get; set; }
        public long ResultsRefer { get; set; }
        public long ResultsIncomplete { get; set; }

        /// <summary>
        /// The per-ear totals repeat the three outcomes for the left ear and the right ear.
        /// </summary>
        public long ResultsLeftEarPass { get; set; }
        public long ResultsLeftEarRefer { get; set; }
        public long ResultsLeftEarIncomplete { get; set; }

        public long ResultsRightEarPass { get; set; }
        public long ResultsRightEarRefer { get; set; }
        public long ResultsRightEarIncomplete { get; set; }
    }
}
