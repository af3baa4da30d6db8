using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using QuareVel.FlashDataManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic
{
    /// <summary>
    /// Subclasses such as TeoaeQuickTestInformation reuse every column here. Renumbering an
    /// identifier changes the format of every derived record as well.
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.TeoaeDiagnosticRecord)]
    public class TeoaeDiagnosticTestInformation : TestInformationBase
    {
        public static Guid TestTypeSignature => QuareVel.Signatures.TestTeoaeDiagnostic;

        public override Guid DetailTestTypeSignature => TestTypeSignature;

        public override TestType TestType
        {
            get { return TestType.TeoaeDiagnostic; }
        }

        /// <summary>
        /// The exchange entity signature matches the test type signature, so derived classes must
        /// override both together.
        /// </summary>
        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        /// <summary>
        /// If Pass or Refer is set in diagnostic test node
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        /// <summary>
        /// Newer versions contains more measurement result data
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticVersion, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        /// <summary>
        /// Total time for test measurement
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningProgress, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? Progress { get; set; }

        /// <summary>
        /// Avg absolute amplitude value of noise spectrum
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningNoise, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? Noise { get; set; }

        /// <summary>
        /// Avg absolute amplitude value of teoae spectrum
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningTeoae, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? Teoae { get; set; }

        /// <summary>
        /// Measures the leak detector state tracked by the instrument
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.OaeLeakCheckStatus, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? LeakCheckStatus { get; set; }

        /// <summary>
        /// Scales the graph to the applicable sizes
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningGraphScale, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] GraphScaleList { get; set; }

        /// <summary>
        /// Measures the waterfall behaviour
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public sbyte[] GraphList { get; set; }

        /// <summary>
        /// Number of frames in linear mode
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningFrames, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? Frames { get; set; }

        /// <summary>
        /// Total energy of the teoae spectrum
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningEnergy, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual double? Energy { get; set; }
        
        /// <summary>
        ///  Sampling rate used for fourier transformation
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningFrequencySamplingRate, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? FrequencySamplingRate { get; set; }

        /// <summary>
        /// Collects the position index of peaks
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningPeakIndex, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] PeakIndex { get; set; }

        /// <summary>
        /// Marks frames where artefact was detected
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningArtifact, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? Artefact { get; set; }

        /// <summary>
        /// The overall stability of the measurement
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningStability, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? Stability { get; set; }
        
        /// <summary>
        /// Collect absolute vals of signal FFT bins 
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticFftBinsSignal, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual int[] FftBinsSignalList { get; set; }

        /// <summary>
        /// Collect absolute vals of  noise FFT bins
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticFftBinsNoise, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual int[] FftBinsNoiseList { get; set; }

        /// <summary>
        /// Contains the overall result of the diagnostic measurement in binary encoded form of the combined pass criterions
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloTeoaeOverallCrit, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? OverallCriterium { get; set; }
        
        /// <summary>
        /// Shows binary encoded overall criterium result in 'count of elements meeting your criterion per number of total elements' format
        /// </summary>
        [DataExchangeColumn]
        public string OverallCriteriumText
        {
            // This property is read-only and has a bare column attribute. It is derived from
            // OverallCriterium on every read and holds no state of its own.
            get
            {
                // When no criterion is recorded, an empty string is returned, not "0/0".
                if (OverallCriterium != null)
                {
                    // Everything above the low byte is taken as the total element count. The shift
                    // is arithmetic, so a negative stored value gives a negative total.
                    int total = (OverallCriterium.Value >> 8);
                    // Shifting left 24 and back right 24 keeps the low byte and sign-extends it. A
                    // low byte of 0x07 gives 7, but 0xFF gives -1, not 255.
                    int met = ((OverallCriterium.Value << 24) >> 24);
                    // The output is "met/total". For example, OverallCriterium 0x0C07 (3079) gives
                    // total = 12 and met = 7, which prints "7/12".
                    return string.Format("{0}/{1}", met, total);
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Collect absolute vals of noise per FFT bin
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinsNoise, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public int[] IloNoiseList { get; set; }

        /// <summary>
        /// Collect absolute vals of signal per FFT bin
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinsSignal, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] IloSignalList { get; set; }

        /// <summary>
        /// Collect signal-to-noise values per FFT bin
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinSnr, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] IloSnrList { get; set; }

        /// <summary>
        /// Collect frequencies of FFT bins
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticIloBinFreq, DataExchangeDataType = DataExchangeDataType.UInt32Array)]
        public virtual int[] IloFrequencyList { get; set; }

        /// <summary>
        /// Marks level of stimulus - 65 or 84 dBp SPL
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticStimulusLevel, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? StimulusLevel { get; set; }

        /// <summary>
        /// Marks type of stimulus - click or chirp
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeDiagnosticStimulusType, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? StimulusType { get; set; }

        /// <summary>
        /// Collect number of measurement frames since last calibration (Devices without canal geometry measurement only)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningCalibrationFrames, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? CalibrationFrames { get; set; }

        /// <summary>
        /// Collect number of frames that has been used for last stimulus level calibration. (Devices without canal geometry measurement only)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningCalibrationValues, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual int? CalibrationValues { get; set; }

        /// <summary>
        /// Defines maximum value for CalibrationGraphList 
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningCalibrationGraphScale, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual double? CalibrationGraphScale { get; set; }

        /// <summary>
        /// Curve of last stimulus measurement in time domain. (Devices without canal geometry measurement only)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TeoaeScreeningCalibrationGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] CalibrationGraphList { get; set; }
    }
}
