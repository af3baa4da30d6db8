/*
 * Maps a pure-tone audiogram record onto exchange columns keyed by Signatures.TestPta, and reports
 * TestType.Audiogram as its test type. Air and bone thresholds, symbols, masking levels and UCL
 * levels are stored as separate int arrays. Raw EEPROM bytes and a 64-bit SelectedFrequencies
 * value are stored alongside them. The TestResult and Version overrides only forward to the base
 * class so they can carry Pta-specific column identifiers.
 */
using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Pta
{
    /// <summary>
    /// Unlike the other test records here, this attribute sets only the Identifier and passes no
    /// DataExchangeSystem argument.
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.PtaRecord)]
    public class PtaTestInformation : TestInformationBase
    {
        public static Guid TestTypeSignature => Signatures.TestPta;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        /// <summary>
        /// The test type is Audiogram, not a Pta-named value; code that switches on TestType will
        /// see this record as an audiogram.
        /// </summary>
        public override TestType TestType => TestType.Audiogram;

        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        // additional columns, which are not part of TestInformationBase

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        /// <summary>
        /// This forwards to base.Version; only the exchange column identifier differs from the base
        /// property.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAudiogramFrequencyList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] AudiogramFrequencyList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAudiogramThresholdList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual int[] AudiogramThresholdList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAudiogramThresholdResultList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] AudiogramThresholdResultList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaThresholdsBoneList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual int[] ThresholdsBoneList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaSymbolsBoneList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] SymbolsBoneList { get; set; }

        /// <summary>
        /// MaskingAirList is the only array here that is not virtual, so unlike the bone masking
        /// list it cannot be overridden.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaMaskingAirList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public int[] MaskingAirList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaMaskingBoneList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual int[] MaskingBoneList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaStimulusType, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? StimType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaAirUclList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual int[] UclLevelList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaUclSymbolsList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual int[] UclSymbolList { get; set; }

        /// <summary>
        /// The settings are kept as an opaque UInt8Array byte array; this class does not interpret
        /// them.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaEepromSettings, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] EepromSettings { get; set; }

        /// <summary>
        /// Unlike the other scalar columns, this one is a non-nullable long. An unset value
        /// therefore reads as 0 instead of null, so absent and zero cannot be told apart.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PtaSelectedFrequency, DataExchangeDataType = DataExchangeDataType.Int64)]
        public virtual long SelectedFrequencies { get; set; }
    }
}
