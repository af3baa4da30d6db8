using System;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.JALROVEX.Model.FlashData;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.AccuScreen.Abr;

/// <summary>
/// Represents an AccuScreen.ABR screening test.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.AbrScreeningRecord)]
public class AccuScreenAbrTestInformation :  AsagTestInformationBase
{
    /// <summary>
    /// This is static so the signature is available without an instance. DetailTestTypeSignature
    /// and DataExchangeEntitySignature both return it, so changing it changes both.
    /// </summary>
    public static Guid TestTypeSignature => TestTypeSignatures.TestAccuScreenAbrScreening;
    
    /// <summary>
    /// Retrieves the detail test type signature
    /// </summary>
    public override Guid DetailTestTypeSignature => TestTypeSignature;
    
    /// <summary>
    /// Retrieves the test type of this class (level 1)
    /// </summary>
    public override TestType TestType => TestType.AbrScreening;

    /// <summary>
    /// Retrieves the entity's signature: a specific guid that identifies
    /// the entity type the underlying class represents
    /// </summary>
    public override Guid DataExchangeEntitySignature => TestTypeSignature;

    #region Data exchange serialization fields

    /// <summary>
    /// Gets/sets the test result
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningTestResult,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public override JalrovexTestResultDetail? TestResult
    {
        // The override exists only to attach the ABR screening field number. The value is still
        // kept by the base class, so base-class code and this property always see the same result.
        get => base.TestResult;
        set => base.TestResult = value;
    }
    
    /// <summary>
    /// The record type code is written under the shared RecordIdentifier field as a UInt16. Only
    /// FlashDataRecordIdentifier values from 0 to 65535 can be carried.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.RecordIdentifier,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public override FlashDataRecordIdentifier TestTypeCode
    {
        // This delegates to the base like TestResult, so the code stays in one place for every
        // test type.
        get => base.TestTypeCode;
        set => base.TestTypeCode = value;
    }

    /// <summary>
    /// Gets/sets the firmware and sort code version
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningVersion,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public override int? Version
    {
        // Version is an int in code but goes over as UInt16, so only 0 to 65535 can be stored.
        get => base.Version;
        set => base.Version = value;
    }
        
    /// <summary>
    /// Gets/sets the progress
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningProgress,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? Progress { get; set; }

    /// <summary>
    /// Gets/sets the eeg field
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningEeg,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? Eeg { get; set; }

    /// <summary>
    /// Gets/sets the abr field
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningAbr,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? Abr { get; set; }

    /// <summary>
    /// Gets/sets the graph scale factor for the trace
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningGraphScale,
        DataExchangeDataType = DataExchangeDataType.Double)]
    public virtual double? GraphScale { get; set; }
    
    /// <summary>
    /// Gets/sets the array of trace values
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningGraph,
        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual byte[] Graph { get; set; }

    /// <summary>
    /// Gets/sets the number of AABR frames performed
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningFrames,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? Frames { get; set; }

    /// <summary>
    /// Gets/sets the Energy value
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningEnergy,
        DataExchangeDataType = DataExchangeDataType.Double)]
    public virtual double? Energy { get; set; }


    /// <summary>
    /// Gets/sets the stimulus level
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningStimulusLevel,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? StimulusLevel { get; set; }
    
    /// <summary>
    /// Gets/sets the Frequency Rate value
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningFrequencySamplingRate,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? FrequencySamplingRate { get; set; }
    
    /// <summary>
    /// Gets/sets the Impedances value: the impedance values for the electrodes
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningImpedances,
        DataExchangeDataType = DataExchangeDataType.UInt16Array)]
    public virtual int[] Impedances { get; set; }

    /// <summary>
    /// Gets/sets the Notch Amplifier values
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningNotchAmplifier,
        DataExchangeDataType = DataExchangeDataType.FloatArray)]
    public virtual float[] NotchAmplifier { get; set; }

    /// <summary>
    /// Gets/sets the Variable Notch Frequency (Hz)
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningVariableNotchFrequency,
        DataExchangeDataType = DataExchangeDataType.Int32)]
    public virtual int? VariableNotchFrequency { get; set; }
    
    
    /// <summary>
    /// CalibrationFrames and CalibrationValues are single UInt16 fields, not arrays, despite the
    /// plural names.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningCalibrationFrames,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? CalibrationFrames { get; set; }

    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningCalibrationValues,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? CalibrationValues { get; set; }
    
    /// <summary>
    /// The property is declared float while the exchange column is tagged Double, unlike
    /// GraphScale, which is double in both places.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningCalibrationGraphScale,
        DataExchangeDataType = DataExchangeDataType.Double)]
    public virtual float? CalibrationGraphScale { get; set; }
    
    /// <summary>
    /// Like Graph, this goes over as a raw byte array. Its scale is a separate field,
    /// CalibrationGraphScale.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningCalibrationGraph,
        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual byte[] NCalibrationGraph { get; set; }


    #endregion
}
