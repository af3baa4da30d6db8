using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Collections.Generic;
using QuareVel.FlashDataManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Reflex
{
    /// <summary>
    /// Four record kinds are read into this one class. Which trace metadata and curves are present
    /// depends on the record kind, so lists may be null or empty.
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.ReflexRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.ReflexLatencyRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.ReflexDecayRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.EReflexRecord)]
    public class ReflexTestInformation : TestInformationBase
    {
        /// <summary>
        /// These stimulus codes are kept as raw instrument values. Compare them exactly and do not
        /// reorder or recompute them.
        /// </summary>
        public const int STIM_BBN = 32000;
        public const int STIM_LPN = 34268;
        /// <summary>
        /// The three stimulus codes are distinct values, not flags, so test them with equality, not
        /// with a bitmask.
        /// </summary>
        public const int STIM_HPN = 36768; // high pass noise

        /// <summary>
        /// The state values are single bits: 2, 4 and 8. A raw state can combine them, so test each
        /// with a bitwise AND, not with equality.
        /// </summary>
        public const int REFLEX_STATE_DETECTED = 4;
        public const int REFLEX_STATE_ARTIFACT = 2;
        /// <summary>
        /// ReflexTrace.State documents its own 1/2/4 codes next to these bit values. Check which
        /// encoding a value uses before testing it against these constants.
        /// </summary>
        public const int REFLEX_STATE_DECAY = 8;

        /// <summary>
        /// The latency, decay and E-reflex records share this one reflex signature. Only
        /// TestTypeCode distinguishes them.
        /// </summary>
        public static Guid TestTypeSignature => Signatures.TestReflex;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        public override TestType TestType
        {
            get { return TestType.Reflex; }
        }

        public override Guid DataExchangeEntitySignature => TestTypeSignature;


        /// <summary>
        /// Position of max admittance
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympPeakdaPa, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? ReflexPressure { get; set; }

        /// <summary>
        /// Bytecode of all stimuli decribing the parameters of the stimulus. Amount = number of stimuli
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexTraceMetadata, DataExchangeDataType = DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public virtual List<byte[]> ReflexTraceMetadata { get; set; }

        /// <summary>
        /// Array of 32 elements holding the admittance curve. Number of measure points received by concatenating the arrays. Amount = number of stimuli
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReflexTraceCurve, DataExchangeDataType = DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public virtual List<byte[]> ReflexTraceCurve { get; set; }
    }

    /// <summary>
    /// This class is an unpersisted view of one stimulus. It has no exchange attributes, so none of
    /// its values are stored directly. They would come from the paired metadata and curve entries.
    /// </summary>
    public class ReflexTrace
    {
        /// <summary>
        /// This is true for a contralateral stimulus and false for an ipsilateral one. It defaults
        /// to false when it is not set.
        /// </summary>
        public bool IsContralateral { get; set; }
       
        /// <summary>
        /// 30..100[dBp SPL]
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 0.5/1/2/4 [kHz] 
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// Detection result - 0 = unknown, 1 = detected (4), 2 = artifact (2), 4 = decay (8)
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// time[ms] between 0 and 150
        /// </summary>
        public int TimevalMs { get; set; }
        
        /// <summary>
        /// Trace holds one stimulus's curve as floats. Its length is not checked against the
        /// 32-element arrays described for ReflexTraceCurve.
        /// </summary>
        public float[] Trace { get; set; }
    }
}
