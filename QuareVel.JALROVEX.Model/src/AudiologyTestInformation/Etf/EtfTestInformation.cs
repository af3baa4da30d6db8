/*
 * Holds the data of an ETF test record, which is read from flash data and describes the ear's
 * response to pressure. One class serves both the perforated and the patulous record variants. The
 * result is stored as the equivalent canal volume plus a trace of pressure points in daPa with
 * matching real and imaginary values. The three trace arrays at the top are plain fields with no
 * DataExchangeColumn attribute, unlike the mapped properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using System.Xml.Serialization;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.DataExchange.Model;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Etf
{
    /// <summary>
    /// Both record identifiers map to this class, so TestTypeCode, filled from the RecordIdentifier
    /// column, is the only value that tells a perforated record from a patulous one.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, FlashDataRecordIdentifier.EtfPerforatedRecord)]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, FlashDataRecordIdentifier.EtfPatulousRecord)]
    public class EtfTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// TraceY, TraceB and TraceG are not assigned anywhere in this class, so they stay null
        /// unless other code sets them.
        /// </summary>
        public double[]? TraceY;

        public double[]? TraceB;

        public double[]? TraceG;

        /// <summary>
        /// Returns the TestTypeSignature of the ETF test
        /// </summary>
        public static Guid TestTypeSignature { get { return TestTypeSignatures.TestEtf; } }
        /// <summary>
        /// Perforated and patulous records both return the same TestEtf signature here.
        /// </summary>
        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        /// <summary>
        /// "TestTypeCode" - not nullable !!!
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override FlashDataRecordIdentifier TestTypeCode { get => base.TestTypeCode; set => base.TestTypeCode = value; }

        /// <summary>
        /// "TestType" - not nullable !!!
        /// </summary>
        public override TestType TestType { get => QuareVel.AudiologyTestManagement.Model.Enums.TestType.Etf; }

        /// <summary>
        /// This uses the same static signature as DetailTestTypeSignature, so data exchange sees
        /// one entity type for both variants.
        /// </summary>
        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        /// <summary>
        /// Test result from the tympanometry test
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TympECV, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Ecv { get; set; }

        /// <summary>
        /// length of the Trace List
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTraceLen, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? TraceLen { get; set; }

        /// <summary>
        /// List of all daPaPoints
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTracedaPa, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] TraceDaPaList { get; set; }

        /// <summary>
        /// List of all real values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTraceRe, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] TraceReList { get; set; }

        /// <summary>
        /// List of all empedance values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTraceIm, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] TraceImList { get; set; }

        /// <summary>
        /// The other UInt8Array columns in this class are held as int[], but this column keeps its
        /// values as a raw byte[].
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TympConversionConstants, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] ConversionConstantsDb { get; set; }
    }
}
