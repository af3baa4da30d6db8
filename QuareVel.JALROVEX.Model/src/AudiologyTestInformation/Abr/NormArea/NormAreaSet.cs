using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QuareVel.JALROVEX.Model.TransducerInformation;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea
{
    /// <summary>
    /// A named collection of NormAreas independent of audiometric parameters.
    /// </summary>
    [DebuggerDisplay("{Name} [{StimulusType}]")]
    public class NormAreaSet
    {
        #region Properties

        /// <summary>
        /// Gets or sets the norm areas.
        /// </summary>
        /// <value>The norm areas.</value>
        protected List<NormAreaEntity> NormAreas { get; set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; }

        /// <summary>
        /// Gets/sets the patient type.
        /// </summary>
        /// <value>The type of the patient.</value>
        public NormAreaPatientType PatientType { get; set; }

        /// <summary>
        /// Gets/sets the transducer.
        /// </summary>
        /// <value>The transducer.</value>
        public AsagGenericTransducerType AsagGenericTransducerType { get; set; }

        /// <summary>
        /// Gets/sets the stimulus type.
        /// </summary>
        /// <value>The type of the stimulus.</value>
        public AbrStimulusType StimulusType { get; set; }

        /// <summary>
        /// Gets/sets a flag if this is an experimental norm set.
        /// </summary>
        public bool IsExperimental { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NormAreaSet"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        public NormAreaSet(Guid id, string name)
        {
            this.Id = id;
            this.Name = name;
            this.NormAreas = [];
        }

        #endregion

        #region Public members

        /// <summary>
        /// Adds the specified norm area entity.
        /// </summary>
        /// <param name="normAreaEntity">The norm area entity.</param>
        /// <exception cref="System.ArgumentNullException">normAreaEntity</exception>
        public void Add(NormAreaEntity normAreaEntity)
        {
            ArgumentNullException.ThrowIfNull(normAreaEntity);

            this.NormAreas.Add(normAreaEntity);
        }

        /// <summary>
        /// Gets the norm latency range for the given wave and stimulus level.
        /// </summary>
        /// <param name="description">The description of the norm area.</param>
        /// <param name="waveNumber">The wave number.</param>
        /// <param name="stimulusLevel">The stimulus level.</param>
        /// <param name="rate">The transducer rate/frequency.</param>
        /// <returns></returns>
        public virtual NormAreaEntity GetSingleNormLatencyRange(string description, int waveNumber, int stimulusLevel, int rate = 10)
        {
            NormAreaEntity result = this.NormAreas.FirstOrDefault(na => na.WaveNumber == waveNumber && na.StimulusLevel == stimulusLevel);
            if (result == null)
            {
                #region Interpolation

                // Integer division floors to the decade below, so 47 gives a lower level of 40 and
                // an upper level of 50. For negative levels it truncates toward zero instead, so
                // -5 gives 0 and 10.
                int lowerStimulusLevel = (stimulusLevel / 10) * 10;
                int upperStimulusLevel = lowerStimulusLevel + 10;
                NormAreaEntity leftNormArea = this.NormAreas.FirstOrDefault(na => na.WaveNumber == waveNumber && na.StimulusLevel == lowerStimulusLevel);
                NormAreaEntity rightNormArea = this.NormAreas.FirstOrDefault(na => na.WaveNumber == waveNumber && na.StimulusLevel == upperStimulusLevel);
                // Both neighbours must exist with a positive average and deviation. Otherwise no
                // value is interpolated and the method returns null.
                if (leftNormArea != null && rightNormArea != null && leftNormArea.Average > 0 && rightNormArea.Average > 0 && leftNormArea.Deviation > 0 && rightNormArea.Deviation > 0)
                {
                    // For a level of 45 between an average of 60 at 40 and 70 at 50, this gives 60
                    // + (10 / 10.0) * 5 = 65.
                    int interpolatedAverage = NormAreaSet.Interpolate(stimulusLevel, lowerStimulusLevel, leftNormArea.Average, upperStimulusLevel, rightNormArea.Average);
                    int interpolatedDeviation = NormAreaSet.Interpolate(stimulusLevel, lowerStimulusLevel, leftNormArea.Deviation, upperStimulusLevel, rightNormArea.Deviation);

                    result = new NormAreaEntity
                                 {
                                     Description = description,
                                     Average = interpolatedAverage,
                                     Deviation = interpolatedDeviation,
                                     StimulusLevel = stimulusLevel,
                                     WaveNumber = waveNumber,
                                 };
                }


                #endregion
            }


            // An exact match is used as it is stored. Only a missing level goes through
            // interpolation above.
            if (result != null)
            {
                #region Round to next possible stim level

                // A zero average or deviation means no range applies for this wave and level, so
                // null is returned even for an exact match.
                if (result.Average == 0 || result.Deviation == 0)
                {
                    return null; //see referral data for nothing to do for normal audiometric group
                }

                // A copy is changed so that the stored entry keeps its original average across
                // calls with different rates.
                if (result.Clone() is NormAreaEntity normAreaDifference)
                {
                    // The average is shifted by the rate minus 10, so the default rate of 10
                    // leaves it as it is and a rate of 20 adds 10. The deviation is never adjusted
                    // for rate.
                    normAreaDifference.Average += (rate - 10);

                    //don't increase standard deviation anymore...

                    return normAreaDifference;
                }

                #endregion
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Interpolates the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="xLeft">The x left.</param>
        /// <param name="yLeft">The y left.</param>
        /// <param name="xRight">The x right.</param>
        /// <param name="yRight">The y right.</param>
        /// <returns></returns>
        private static int Interpolate(int x, int xLeft, int yLeft, int xRight, int yRight)
        {
            // The slope is computed in double so that fractions are not lost before rounding.
            // Convert.ToInt32 rounds half to even, so 62.5 becomes 62 and 63.5 becomes 64.
            return Convert.ToInt32(yLeft + ((yRight - yLeft) / (double)(xRight - xLeft)) * (x - xLeft));
        }
    }
}
