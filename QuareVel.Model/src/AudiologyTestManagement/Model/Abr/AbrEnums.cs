using System;

namespace QuareVel.AudiologyTestManagement.Model.Abr
{
    /// <summary>
    /// Defines the options of an ABR test.
    /// </summary>
    [Flags]
    public enum AbrOptions
    {
        /// <summary>
        /// Masking enabled.
        /// </summary>
        Masking = 1,

        /// <summary>
        /// Automatic proceeding enabled.
        /// </summary>
        AutoProceed = 2,

        /// <summary>
        /// Jitter enabled.
        /// </summary>
        Jitter = 4,

        /// <summary>
        /// Automatic stop enabled.
        /// </summary>
        AutoStop = 8,

        /// <summary>
        /// Rate mode enabled.
        /// </summary>
        RateMode = 64,

        /// <summary>
        /// 30 Hz high pass filter enabled.
        /// </summary>
        HiPassFilter30HzOn = 512
    }

    /// <summary>
    /// Defines the polarity of the ABR stimulus.
    /// </summary>
    public enum AbrStimulusPolarity
    {
        /// <summary>
        /// Positive polarity.
        /// </summary>
        Positive = 0,

        /// <summary>
        /// Negative polarity.
        /// </summary>
        Negative = 1,

        /// <summary>
        /// Alternating polarity.
        /// </summary>
        Alternating = 2,

        /// <summary>
        /// Alternating polarity with separate traces.
        /// </summary>
        AlternatingSeparateTraces = 3
    }

    /// <summary>
    /// Defines the type of the ABR stimulus.
    /// </summary>
    public enum AbrStimulusType
    {
        /// <summary>
        /// No stimulus selected; stimulus codes start at 100.
        /// </summary>
        Empty = 0,

        Click = 100,

        Chirp = 101,

        HiChirp = 102,

        LoChirp = 103,

        MidChirp = 104,

        /// <summary>
        /// Tone burst codes run from 105 to 111 in ascending frequency order, named by frequency in
        /// Hz.
        /// </summary>
        ToneBurst500 = 105,

        ToneBurst750 = 106,

        ToneBurst1000 = 107,

        ToneBurst1500 = 108,

        ToneBurst2000 = 109,

        ToneBurst3000 = 110,

        ToneBurst4000 = 111
    }

    /// <summary>
    /// Defines how ABR traces are sorted.
    /// </summary>
    public enum AbrTraceSortOption
    {
        /// <summary>
        /// Traces are listed in the order they were recorded.
        /// </summary>
        Chronologically = 0,

        ByStimulusLevel = 1,

        Overlapped = 2,

        /// <summary>
        /// Values 0 to 3 are the built-in sort options; the customized variants start at 100.
        /// </summary>
        WeightedAverage = 3,

        /// <summary>
        /// Customized options start at 100, which keeps them apart from the built-in options.
        /// </summary>
        CustomizedAbrTraces = 100,

        CustomizedWeightedAverageTraces = 101
    }
}
