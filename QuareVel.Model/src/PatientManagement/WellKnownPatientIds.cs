using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Well known patient IDs.
    /// </summary>
    public static class WellKnownPatientIds
    {
        /// <summary>
        /// Default anonymous
        /// </summary>
        public static Guid DefaultAnonymous
        {
            // Parsed anew on each read. Compare patient Ids against it with Guid equality, which
            // matches by value.
            get { return new Guid("25A7D1E1-FC81-44DB-BAA3-EB70E0E82C50"); }
        }

        /// <summary>
        /// Anonymous on EcoInstruments
        /// </summary>
        public static Guid AnonymousOnEcoInstruments
        {
            get { return new Guid("bbbbaaaa-cccc-dddd-eeee-ffff00001111"); }
        }
    }
}
