using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace QuareVel.AudiologyTestManagement.Model.Abr.NormArea
{
    /// <summary>
    /// Defines the patient type => Is used when automatically removing norm areas.
    /// </summary>
    public enum NormAreaPatientType
    {
        /// <summary>
        /// No Type.
        /// </summary>
        None = -1,

        /// <summary>
        /// New born.
        /// </summary>
        NewBorn = 0,

        /// <summary>
        /// 2 month old child.
        /// </summary>
        Child2Month,
        
        /// <summary>
        /// 6 month old child.
        /// </summary>
        Child6Month,

        /// <summary>
        /// 12 month old child.
        /// </summary>
        Child12Month,
        
        /// <summary>
        /// Adult patient.
        /// </summary>
        Adult
    }

    /// <summary>
    /// Defines the norm area.
    /// </summary>
    [DebuggerDisplay("Stimulus {StimulusLevel} Wave {WaveNumber}")]
    public class NormAreaEntity : ICloneable
    {
        /// <summary>
        /// Gets or sets the current stimulus level.
        /// </summary>
        /// <value>
        /// The stimulus level.
        /// </value>
        public Int32 StimulusLevel { get; set; }

        /// <summary>
        /// Gets or sets the wave number.
        /// </summary>
        /// <value>
        /// The wave number. [0-Wave I 1-Wave III 2-Wave V]
        /// </value>
        public Int32 WaveNumber { get; set; }

        /// <summary>
        /// Gets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        public Double Start
        {
            // Average and Deviation are stored in hundredths of a millisecond, so the range spans
            // two deviations on each side. Example: Average 560, Deviation 20 gives a Start of
            // 5.20 ms.
            get { return (Average - 2 * Deviation) / 100.0; } //Deviding by 100 for ms
        }

        /// <summary>
        /// Gets the end.
        /// </summary>
        /// <value>
        /// The end.
        /// </value>
        public Double End
        {
            // With the same example, Average 560 and Deviation 20 give an End of 6.00 ms.
            get { return (Average + 2 * Deviation) / 100.0; } //Deviding by 100 for ms
        }

        /// <summary>
        /// Gets or sets the average.
        /// </summary>
        /// <value>
        /// The average.
        /// </value>
        public Int32 Average { get; set; }

        /// <summary>
        /// Gets or sets the deviation.
        /// </summary>
        /// <value>
        /// The deviation.
        /// </value>
        public Int32 Deviation { get; set; }
        
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // A shallow copy is enough here because all members are value types, so changing the
            // copy leaves the stored entry untouched.
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Defines a set of norm areas.
    /// </summary>
    [DebuggerDisplay("{Name} [{StimulusType}]")]
    public class NormAreaSet
    {
        /// <summary>
        /// The list of norm areas.
        /// </summary>
        protected List<NormAreaEntity> NormAreas { get; set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public String Name { get; }

        /// <summary>
        /// Gets or sets the patient age type.
        /// </summary>
        /// <value>
        /// The patient age type.
        /// </value>
        public NormAreaPatientType PatientType { get; set; }

        /// <summary>
        /// Gets or sets the transducer.
        /// </summary>
        /// <value>
        /// The transducer.
        /// </value>
        public TransducerManagement.Model.GenericTransducerType GenericTransducerType { get; set; }

        /// <summary>
        /// Gets or sets the type of the stimulus.
        /// </summary>
        /// <value>
        /// The type of the stimulus.
        /// </value>
        public AbrStimulusType StimulusType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this norm value is experimental or not. Default false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this norm value is experimental; otherwise, <c>false</c>. Default false.
        /// </value>
        public Boolean IsExperimental { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NormAreaSet"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        public NormAreaSet(Guid id, String name)
        {
            this.Id = id;
            this.Name = name;
            // The list starts empty, so lookups made before any Add return null.
            this.NormAreas = new List<NormAreaEntity>();
        }

        /// <summary>
        /// Adds the specified norm area.
        /// </summary>
        /// <param name="normAreaEntity">The norm area.</param>
        /// <exception cref="System.ArgumentNullException">normAreaEntity</exception>
        public void Add(NormAreaEntity normAreaEntity)
        {
            // A null entry is rejected here so that the lookups in GetSingleNormLatencyRange can
            // read entry members without null checks.
            if (normAreaEntity == null) { throw new ArgumentNullException(nameof(normAreaEntity)); }

            this.NormAreas.Add(normAreaEntity);
        }

        /// <summary>
        /// Gets the single norm latency area. 
        /// </summary>
        /// <param name="waveNumber">The wave number.</param>
        /// <param name="stimulusLevel">The stimulus level.</param>
        /// <param name="rate">The rate.</param>
        /// <returns></returns>
        public virtual NormAreaEntity GetSingleNormLatencyRange(Int32 waveNumber, Int32 stimulusLevel, Int32 rate = 10)
        {
            // A derived class could set NormAreas to null; in that case there is no range to
            // report.
            if (this.NormAreas == null) { return null; }

            // An exact level match is used first. When duplicate entries exist, the first one
            // added wins.
            var normArea = this.NormAreas.FirstOrDefault(na => na.WaveNumber == waveNumber && na.StimulusLevel == stimulusLevel);
            if (normArea == null)
            {
                // The lookup falls back to the surrounding 10-step levels. Example: level 45 uses
                // 40 and 50. For negative levels, integer division rounds toward zero, so -5 gives
                // 0 and 10.
                Int32 lowerStimulusLevel = (stimulusLevel / 10) * 10, upperStimulusLevel = lowerStimulusLevel + 10;

                var lowerStimulusLevelNormArea = this.NormAreas.FirstOrDefault(na => na.WaveNumber == waveNumber && na.StimulusLevel == lowerStimulusLevel);
                var upperStimulusLevelNormArea = this.NormAreas.FirstOrDefault(na => na.WaveNumber == waveNumber && na.StimulusLevel == upperStimulusLevel);

                // Both neighbouring levels must exist, so a level outside the tabulated range
                // yields no area.
                if (lowerStimulusLevelNormArea != null && upperStimulusLevelNormArea != null)
                {
                    // Zero or negative values mark an unusable neighbour, so nothing is
                    // interpolated from them.
                    if (lowerStimulusLevelNormArea.Average > 0 && upperStimulusLevelNormArea.Average > 0 && lowerStimulusLevelNormArea.Deviation > 0 && upperStimulusLevelNormArea.Deviation > 0)
                    {
                        // Example: level 45, with averages 600 at 40 and 560 at 50, gives 580.
                        var average = Interpolate(stimulusLevel, lowerStimulusLevel, lowerStimulusLevelNormArea.Average, upperStimulusLevel, upperStimulusLevelNormArea.Average);
                        var deviation = Interpolate(stimulusLevel, lowerStimulusLevel, lowerStimulusLevelNormArea.Deviation, upperStimulusLevel, upperStimulusLevelNormArea.Deviation);

                        normArea = new NormAreaEntity { Average = average, Deviation = deviation, StimulusLevel = stimulusLevel, WaveNumber = waveNumber };
                    }
                }
            }

            // This point is reached with either the exact match or the interpolated entry, and the
            // rate shift is applied the same way to both.
            if (normArea != null)
            {
                // A zero average or deviation in an exact match means no norm data, and it is
                // reported as null.
                if (normArea.Average == 0 || normArea.Deviation == 0) { return null; }

                // The entry is cloned so that the rate shift never changes the stored table entry.
                NormAreaEntity normArea2 = normArea.Clone() as NormAreaEntity;

                // Each rate unit above 10 adds one unit (0.01 ms) to the average. Example: rate 20
                // adds 10, moving an average of 580 to 590.
                normArea2.Average += (rate - 10); // norm area is defined for a rate of 10
                return normArea2;
            }

            return null;
        }

        /// <summary>
        /// Linear interpolation between two points. The result is rounded by Convert.ToInt32, which
        /// uses banker's rounding, so 582.5 becomes 582. xRight must differ from xLeft.
        /// </summary>
        private static Int32 Interpolate(Int32 x, Int32 xLeft, Int32 yLeft, Int32 xRight, Int32 yRight)
        {
            return Convert.ToInt32(yLeft + ((yRight - yLeft) / (Double)(xRight - xLeft) * (x - xLeft)));
        }
    }
}
