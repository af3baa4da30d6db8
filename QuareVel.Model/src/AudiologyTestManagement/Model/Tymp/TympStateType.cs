using System;

namespace QuareVel.AudiologyTestManagement.Model.Tymp
{
    /// <summary>
    /// Flags indicating the validity of a tympanogram measurement.
    /// </summary>
    [Flags]
    public enum TympStateType
    {
        /// <summary>
        /// Tympanogram valid.
        /// </summary>
        Empty = 0,

        /// <summary>
        /// ECV mode of the tympanogram valid.
        /// </summary>
        EcvValid = 1,
        
        /// <summary>
        /// Mode of Peak tympanogram valid.
        /// </summary>
        PeakValid = 2,

        /// <summary>
        /// Found pressure reversal frequency of tympanogram.
        /// </summary>
        PressureReversal = 4,

        /// <summary>
        /// Tympanogram measurement aborted.
        /// </summary>
        Aborted = 8,
        
        /// <summary>
        /// Mode of Tw tympanogram valid.
        /// </summary>
        TwValid = 16
    }
}
