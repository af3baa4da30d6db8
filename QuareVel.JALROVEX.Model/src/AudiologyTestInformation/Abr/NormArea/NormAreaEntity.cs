using System;
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea
{
    /// <summary>
    /// Shallow copy; with only string and value-type members, changing a clone does not change the
    /// original.
    /// </summary>
    [DebuggerDisplay("Stimulus {StimulusLevel} Wave {WaveNumber}")]
    public class NormAreaEntity : ICloneable
    {
        public object Clone()
        {
            return MemberwiseClone();
        }

        #region Public Model properties
        /// <summary>
        /// Description of this NormAreaEntity
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Stimulus level in dB nHL of this NormAreaEntity
        /// </summary>
        public int StimulusLevel { get; set; }

        /// <summary>
        /// NormAreaEntity Wave number
        /// </summary>
        public int WaveNumber { get; set; }

        /// <summary>
        /// The start of the area limits in ms
        /// </summary>
        public double Start
        {
            // Start and End span the average plus or minus two deviations, turned from 1/100 ms
            // into ms; Average 560 and Deviation 20 give 5.2 to 6.0 ms.
            get { return (Average - (2*Deviation))/100d; }
        }

        /// <summary>
        /// The end of the area limits in ms
        /// </summary>
        public double End
        {
            // With Deviation 0 the area shrinks to one point equal to Average/100, and a negative
            // Deviation gives an End before Start.
            get { return (Average + (2*Deviation))/100d; }
        }

        /// <summary>
        /// The Average in 1/100 ms
        /// </summary>
        public int Average { get; set; }

        /// <summary>
        /// The Deviation in 1/100 ms
        /// </summary>
        public int Deviation { get; set; }

        #endregion
    }
}
