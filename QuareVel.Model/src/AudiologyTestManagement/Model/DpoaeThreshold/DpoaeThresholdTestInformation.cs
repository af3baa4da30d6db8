using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.DpoaeThreshold
{
    /// <summary>
    /// Expansion for DPOAE-Threshold test containing specific parameters
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.DpoaeThresholdRecord)]
    public class DpoaeThresholdTestInformation : TestInformationBase
    {
        /// <summary>
        /// singnature
        /// </summary>
        public static Guid TestTypeSignature
        {
            // Shared by this record and by DetailTestTypeSignature and DataExchangeEntitySignature
            // below, so one value identifies the threshold test type in every place it is looked
            // up.
            get
            {
                // DpoaeDiagnosticTestInformation hides this property with its own signature, so a
                // static call through the base type still returns the threshold signature.
                return Signatures.TestDpoaeThreshold;
            }
        }

        /// <inheritdoc />
        public override Guid DetailTestTypeSignature
        {
            // Overridden again in DpoaeDiagnosticTestInformation, so a diagnostic record reports
            // the diagnostic signature even through a reference typed as this class.
            get
            {
                // Binds to this class's static TestTypeSignature at compile time, not to a hiding
                // member in a derived class.
                return TestTypeSignature;
            }
        }

        /// <inheritdoc />
        public override TestType TestType
        {
            // Overridden in the derived diagnostic class; readers that switch on TestType tell the
            // two record kinds apart by this value.
            get { return TestType.DpoaeThreshold; }
        }

        /// <inheritdoc />
        public override Guid DataExchangeEntitySignature
        {
            // Not overridden in DpoaeDiagnosticTestInformation; diagnostic records return their
            // diagnostic signature here through DetailTestTypeSignature.
            get
            {
                // Keep the entity signature equal to the detail signature for this class; exchange
                // lookups that pair the two rely on them matching.
                return DetailTestTypeSignature;
            }
        }

        /// <inheritdoc />
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        /// <inheritdoc />
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        /// <summary>
        /// sets or gets the preset name.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickPresetName, DataExchangeDataType = DataExchangeDataType.String)]
        public string PresetName { get; set; }

        /// <summary>
        /// Gets or sets f2/f1 ratio in [%].
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticF2F1Ratio, DataExchangeDataType = DataExchangeDataType.Double)]
        public double? F2F1Ratio { get; set; }

        /// <summary>
        /// Gets or sets the frequency[kHz] of the modulated function in FM mode
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpaoeFmModeFrequency, DataExchangeDataType = DataExchangeDataType.Double)]
        public double? FmModeFrequency { get; set; }

        /// <summary>
        /// Gets or sets settings of diagnostic OAE test.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeSettings, DataExchangeDataType = DataExchangeDataType.Int32)]
        public int? Settings { get; set; }

        /// <summary>
        /// returns whether DPOAE are frequency modulated
        /// </summary>
        public bool IsDpoaeFrequencyModulated => Settings != null && (Settings & 0x00000001) == 0x00000001;

        /// <summary>
        /// returns whether multi frequency DPOAE
        /// </summary>
        public bool IsMultiFrequencyDpoae => Settings != null && (Settings & 0x00000002) == 0x00000002;

        /// <summary>
        /// returns whether it is preconfigured test time
        /// </summary>
        public bool IsPreconfiguredTestTime => Settings != null && (Settings & 0x00000004) == 0x00000004;

        /// <summary>
        /// returns whether the test is AfaP
        /// </summary>
        public bool IsAsFastAsPossibleTest => Settings != null && (Settings & 0x00000008) == 0x00000008;

        /// <summary>
        /// Gets or sets the Global pass/refer criterion of the Quick DPOAE [012]
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeQuickOverallCriterion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? DpOverallCriterion { get; set; }

        /// <summary>
        /// Gets or sets the Single pass/refer criterion of the Quick DPOAE [012]
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeSingleCriterion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? DpSingleCriterion { get; set; }

        /// <summary>
        /// Gets or sets the leak check status of the last measurement in [0 / 1]
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.OaeLeakCheckStatus, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? LeakCheckStatus { get; set; }

        /// <summary>
        /// Gets or sets the number of recalibrations
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeRecalibrations, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? Recalibrations { get; set; }

        /// <summary>
        /// Gets or sets the calibration result
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeCalibrationResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationResult { get; set; }

        /// <summary>
        /// Gets oteror sets the lower limit of the individual noise criterion [e-3 (Pa)]
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticLdpMin, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? LdpMin { get; set; }

        /// <summary>
        /// Gets or sets the minimum test time [s]. Minimum measurement time allowed to pass test.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticTmin, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? MinMeasurementTime { get; set; }

        /// <summary>
        /// Gets or sets the maximum test time [s]. Maximum allowed measurement time.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticTmax, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? MaxMeasurementTime { get; set; }

        /// <summary>
        /// Gets or sets dp-diag mode
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticMode, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? DpDiagnosticMode { get; set; }

        /// <summary>
        /// Gets or sets number of frequencies
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticNumberOfFrequencies, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? NumberOfFrequncies { get; set; }

        /// <summary>
        /// Gets or sets number of frequency data points
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticNumberOfPoints, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? NumberOfPoints { get; set; }

        /// <summary>
        /// Gets or sets list of f2 values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticF2Array, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] F2ArrayList { get; set; }

        /// <summary>
        /// Gets or sets list of estimated threshold type codes
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticEstimatedThresholdTypeCodes, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] EstimatedThresholdTypeCodeList { get; set; }

        /// <summary>
        /// Gets or sets list of estimated threshold values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticEstimatedThresholdValues, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] EstimatedThresholdValueList { get; set; }

        /// <summary>
        /// Gets or sets list of estimated threshold minimum L2 values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticEstimatedThresholdL2Min, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] EstimatedThresholdL2MinimumList { get; set; }

        /// <summary>
        /// Gets or sets frequency sampling rate [Hz]
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequencySamplingRate, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? FrequencySamplingRate { get; set; }

        /// <summary>
        /// Gets or sets calibration frames (1,5,...)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationFrames, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationFrames { get; set; }

        /// <summary>
        /// Gets or sets calibration values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationValues, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationValues { get; set; }

        /// <summary>
        /// Gets or sets the verticasl scale of the calibration displayed
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationGraphScale, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? CalibrationGraphScale { get; set; }

        /// <summary>
        /// Gets or sets list of calibration graph ppints
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticCalibrationGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] CalibrationGraphList { get; set; }

        /// <summary>
        /// Gets or sets list of f2 frequencies elements
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency2List, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual Int32[] Frequency2Elements { get; set; }

        /// <summary>
        /// Gets or sets list of normalized f1 frequencies
        /// </summary>
        public virtual byte[] NormalizedFrequency1List { get; set; }

        /// <summary>
        /// Gets or sets list of normalized f2 frequencies
        /// </summary>
        public virtual byte[] NormalizedFrequency2List { get; set; }

        /// <summary>
        /// Gets or sets list of f1 nominal level elements
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency1NominalLevels, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] Frequency1NominalLevelElements { get; set; }

        /// <summary>
        /// Gets or sets list of f2 nominal level elements
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrequency2NominalLevels, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] Frequency2NominalLevelElements { get; set; }

        /// <summary>
        /// Gets or sets list of single diagnostic results
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticSingleResultList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual AudiologyTestResultDetail[] SingleResultElements { get; set; }

        /// <summary>
        /// Gets or sets list of DPOAE values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticDpoaeList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] DpoaeElements { get; set; }

        /// <summary>
        /// Gets or sets list of noise values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticNoiseList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] NoiseElements { get; set; }

        /// <summary>
        /// Gets or sets list of frame counter values
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticFrameCounterList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] FrameCounterElements { get; set; }
    }
}
