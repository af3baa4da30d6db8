/*
 * Describes a reflex test result as a flash data record. The class reports the reflex test type
 * and signature, and carries a pressure value plus repeatable lists of raw byte arrays for trace
 * metadata and trace curves. Its four record attributes tie this one class to the reflex, latency,
 * decay and EReflex record identifiers. ReflexTrace is a separate plain holder for one trace:
 * side, level, frequency, state, time and samples. Nothing in this file fills it from the byte
 * arrays.
 */
using System;
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.ReflexRecord)]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.ReflexLatencyRecord)]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.ReflexDecayRecord)]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.EReflexRecord)]
    public class ReflexTestInformation : AsagTestInformationBase
    {
        public const int STIM_BBN = 32000;
        public const int STIM_LPN = 34268;
        public const int STIM_HPN = 36768;
        /// <summary>
        /// Each state value is a single distinct bit (2, 4, 8), so several can be set together in
        /// one integer and tested with a bitwise AND.
        /// </summary>
        public const int REFLEX_STATE_DETECTED = 4;
        public const int REFLEX_STATE_ARTIFACT = 2;
        public const int REFLEX_STATE_DECAY = 8;
        

        /// <summary>
        /// Static, so callers can get the reflex signature without an instance;
        /// DetailTestTypeSignature and DataExchangeEntitySignature both return it.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.TestReflex; }
        }
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get
            {
                return TestType.Reflex;
            }
        }

        public override Guid DataExchangeEntitySignature
        {
            get
            {
                return TestTypeSignature;
            }
        }

        /// <summary>
        /// Exchanged as a signed 16-bit value under the tympanometry peak pressure field
        /// identifier, so negative pressures fit.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TympPeakdaPa, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? ReflexPressure { get; set; }

        /// <summary>
        /// IsRepeatable lets this field occur more than once in a record; each occurrence is one
        /// byte array in this list, and the curve list below works the same way.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ReflexTraceMetadata, DataExchangeDataType = DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public virtual List<byte[]> ReflexTraceMetadata { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ReflexTraceCurve, DataExchangeDataType = DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public virtual List<byte[]> ReflexTraceCurve { get; set; }
    }

    public class ReflexTrace
    {
        public bool IsContralateral { get; set; }
        public int Level { get; set; }
        public int Frequency { get; set; }
        public int State { get; set; }
        public int TimevalMs { get; set; }
        public float[] Trace { get; set; }
    }
}
