/*
 * Defines a TEOAE screening record in which each value is bound to a column identifier and a wire
 * data type by attributes, and the class itself is tied to a flash data record identifier.
 * DetailTestTypeSignature and DataExchangeEntitySignature both return the static
 * TestTypeSignature, so one Guid names both the detailed test type and the exchanged entity.
 * TestResult and Duration keep their values in AsagTestInformationBase and only add column
 * mappings here. The other values are plain virtual auto-properties, mostly nullable ints mapped
 * to single-byte columns, with sample arrays and their Double scales kept side by side.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Teoae
{
    /// <summary>
    /// Screening record; TestType reports the general Oae type while DetailTestTypeSignature
    /// carries the screening-specific signature.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.TeoaeScreeningRecord)]
    public class TeoaeTestInformation : AsagTestInformationBase
    {


        /// <summary>
        /// Static so the Guid can be read without an instance. Both signature overrides below
        /// return it, so changing it here changes both at once.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.TestAccuScreenTeoaeScreening; }
        }
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// This is a fixed enum value that does not depend on instance state. It changes only if
        /// the class is retargeted to another test type.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.TeoaeScreening; }
        }

        /// <summary>
        /// Returns the screening test-type signature.
        /// </summary>
        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Overridden only to attach a column mapping; the value is still stored in the base class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public override JalrovexTestResultDetail? TestResult
        {
            // Forwarding both accessors to base keeps a single backing value. Code that holds a
            // base-typed reference therefore reads and writes the same result as code using this
            // class.
            get => base.TestResult;
            set => base.TestResult = value;
        }

        /// <summary>
        /// Duration is written as a single byte, so values outside the byte range will not fit the
        /// field.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TestDuration, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public override int? Duration
        {
            get => base.Duration;
            set => base.Duration = value;
        }

        /// <summary>
        /// Progress, Noise and Teoae are ints mapped to UInt8 columns, so only values 0 to 255 fit.
        /// For example, 255 fits but 256 does not.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningProgress, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Progress { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningNoise, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Noise { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningTeoae, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Teoae { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningGraphScale, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? GraphScale { get; set; }

        /// <summary>
        /// Sample values are signed bytes, so each point lies in -128..127 before any scaling by
        /// GraphScale.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] Graph { get; set; }

        /// <summary>
        /// Frames is also declared as UInt8, so the frame count is limited to 0 to 255 on the wire
        /// even though the property can hold larger ints.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningFrames, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Frames { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningEnergy, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Energy { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningFrequencySamplingRate, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? FrequencySamplingRate { get; set; }

        /// <summary>
        /// Each entry is an unsigned byte in the range 0 to 255, unlike the signed sbyte samples in
        /// Graph.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningPeakIndex, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] PeakIndex { get; set; }

        /// <summary>
        /// The property is spelled Artefact while the identifier is TeoaeScreeningArtifact. The
        /// attribute's identifier, not the property name, selects the column.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningArtifact, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Artefact { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningStability, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Stability { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationFrames, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? CalibrationFrames { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationValues, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? CalibrationValues { get; set; }

        /// <summary>
        /// The calibration pair follows the same layout as GraphScale and Graph. It holds a Double
        /// scale beside an Int8Array of signed samples, each in the range -128 to 127.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationGraphScale, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? CalibrationGraphScale { get; set; }
        
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] CalibrationGraph { get; set; }

        /// <summary>
        /// Stored as a short on the device even though the property is an int.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningProbeFit, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? ProbeFit { get; set; }
    }
}
