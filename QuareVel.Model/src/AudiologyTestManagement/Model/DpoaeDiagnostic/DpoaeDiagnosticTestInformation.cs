using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel;
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.DpoaeDiagnostic
{
    /// <summary>
    /// Expansion for DPOAE diagnostic test containing specific parameters
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.DpoaeQuickRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.DpoaeDiagnosticRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.DpoaeFineStructureRecord)]
    public class DpoaeDiagnosticTestInformation : DpoaeThresholdTestInformation
    {
        /// <summary>
        /// singnature
        /// </summary>
        public new static Guid TestTypeSignature
        {
            // Declared with new rather than override because static members cannot be virtual;
            // code that calls DpoaeThresholdTestInformation.TestTypeSignature still receives the
            // threshold signature.
            get
            {
                // Used for all three record kinds mapped onto this class (quick, diagnostic and
                // fine structure), so they share one test type signature.
                return Signatures.TestDpoaeDiagnostic;
            }
        }

        /// <inheritdoc />
        public override Guid DetailTestTypeSignature
        {
            // Must be overridden here as well; the inherited getter would return the threshold
            // signature, because it binds to the base static property.
            get
            {
                // Resolves to this class's hiding static member, so the diagnostic signature is
                // returned.
                return TestTypeSignature;
            }
        }

        /// <inheritdoc />
        public override TestType TestType
        {
            // The quick, diagnostic and fine-structure records all report DpoaeDiagnostic; the
            // record identifier is the only thing that tells them apart.
            get { return TestType.DpoaeDiagnostic; }
        }

        /// <inheritdoc />
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        /// <inheritdoc />
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpoaeDiagnosticVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        /// <summary>
        /// Gets or sets dp settings (EEPROM)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DpdiagEepromSetting, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] DpdiagSettings { get; set; }
    }

    /// <summary>
    /// class represents a single DPOAE diagnostic result
    /// </summary>
    [DebuggerDisplay("{Frequency2} / {StimulusLevel2} = {TestResult}")]
    public class DpSingleTestResult
    {
        /// <summary>
        /// DPOAE correction value
        /// </summary>
        public static readonly float DpCorrectionValue = 44.5f;

        /// <summary>
        /// Gets or sets the frequcny f1 [Hz]
        /// </summary>
        public int Frequency1 { get; set; }

        /// <summary>
        /// Gets or sets the frequcny f2 [Hz]
        /// </summary>
        public int Frequency2 { get; set; }

        /// <summary>
        /// Gets or sets stimulus level of f1
        /// </summary>
        public int StimulusLevel1 { get; set; }

        /// <summary>
        /// Gets or sets stimulus level of f2
        /// </summary>
        public int StimulusLevel2 { get; set; }

        /// <summary>
        /// Gets or sets calculated stimulus level L2/L1
        /// </summary>
        public string StimulusLevelL2L1 => string.Format("{0} / {1}", StimulusLevel2, StimulusLevel1);

        /// <summary>
        /// Gets or sets the DPOAE [dB SPL]
        /// </summary>
        public double Dpoae { get; set; }

        /// <summary>
        /// Gets or sets the noise [dB SPL]
        /// </summary>
        public double Noise { get; set; }

        /// <summary>
        /// Gets or sets the SNR [dB SPL]
        /// </summary>
        public double SignalNoiseRatio => Dpoae - Noise;

        /// <summary>
        /// Gets or sets the single result
        /// </summary>
        public AudiologyTestResultDetail TestResult { get; set; }
    }
}
