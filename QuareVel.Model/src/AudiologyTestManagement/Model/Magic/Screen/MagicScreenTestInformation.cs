/*
 * Describes a magic screen test as a data-exchange record. Each DataExchangeColumn property pairs
 * a field identifier with the wire data type used when the record is exchanged. TestResult and
 * Version are overridden only to attach column attributes, and their storage remains in
 * TestInformationBase. The per-frequency level arrays, the mute, response-time and button
 * histories and the settings block are plain auto-properties. FrequencyTestList is the only
 * computed member: it picks the measured frequency list or a fixed default.
 * MagicAudioTestInformation derives from this class and reuses all of these columns.
 */
using System;

using QuareVel;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchange.Description;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Magic.Screen
{
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.MagicScreenRecord)]
    public class MagicScreenTestInformation : TestInformationBase
    {
        #region Properties

        /// <summary>
        /// The two overrides below return this static value, so the detail type and the exchange
        /// entity share one Guid. A subclass hides the static with its own value.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get
            {
                return Signatures.TestMagicScreen;
            }
        }

        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get { return TestType.Audiogram; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        #endregion

        #region Coded Properties

        /// <summary>
        /// The getter and setter forward to the base. The override only maps TestResult to the
        /// MagicScreenTestResult field, sent as Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        /// <summary>
        /// Forwards to the base like TestResult above, adding the MagicScreenVersion column as
        /// Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenAudiogramFrequenciesList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] AudiogramFrequencyList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenAudiogramThresholds, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] AudiogramThresholds { get; set; }

        /// <summary>
        /// Each of the nine level arrays, from 125 Hz through 8 kHz, is its own UInt8Array column.
        /// The 125 Hz level array exists even though the default sweep in FrequencyTestList starts
        /// at 250 Hz.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels125Hz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels125Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels250Hz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels250Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels500Hz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels500Hz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels1kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels1kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels2kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels2kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels3kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels3kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels4kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels4kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels6kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels6kHz { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenLevels8kHz, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Levels8kHz { get; set; }

        /// <summary>
        /// Unlike most columns here it is not virtual, so a subclass cannot override it.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenNumberOfTestsListsElement, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[] NumberOfTestsInLevelLists { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenMuteHistory, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] MuteHistory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenResponseTimeList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] ResponseTimeList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenButtonsPressed, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] ButtonsPressed { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenMeasurementDuration, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? MeasurementDuration { get; set; }

        /// <summary>
        /// Carries no column attribute. The exchanged counterpart is MuteCounterList below, an
        /// Int32Array, and nothing in this class converts between the two.
        /// </summary>
        public virtual byte[] MuteCounter { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenMuteCounterList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] MuteCounterList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenPreceedingNo, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? PreceedingNo { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenBmStimulusType, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? BmStimulusType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenFrequenciesList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[] FrequenciesList { get; set; }

        /// <summary>
        /// Default frequency sweep: 250, 500, 1000, 2000, 3000, 4000, 6000, 8000
        /// </summary>
        private static readonly int[] DefaultFrequencyList = { 250, 500, 1000, 2000, 3000, 4000, 6000, 8000 };

        /// <summary>
        /// Determines which frequency sweep is performed.
        /// The measured audiogram frequencies are used when they start at 250 Hz, otherwise the default sweep.
        /// </summary>
        public int[] FrequencyTestList
        {
            // Only the first element is checked. For example, {250, 500, 1000} is returned as is,
            // while {125, 250, 500} falls through to the default. A null or empty list is tested
            // before indexing, so it also yields the default instead of throwing.
            get
            {
                // Neexistuje zadny test, ktery by neprovedl nejdriv AC - a to musel vychazet z namerenych
                // frekvenci v Audiogramu. Takze se nejjednodusejsi cestou, jak lze urcit, ze se provadel
                // audiogram od AC je podle frekvencniho spektra nalezeneho v Audiogramu.
                if (AudiogramFrequencyList != null && AudiogramFrequencyList.Length != 0)
                    if (AudiogramFrequencyList[0] == 250)
                        return AudiogramFrequencyList;

                // Both branches return the array itself, not a copy. A write through the result
                // therefore changes AudiogramFrequencyList, or the static default shared by every
                // instance.
                return DefaultFrequencyList;
            }
        }

        /// <summary>
        /// Unlike the other scalar columns this is a non-nullable int, so an unset value reads as 0
        /// rather than null.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenScreeningLevel, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int ScreeningLevel { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenFlashSettings, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] FlashSettings { get; set; }

        /// <summary>
        /// Has no column attribute. The exchanged history is AudioHistoryList, an Int16Array held
        /// as short[].
        /// </summary>
        public virtual byte[] AudioHistory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenAudioHistory, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual short[] AudioHistoryList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicAudioSymbols, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[] AudiogramSymbolsList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenConnectedTransducer, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TestTransducer { get; set; }
        #endregion
    }
}
