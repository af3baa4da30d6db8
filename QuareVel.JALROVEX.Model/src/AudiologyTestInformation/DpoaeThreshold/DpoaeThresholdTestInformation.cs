using System;
using System.ComponentModel.DataAnnotations.Schema;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.DataExchange.Model;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold
{
    /// <summary>
    /// There is only one record identifier here, unlike ETF. The threshold test has its own flash
    /// record, separate from DpoaeScreeningRecord.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.DpoaeThresholdRecord)]
    public class DpoaeThresholdTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// Returns the TestTypeSignature of the DPOAE test
        /// </summary>
        public static Guid TestTypeSignature
        {
            // This is the threshold signature. It must differ from the screening one so that the
            // two kinds of test record are not mixed.
            get { return TestTypeSignatures.TestDpoaeThreshold; }
        }

        /// <summary>
        /// This returns the same static signature as DataExchangeEntitySignature. Keep the two in
        /// step.
        /// </summary>
        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        /// <summary>
        /// Result of the DPOAE test
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override JalrovexTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        /// <summary>
        /// Version of the DPOAE test
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        /// <summary>
        /// This is fixed per class and has no setter, so it cannot be changed by data read from the
        /// device.
        /// </summary>
        public override TestType TestType { get => QuareVel.AudiologyTestManagement.Model.Enums.TestType.DpoaeThreshold; }

        /// <summary>
        /// This matches DetailTestTypeSignature, so the exchange entity and the test detail resolve
        /// to the same type.
        /// </summary>
        public override Guid DataExchangeEntitySignature { get => DetailTestTypeSignature; }

        /// <summary>
        /// Preset name
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickPresetName, DataExchangeDataType = DataExchangeDataType.String)]
        public string? PresetName { get; set; }

        /// <summary>
        /// F1/F2-ratio as used in intended distortion defined by FM
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticF2F1Ratio, DataExchangeDataType = DataExchangeDataType.Double)]
        public double? F2F1Ratio { get; set; }

        /// <summary>
        /// Frequency of FmMode at threshold measurement
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpaoeFmModeFrequency, DataExchangeDataType = DataExchangeDataType.Double)]
        public double? FmModeFrequency { get; set; }

        /// <summary>
        /// Settings
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeSettings, DataExchangeDataType = DataExchangeDataType.Int32)]
        public int? Settings { get; set; }

        /// <summary>
        /// Criterion for Overall NOR criterion after complete measurement
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeQuickOverallCriterion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? DpOverallCriterion { get; set; }

        /// <summary>
        /// Criterion for single frequency NOR after frequency completion
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeSingleCriterion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? DpSingleCriterion { get; set; }

        /// <summary>
        /// Was the leak check performed?
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.OaeLeakCheckStatus, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? LeakCheckStatus { get; set; }

        /// <summary>
        /// Counter for the number of recalibrations that were done before the start of the measurement
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeRecalibrations, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? Recalibrations { get; set; }

        /// <summary>
        /// Result of the final calibration level check, in particular that signal 2 4s in site (before measurement) and that signal 1 6s in site (rather at the end of DPOAE protocol)
        /// 0 if test was successfull otherwise it is a bitfield, where
        /// bit 0: no fit of signal 1 within 6s
        /// bit 1: no fit of signal 2 within 4s
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeCalibrationResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationResult { get; set; }

        /// <summary>
        /// Lower bound of DPOAE level knee (for L1 and L2 below this value DPOAE level stays constant aka noise floor)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticLdpMin, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? LdpMin { get; set; }

        /// <summary>
        /// Minimum measurement time (averaging time where thresholds with respect to lower error are used)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticTmin, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? MinMeasurementTime { get; set; }

        /// <summary>
        /// Maximum measurement time (averaging time per measurement point)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticTmax, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? MaxMeasurementTime { get; set; }

        /// <summary>
        /// Operational mode hf_fp, lf_ref .
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticMode, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? DpDiagnosticMode { get; set; }

        /// <summary>
        /// The number of F2 Frequencies to be tested
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticNumberOfFrequencies, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? NumberOfFrequencies { get; set; }

        /// <summary>
        /// Number of levels that will be presented to the DUT for each frequency
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticNumberOfPoints, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? NumberOfPoints { get; set; }

        /// <summary>
        /// The F2 Frequencies to be tested
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticF2Array, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] F2ArrayList { get; set; }

        /// <summary>
        /// Type of threshold estimated 0 …normal criterion 1 …critical Level 2 … recursion
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticEstimatedThresholdTypeCodes, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] EstimatedThresholdTypeCodeList { get; set; }

        /// <summary>
        /// DPOAE threshold in dB
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticEstimatedThresholdValues, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] EstimatedThresholdValueList { get; set; }

        /// <summary>
        /// Lowest L2 needed for threshold
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticEstimatedThresholdL2Min, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] EstimatedThresholdL2MinimumList { get; set; }

        /// <summary>
        /// Frequency of sample points when stimuli is played (round about 16kHz but not exactly, use this value next time !)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticFrequencySamplingRate, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? FrequencySamplingRate { get; set; }

        /// <summary>
        /// Array containing last index of frames for 6 sec, 30dB and 50dB calibration
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticCalibrationFrames, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationFrames { get; set; }

        /// <summary>
        /// Array containing DPOAE level for 6 sec, 30dB and 50dB calibration
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticCalibrationValues, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationValues { get; set; }

        /// <summary>
        /// Scale of the calibration graph in dB
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticCalibrationGraphScale, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? CalibrationGraphScale { get; set; }

        /// <summary>
        /// Buffer for the calibration graph
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticCalibrationGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] CalibrationGraphList { get; set; }

        /// <summary>
        /// Second/Higher attended Stimulus frequency of a signal
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticFrequency2List, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] Frequency2Elements { get; set; }

        /// <summary>
        /// Normalized Stimulus frequency of the first attended Stimul
        /// </summary>
        public virtual byte[] NormalizedFrequency1List { get; set; }

        /// <summary>
        /// Normalized Stimulus frequency of the second attended Stimul
        /// </summary>
        public virtual byte[] NormalizedFrequency2List { get; set; }

        /// <summary>
        /// Nominal level of the first attended Stimul
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticFrequency1NominalLevels, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] Frequency1NominalLevelElements { get; set; }

        /// <summary>
        /// Nominal level of the second attended Stimul
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticFrequency2NominalLevels, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] Frequency2NominalLevelElements { get; set; }

        /// <summary>
        /// Result of every frequency
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticSingleResultList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual JalrovexTestResultDetail[] SingleResultElements { get; set; }

        /// <summary>
        /// Vector of DPOAE amplitudes in (dB)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticDpoaeList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] DpoaeElements { get; set; }

        /// <summary>
        /// Vector of noise levels in (dB)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticNoiseList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] NoiseElements { get; set; }

        /// <summary>
        /// Vector of Framecounter for attended averaging
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticFrameCounterList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] FrameCounterElements { get; set; }
    }
}
