using QuareVel;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Tymp
{
    /// <summary>
    /// Both the tymp record and the non-perforated ETF record are read into this one class, so
    /// fields such as TympState may be empty for plain tymp results. Code that needs the record
    /// kind should check TestTypeCode, not the CLR type.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.TympRecord)]
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.EtfNonPerforatedRecord)]
    public class TympTestInformation : TestInformationBase
    {
        /// <summary>
        /// This is one signature for every record kind mapped above. DetailTestTypeSignature and
        /// DataExchangeEntitySignature both return it, so changing it changes all three.
        /// </summary>
        public static Guid TestTypeSignature => Signatures.TestTymp;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        public override TestType TestType
        {
            get { return TestType.Tymp; }
        }

        /// <summary>
        /// The exchange layer identifies this entity by the same signature as the test type. Keep
        /// the two in step.
        /// </summary>
        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        /// <summary>
        /// The override exists only to attach the column attribute. Storage stays in the base
        /// class, and the value is written as an unsigned int under the record identifier field.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public override FlashDataRecordIdentifiers TestTypeCode { get => base.TestTypeCode; set => base.TestTypeCode = value; }

        /// <summary>
        /// Bytecode of talkback and measurement parameters.
        /// </summary>
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympSettings"/>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympSettings, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Settings { get; set; }

        /// <summary>
        /// Marks the pressure position where the max. admittance/size was detected
        /// </summary>
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympPeakdaPa"/>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympPeakdaPa, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? PeakdaPa { get; set; }

        /// <summary>
        /// Max values in admittance unit
        /// </summary>
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympPeakml"/>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympPeakml, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual double? Peakml { get; set; }

        /// <summary>
        /// Equivalent canal volumne as calculated from Y at the minimum pressure during the test.
        /// </summary>
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympECV"/>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympECV, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual double? ECV { get; set; }

        /// <summary>
        /// Number of elements in TracePa & TraceY.  Value is sum of DownSweep & UpSweep
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceLen, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TraceLen { get; set; }

        /// <summary>
        /// TracedaPa[TraceLen]
        /// </summary>
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympTracedaPa"/>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTracedaPa, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] TracedaPaList { get; set; }

        /// <summary>
        /// TraceRe[TraceLen]
        /// </summary>
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympTraceRe"/>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceRe, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] TraceReList { get; set; }

        /// <summary>
        /// TraceIm[TraceLen]
        /// </summary>
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympTraceIm"/>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceIm, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] TraceImList { get; set; }

        /// <summary>
        /// Relevant for ETF tests. Test result >0 if the test was successful; TYMP_STATUS_ENUM.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympState, DataExchangeDataType = DataExchangeDataType.UInt32)]
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympState"/>
        public int? TympState { get; set; }

         /// <summary>
        /// Total time (ca. 4.5 sec.)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTw, DataExchangeDataType = DataExchangeDataType.Int32)]
        public int? TympTw { get; set; }
        
        /// <summary>
        /// Constants out of "freqenycconstants.h"
        /// </summary>
       [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympConversionConstants, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        /// <see cref="QuareVel.InstrumentManagement.Model.UniqueFieldNumbers.TympConversionConstants"/>
        public virtual byte[] ConversionConstantsDB { get; set; }

        // Not saved but needed e.g. in teoae screening tests.
        public double[] TraceY { get; set; }
        // Not saved but needed for filling TraceImList and TraceReList
        public double[] TraceB { get; set; }
        // Not saved but needed for filling TraceImList and TraceReList
        public double[] TraceG { get; set; }
    }
}
