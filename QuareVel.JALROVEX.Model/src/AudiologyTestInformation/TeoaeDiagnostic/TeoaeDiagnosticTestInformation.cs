/*
 * Describes a diagnostic TEOAE test result as a flash data record and serves as the base for the
 * quick variant. It reports the diagnostic test type and uses its signature for both the detail
 * and the data-exchange entity signatures. Each property maps to a field identifier. Many are
 * shared with screening (TeoaeScreening*), some are OAE-wide (Oae*), and the rest are
 * diagnostic-only. Together they cover progress, noise, graphs, FFT and ILO bin lists, stimulus
 * settings and calibration. TestResult and Version override the base only to attach column
 * identifiers.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.TeoaeDiagnosticRecord)]
    public class TeoaeDiagnosticTestInformation : AsagTestInformationBase
    {
        public static Guid TestTypeSignature
        {
            get { return QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.TestTeoaeDiagnostic; }
        }
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }
        public override TestType TestType
        {
            get
            {
                return TestType.TeoaeDiagnostic;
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
        /// The result goes under the screening result identifier rather than a diagnostic one,
        /// while the value itself stays in the base property.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        /// <summary>
        /// Unlike TestResult, Version uses a diagnostic-specific identifier.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticVersion, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningProgress, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Progress { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningNoise, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Noise { get; set; }

        /// <summary>
        /// Exchanged as a double under an OAE-wide identifier, not a TEOAE screening one.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.OaeAdaptiveNoiseCancelling, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? AdaptiveNoiseCancelling { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningTeoae, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Teoae { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.OaeLeakCheckStatus, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? LeakCheckStatus { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningGraphScale, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] GraphScaleList { get; set; }

        /// <summary>
        /// Unlike most properties here, GraphList is not virtual, so subclasses such as
        /// TeoaeQuickTestInformation cannot override it to change its column.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public sbyte[] GraphList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningFrames, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Frames { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningEnergy, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Energy { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningFrequencySamplingRate, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? FrequencySamplingRate { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningPeakIndex, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] PeakIndex { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningArtifact, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Artefact { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningStability, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? Stability { get; set; }

        /// <summary>
        /// The signal and noise FFT bin lists are separate columns, and nothing in this class
        /// checks that their lengths match.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticFftBinsSignal, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual int[] FftBinsSignalList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticFftBinsNoise, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual int[] FftBinsNoiseList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticIloTeoaeOverallCrit, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? OverallCriterium { get; set; }
        

        /// <summary>
        /// Also not virtual, while the other ILO lists below can be overridden.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticIloBinsNoise, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[] IloNoiseList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticIloBinsSignal, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] IloSignalList { get; set; }

        /// <summary>
        /// The four ILO lists are independent columns with different wire types; none is tied to
        /// another's length in this class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticIloBinSnr, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] IloSnrList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticIloBinFreq, DataExchangeDataType = DataExchangeDataType.UInt32Array)]
        public virtual int[] IloFrequencyList { get; set; }
        
        /// <summary>
        /// Stimulus level and type are single unsigned bytes, one value each per record.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticStimulusLevel, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? StimulusLevel { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeDiagnosticStimulusType, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? StimulusType { get; set; }

        /// <summary>
        /// The calibration fields reuse screening identifiers: frame and value counts as bytes, a
        /// double scale and a signed-byte graph.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationFrames, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? CalibrationFrames { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationValues, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? CalibrationValues { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationGraphScale, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? CalibrationGraphScale { get; set; }
        
        /// <summary>
        /// Signed-byte samples, the same wire type as GraphList.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningCalibrationGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] CalibrationGraphList { get; set; }
    }
}
