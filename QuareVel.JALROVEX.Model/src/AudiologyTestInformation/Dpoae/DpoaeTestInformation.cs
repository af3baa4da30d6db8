using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.DataExchange.Model;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Dpoae
{
    /// <summary>
    /// Test Information for screening
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.DpoaeScreeningRecord)]
    public class DpoaeTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// Returns the TestTypeSignature of the DPOAE screening test
        /// </summary>
        public static Guid TestTypeSignature { get { return TestTypeSignatures.TestAccuScreenDpoaeScreening; } }

        /// <summary>
        /// Probe fit value from the flash card
        /// </summary>
        public virtual int? ProbeFit { get; set; }

        /// <summary>
        /// This returns the screening signature, not the threshold one, so screening and threshold
        /// records stay apart even though both are DPOAE.
        /// </summary>
        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        /// <summary>
        /// Result of the screening DPOAE test
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override JalrovexTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        /// <summary>
        /// This is fixed per class and has no setter, so a record read from the screening flash
        /// identifier always maps to TestDpoaeScreening.
        /// </summary>
        public override TestType TestType { get => QuareVel.AudiologyTestManagement.Model.Enums.TestType.DpoaeScreening; }

        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        /// <summary>
        /// Actual test duration (in seconds)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TestDuration, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Duration { get => base.Duration; set => base.Duration = value; }

        /// <summary>
        /// The total number of stimuli that were presented to the patient
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningNumberOfTests, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? NumberOfTests { get; set; }

        /// <summary>
        /// Frequency of sample points when stimuli is played (round about 16kHz but not exactly, use this value next time !)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningFrequencySamplingRate, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? FrequencySamplingRate { get; set; }

        /// <summary>
        /// Lessthen Frequency folder byte LF
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningFrequency1List, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] Frequency1List { get; set; }

        /// <summary>
        /// Higherthen Frequency | Order Frequency F0
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningFrequency2List, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] Frequency2List { get; set; }

        /// <summary>
        /// Lessthen Frequency normalized to sampling frequency round about 16kHz folder byte LF
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningFrequency1NormalizedList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] NormalizedFrequency1List { get; set; }

        /// <summary>
        /// Higherthen Frequency normalized to sampling frequency round about 16kHz | Order Frequency F0
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningFrequency2NormalizedList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] NormalizedFrequency2List { get; set; }

        /// <summary>
        /// Single pass ( MATCH = 1 | NO MATCH = 0 ) per frequency; bit 0 – frequency 0, bit 1 – frequency 1
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningSingleResultList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] SingleResultList { get; set; }

        /// <summary>
        /// Array of measured DPOAE (in dB)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningDpoaeList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] DpoaeList { get; set; }

        /// <summary>
        /// Array of measured noise level (in dB)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningNoiseList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] NoiseList { get; set; }

        /// <summary>
        /// Array of frame counter per frequency; the number of frame logarithmic averaged (temporal average) for the DPOAE level calculation for one signal.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningFrameCounterList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] FrameCounterList { get; set; }

        /// <summary>
        /// Array of the calculated DPOAE real.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningReList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] ReList { get; set; }

        /// <summary>
        /// Array of the calculated DPOAE imaginary.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningImList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] ImList { get; set; }

        /// <summary>
        /// Array of the calculated DPOAE Orba power spectre of the frequency list
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningEnergyList, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] EnergyList { get; set; }

        ///<summary>
        ///DPOAE L1 - Nominal level for frequency 1 (F1) in dB SPL
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningL1, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? L1 { get; set; }

        ///<summary>
        ///DPOAE L2 - Nominal level for frequency 2 (F2) in dB SPL
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningL2, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? L2 { get; set; }

        ///<summary>
        ///Array containing last index of frames for 6 sec, 30dB and 50dB calibration
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningCalibrationFrames, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationFrames { get; set; }

        ///<summary>
        ///Array containing DPOAE level for 6 sec, 30dB and 50dB calibration
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningCalibrationValues, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? CalibrationValues { get; set; }

        ///<summary>
        ///calibrationGraphScale - scale of the calibration graph in dB
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningCalibrationGraphScale, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? CalibrationGraphScale { get; set; }

        ///<summary>
        ///Buffer for the calibration graph
        ///</summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningCalibrationGraph, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] CalibrationGraph { get; set; }
    }
}
