using System.Diagnostics;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.DataExchange.Model;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Dpoae
{
    /// <summary>
    /// Screeening DPOAE configuration
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = (ushort)32991)]
    [DebuggerDisplay("{PrimaryRecordId} {Name}")]
    public class Type1077DpoaeScreeningPreset : FlashDataRecord
    {
        /// <summary>
        /// Name of the preset
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningPresetConfigName, DataExchangeDataType = DataExchangeDataType.String)]
        public string? Name { get; set; }

        /// <summary>
        /// Users can be assigned to different levels (i.e. fist user, second user,...).
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningPresetCategory, DataExchangeDataType = DataExchangeDataType.Int32)]
        public short? Category { get; set; }

        ///<summary>
        ///DPOAE L1 - Nominal level for frequency 1 (F1) in dB SPL
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetL1, DataExchangeDataType = DataExchangeDataType.Int32)]
        public ushort L1
        {
            // This is a non-nullable ushort, so an absent field reads as 0 rather than null. The
            // same holds for L2.
            get; set;
        }

        ///<summary>
        ///DPOAE L2 - Nominal level for frequency 2 (F2) in dB SPL
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetL2, DataExchangeDataType = DataExchangeDataType.Int32)]
        public ushort L2
        {
            // Like L1, this is non-nullable, so the value 0 cannot be told apart from "not set".
            get; set;
        }

        ///<summary>
        ///List of frequencies
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetFrequencies, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public ushort[]? Frequencies
        {
            // The entries are ushort, so each frequency must fall between 0 and 65535 to fit.
            get; set;
        }

        /// <summary>
        /// The subset of frequencies used for re-tests (3f1-f2). In case of an incomplete pass the frequencies that do not have a match result will be tested.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetRetestFrequencies, DataExchangeDataType = DataExchangeDataType.Int32)]
        public ushort? RetestFrequencies
        {
            // This is a single Integer column, not an array. The subset of frequencies is carried
            // in one ushort value.
            get; set;
        }

        /// <summary>
        /// List containing integers representing the individual orders and types of tests. (0...first order, 1...second order, 2=HFP)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetFrequencyOrders, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public ushort[]? FrequencyOrder
        {
            // This is expected to run parallel to Frequencies, with one order code per frequency
            // in the same index order.
            get; set;
        }

        /// <summary>
        /// Overall device criterion (from CU-PCU transfer) 0...NOR, 1...SNR6, 2...SNR10
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetCriterion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public short? Criterion { get; set; }

        ///<summary>
        ///Array containing 20*Log10(min. DPOAE level [10e-6 Pa [rms]]) for each measured frequency
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetCriticalFrequencyValues, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public float[]? CriticalFrequencyValues
        {
            // This is one value per measured frequency, in the same order as Frequencies. It is a
            // level in dB computed as 20*log10 of the minimum DPOAE level relative to the stated
            // reference pressure.
            get; set;
        }

        ///<summary>
        ///Box minimum levels for each measured frequency (from PcuCalibration Box)
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetMinimumFrequencyLevels, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public float[]? MinimumFrequencyLevels
        {
            // This is one minimum level per measured frequency, in the same order as Frequencies.
            get; set;
        }

        ///<summary>
        ///Noise bandwidth (in Hz) = half of minimum value and whole multiple of 500
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningPresetNoiseBandWidth, DataExchangeDataType = DataExchangeDataType.Int32)]
        public ushort? NoiseBandWidth
        {
            // By the rule stated above, the value must be a whole multiple of 500 Hz. For example,
            // a smallest frequency spacing of 2000 Hz gives half of that, 1000 Hz, which is
            // already a multiple of 500.
            get; set;
        }
    }
}
