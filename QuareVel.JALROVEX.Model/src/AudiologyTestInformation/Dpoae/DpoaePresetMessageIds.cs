using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Dpoae
{
    /// <summary>
    /// Operator message ids for the DPOAE tests
    /// </summary>
    public static class DpoaePresetMessageIds
    {
        /// <summary>
        /// Returns the message category for DPOAE tests
        /// </summary>
        public static Guid CategoryId
        {
            // A new Guid is built on every read, but it comes from a constant string, so callers
            // always get an equal value and can compare with ==.
            get { return new Guid("FF482606-8D26-48A0-95F7-E2FEA35BB571"); }
        }

        /// <summary>
        /// Returns the message id for saving concurrency
        /// </summary>
        public static Guid ConcurrencyFailure
        {
            // This Guid must stay distinct from CategoryId and must not change, because it
            // identifies the concurrency message within that category.
            get { return new Guid("68B525FA-E29E-4705-B96B-54E99F82C10F"); }
        }
    }
}
