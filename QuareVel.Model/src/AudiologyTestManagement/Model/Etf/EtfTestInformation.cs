/*
 * Describes one ETF test result as a data-exchange record for the Type1077Instrument system. The
 * class attributes bind it to two flash record identifiers. Each DataExchangeColumn property names
 * the field identifier and wire data type it is exchanged under, reusing the Tymp field
 * identifiers. The identity properties all resolve to the single Signatures.TestEtf Guid.
 */
using System;


using QuareVel;
using QuareVel.DataExchange.Description;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;


namespace QuareVel.AudiologyTestManagement.Model.Etf
{
    /// <summary>
    /// Both attributes point at this one class, so a perforated record and a patulous record share
    /// the column layout below.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.EtfPerforatedRecord)]
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.EtfPatulousRecord)]
    public class EtfTestInformation : TestInformationBase
    {
        /// <summary>
        /// TraceY, TraceB and TraceG are plain fields with no DataExchangeColumn attribute, unlike
        /// the integer trace lists further down.
        /// </summary>
        public double[] TraceY;
        public double[] TraceB;
        public double[] TraceG;

        #region Properties

        public static Guid TestTypeSignature
        {
            get
            {
                return Signatures.TestEtf;
            }
        }

        /// <summary>
        /// Both this property and DataExchangeEntitySignature return the static TestTypeSignature,
        /// so the detail type and the exchange entity share one Guid.
        /// </summary>
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get { return TestType.Etf; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        #endregion

        #region Code Properties

        /// <summary>
        /// Overridden only to attach the RecordIdentifier column; get and set pass straight to the
        /// base, so the value is still stored in TestInformationBase.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override FlashDataRecordIdentifiers TestTypeCode
        {
            get => base.TestTypeCode;
            set => base.TestTypeCode = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympECV, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual double? ECV { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceLen, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? TraceLen { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTracedaPa, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] TracedaPaList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceRe, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] TraceReList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympTraceIm, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] TraceImList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TympConversionConstants, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] ConversionConstantsDB { get; set; }

        #endregion
    }
}
