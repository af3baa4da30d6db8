/*
 * Maps three Dpoae flash records (quick, diagnostic and fine structure) onto one test-information
 * class built on the threshold variant, and defines a result row for one frequency pair. All three
 * record codes report the same DpoaeDiagnostic type and signature, since neither property looks at
 * TestTypeCode. DpSingleTestResult stores two primary frequencies and levels with measured Dpoae
 * and noise values, and derives its text and ratio properties from them on each read.
 */
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.FlashData;
using System;
using System.Diagnostics;
using System.Linq;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic
{
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.DpoaeQuickRecord)]
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.DpoaeDiagnosticRecord)]
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.DpoaeFineStructureRecord)]
    public class DpoaeDiagnosticTestInformation : DpoaeThresholdTestInformation
    {
        /// <summary>
        /// Gets a unique signature that identifies this test.
        /// </summary>
        /// <returns>The signature.</returns>
        public static new Guid TestTypeSignature { get { return QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.TestDpoaeDiagnostic; } }

        /// <summary>
        /// Returns the static signature, which hides the base class's TestTypeSignature through
        /// new; DataExchangeEntitySignature is not overridden here and comes from the base.
        /// </summary>
        public override Guid DetailTestTypeSignature { get { return TestTypeSignature; } }
        public override TestType TestType { get { return TestType.DpoaeDiagnostic; } }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticTestResult, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticVersion, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        /// <summary>
        /// Kept as raw bytes, with no decoding in this class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DpdiagEepromSetting, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.UInt8Array)]
        public virtual byte[] DpdiagSettings { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.OaeAdaptiveNoiseCancelling, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Double)]
        public virtual double? AdaptiveNoiseCancelling { get; set; }
    }

    [DebuggerDisplay("{Frequency2} / {StimulusLevel2} = {TestResult}")]
    public class DpSingleTestResult
    {
        /// <summary>
        /// Calibration correction value taken from old pureTone station.
        /// </summary>
        public static readonly float DpCorrectionValue = 44.5f;

        public int Frequency1 { get; set; }

        public int Frequency2 { get; set; }

        /// <summary>
        /// Gets or sets the intensity of the lower frequency primary L1.
        /// </summary>
        public int StimulusLevel1 { get; set; }

        /// <summary>
        /// Gets or sets the intensity of the higher frequency primary L2.
        /// </summary>
        public int StimulusLevel2 { get; set; }

        /// <summary>
        /// Puts L2 before L1: levels of 65 for L1 and 55 for L2 give the text 55 / 65.
        /// </summary>
        public string StimulusLevelL2L1 => $"{StimulusLevel2} / {StimulusLevel1}";

        public double Dpoae { get; set; }

        public double Noise { get; set; }

        /// <summary>
        /// Computed on each read as Dpoae minus Noise, so 12.0 minus 3.5 gives 8.5; the result is
        /// negative when Noise exceeds Dpoae.
        /// </summary>
        public double SignalNoiseRatio => Dpoae - Noise;

        public JalrovexTestResultDetail TestResult { get; set; }
    }
}
