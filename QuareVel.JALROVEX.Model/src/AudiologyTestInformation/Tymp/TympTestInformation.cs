using System;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;

/// <summary>
/// Both the ETF non-perforated record and the tymp record load into this type and share the tymp
/// signature.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, FlashDataRecordIdentifier.EtfNonPerforatedRecord)]
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, FlashDataRecordIdentifier.TympRecord)]
public class TympTestInformation : AsagTestInformationBase
{
    /// <summary>
    /// Used for both record kinds mapped to this class.
    /// </summary>
    public static Guid TestTypeSignature => TestTypeSignatures.TestTymp;

    /// <summary>
    /// Shares its value with DataExchangeEntitySignature.
    /// </summary>
    public override Guid DetailTestTypeSignature => TestTypeSignature;

    /// <summary>
    /// Reported as TympTest for both mapped record identifiers.
    /// </summary>
    public override TestType TestType => TestType.Tymp;
    /// <summary>
    /// Same Guid as DetailTestTypeSignature.
    /// </summary>
    public override Guid DataExchangeEntitySignature => TestTypeSignature;

    /// <summary>
    /// Overrides only to carry the column attribute again; reads and writes go straight to the base
    /// property.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.RecordIdentifier,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public override FlashDataRecordIdentifier TestTypeCode
    {
        // The base property keeps the value, so both views always return the same code.
        get => base.TestTypeCode;
        // Stores through the base property and raises no change notification.
        set => base.TestTypeCode = value;
    }


    /// <summary>
    ///   ECV (0.01ml)
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympECV,
                        DataExchangeDataType = DataExchangeDataType.Float)]
    public virtual Nullable<Double> Ecv { get; set; }

    /// <summary>
    ///   Peak middle ear compliance (0.01ml)
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympPeakml,
                        DataExchangeDataType = DataExchangeDataType.Float)]
    public virtual Nullable<Double> PeakMl { get; set; }

    /// <summary>
    ///   pressure (daPa) of peak value
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympPeakdaPa,
                        DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual Nullable<Int32> PeakDaPa { get; set; }

    /// <summary>
    ///   Length of pressure measurement
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTraceLen,
                        DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual Nullable<Int32> TraceLen { get; set; }

    /// <summary>
    ///   Tymp setup state.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympSettings,
                        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual Byte[] Settings { get; set; }

    /// <summary>
    ///   pressure (daPa)
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTracedaPa,
                        DataExchangeDataType = DataExchangeDataType.Int32Array)]
    public virtual Int32[] TraceDaPaList { get; set; }

    /// <summary>
    ///   Real acoustic immittance (0.01mmho) length: traceLen
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTraceRe,
                        DataExchangeDataType = DataExchangeDataType.Int32Array)]
    public virtual Int32[] TraceReList { get; set; }

    /// <summary>
    ///   Imag acoustic immittance (0.01mmho) length: traceLen
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTraceIm,
                        DataExchangeDataType = DataExchangeDataType.Int32Array)]
    public virtual Int32[] TraceImList { get; set; }

    /// <summary>
    /// A raw state code from the device, kept without validation.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympState,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public Nullable<Int32> TympState { get; set; }

    /// <summary>
    /// Stored as a plain int; the code places no unit on it.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympTw,
                        DataExchangeDataType = DataExchangeDataType.Int32)]
    public Nullable<Int32> TympTw { get; set; }

    /// <summary>
    ///   Consists of four 32 integers: pressure conversion constant,
    ///   Y conversion constant,
    ///   B conversion constant
    ///   G conversion constant
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TympConversionConstants,
                        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual Byte[] ConversionConstantsDb { get; set; }

    /// <summary>
    ///   Acoustic immittance converted to the Y scale of the conversion constant.
    /// </summary>
    public Double[] TraceY { get; set; }

    /// <summary>
    ///   Susceptance converted to the B scale of the conversion constant.
    /// </summary>
    public Double[] TraceB { get; set; }

    /// <summary>
    ///   Conductance converted to the G scale of the conversion constant.
    /// </summary>
    public Double[] TraceG { get; set; }
}

/// <summary>
/// Holds only the three converted traces, with none of the raw lists or their conversion constants.
/// </summary>
public class TympTrace
{
    /// <summary>
    /// Same shape as TympTestInformation.TraceY; nothing here copies values between the two.
    /// </summary>
    public Double[] TraceY { get; set; }

    /// <summary>
    /// Nothing here requires it to be the same length as TraceY.
    /// </summary>
    public Double[] TraceB { get; set; }

    /// <summary>
    /// Nothing here requires it to be the same length as TraceY.
    /// </summary>
    public Double[] TraceG { get; set; }
}
