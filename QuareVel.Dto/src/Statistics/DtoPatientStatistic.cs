/*
 * Holds patient counts for a statistic run: an optional date window, a rule value of type
 * MissingDoBRuleType, a day count, a creation time, and one grid of counts each for TEOAE, DPOAE
 * and ABR. Each count is named by an ordered pair of outcomes from Pass, Refer, Incomplete and
 * Null, giving sixteen long properties per grid. No value is computed here.
 */
using QuareVel.Statistics;

namespace QuareVel.Dto.Statistics
{
    /// <summary>
    /// Defines the patient statistic.
    /// </summary>
    public class DtoPatientStatistic
    {
        /// <summary>
        /// Both bounds are nullable, so either side of the window can be left unset.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Not nullable, so a new object carries the enum's default value until it is assigned.
        /// </summary>
        public MissingDoBRuleType MissingDoBRule { get; set; }
        /// <summary>
        /// Stored on its own and not derived from the two dates in this class.
        /// </summary>
        public int TotalDays { get; set; }

        /// <summary>
        /// The date of the statistic creation.
        /// </summary>
        public DateTime Created { get; set; }

        #region TEOAE
        /// <summary>
        /// Each block of four keeps the first outcome and steps the second through Pass, Refer,
        /// Incomplete and Null, so TeoaePassReferPatients is in the Pass block at the Refer
        /// position.
        /// </summary>
        public long TeoaePassPassPatients { get; set; }
        public long TeoaePassReferPatients { get; set; }
        public long TeoaePassIncompletePatients { get; set; }
        public long TeoaePassNullPatients { get; set; }

        public long TeoaeReferPassPatients { get; set; }
        public long TeoaeReferReferPatients { get; set; }
        public long TeoaeReferIncompletePatients { get; set; }
        public long TeoaeReferNullPatients { get; set; }

        public long TeoaeIncompletePassPatients { get; set; }
        public long TeoaeIncompleteReferPatients { get; set; }
        public long TeoaeIncompleteIncompletePatients { get; set; }
        public long TeoaeIncompleteNullPatients { get; set; }

        public long TeoaeNullPassPatients { get; set; }
        public long TeoaeNullReferPatients { get; set; }
        public long TeoaeNullIncompletePatients { get; set; }
        public long TeoaeNullNullPatients { get; set; }
        #endregion

        #region DPOAE
        /// <summary>
        /// The DPOAE grid repeats the TEOAE layout block for block under the Dpoae prefix.
        /// </summary>
        public long DpoaePassPassPatients { get; set; }
        public long DpoaePassReferPatients { get; set; }
        public long DpoaePassIncompletePatients { get; set; }
        public long DpoaePassNullPatients { get; set; }

        public long DpoaeReferPassPatients { get; set; }
        public long DpoaeReferReferPatients { get; set; }
        public long DpoaeReferIncompletePatients { get; set; }
        public long DpoaeReferNullPatients { get; set; }

        public long DpoaeIncompletePassPatients { get; set; }
        public long DpoaeIncompleteReferPatients { get; set; }
        public long DpoaeIncompleteIncompletePatients { get; set; }
        public long DpoaeIncompleteNullPatients { get; set; }

        public long DpoaeNullPassPatients { get; set; }
        public long DpoaeNullReferPatients { get; set; }
        public long DpoaeNullIncompletePatients { get; set; }
        public long DpoaeNullNullPatients { get; set; }
        #endregion

        #region ABR
        /// <summary>
        /// ABR keeps the same block and position order as the other two grids.
        /// </summary>
        public long AbrPassPassPatients { get; set; }
        public long AbrPassReferPatients { get; set; }
        public long AbrPassIncompletePatients { get; set; }
        public long AbrPassNullPatients { get; set; }

        public long AbrReferPassPatients { get; set; }
        public long AbrReferReferPatients { get; set; }
        public long AbrReferIncompletePatients { get; set; }
        public long AbrReferNullPatients { get; set; }

        public long AbrIncompletePassPatients { get; set; }
        public long AbrIncompleteReferPatients { get; set; }
        public long AbrIncompleteIncompletePatients { get; set; }
        public long AbrIncompleteNullPatients { get; set; }

        public long AbrNullPassPatients { get; set; }
        public long AbrNullReferPatients { get; set; }
        public long AbrNullIncompletePatients { get; set; }
        public long AbrNullNullPatients { get; set; }
        #endregion
    }
}
