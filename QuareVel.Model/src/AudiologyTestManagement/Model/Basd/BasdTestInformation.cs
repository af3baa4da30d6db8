using System;
using QuareVel.DataExchange.Description;
using QuareVel.FlashDataManagement.Model;
using QuareVel;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Basd
{
    /// <summary>
    /// Contains Basd relevant result values
    /// </summary>
    public class BasdResult
    {
        /// <summary>
        /// Gets or sets test mode
        /// </summary>
        public string TestMode { get; set; }

        /// <summary>
        /// Gets or sets level
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// Gets or sets frequency
        /// </summary>
        public string Frequency { get; set; }

        /// <summary>
        /// Gets or sets result
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// Gets or sets trials
        /// </summary>
        public string Trials { get; set; }

        /// <summary>
        /// Gets or sets presentation
        /// </summary>
        public string Presentation { get; set; }

        /// <summary>
        /// Gets or sets reversals
        /// </summary>
        public string Reversals { get; set; }
    }

    /// <summary>
    /// Expansion for Basd test containing specific parameters
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.BasdRecord)]
    public class BasdTestInformation : TestInformationBase
    {
        /// <summary>
        /// sigantrue
        /// </summary>
        public static Guid TestTypeSignature
        {
            // The record attribute names the Type1077Instrument system, so this type is mapped only for
            // that exchange system, unlike the DPOAE records, which give just an identifier.
            get
            {
                // The same value is returned by DetailTestTypeSignature and by
                // DataExchangeEntitySignature below, so changing it moves both identities at once.
                return Signatures.TestBasd;
            }
        }

        /// <inheritdoc />
        public override Guid DetailTestTypeSignature
        {
            // Delegates to the static signature so that instance lookups and type-level lookups
            // agree for this test.
            get
            {
                // No subclass is shown here, so this always yields Signatures.TestBasd for this
                // type.
                return TestTypeSignature;
            }
        }

        /// <inheritdoc />
        public override TestType TestType
        {
            // Result and version columns use the Lipp field numbers although the type reports
            // Basd; keep them paired when renaming either one.
            get { return TestType.Basd; }
        }

        /// <inheritdoc />
        public override Guid DataExchangeEntitySignature
        {
            // Matches DetailTestTypeSignature; both come from the single static property.
            get
            {
                // The stored fields of this record are the Lipp columns declared below; BasdResult
                // only holds display strings and is not an exchange record.
                return TestTypeSignature;
            }
        }

        /// <inheritdoc />
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        /// <inheritdoc />
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        /// <summary>
        /// Gets or sets test mode
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestMode, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual LippTestMode? TestMode { get; set; }

        /// <summary>
        /// Gets or sets overall threshold value [dB]
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippThreshold, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Threshold { get; set; }

        /// <summary>
        /// Gets or sets list of progress values of a test
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippProgress, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public virtual double[] Progress { get; set; }

        /// <summary>
        /// Gets or sets the presentation mode of a test - ear or presenter
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippEarMode, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual LippPresentationMode? PresentationMode { get; set; }

        /// <summary>
        /// Gets or sets test stimulus level of a test
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestLevel, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? TestLevel { get; set; }

        /// <summary>
        /// Gets or sets the test stimulus frequency
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestFreq, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TestFrequency { get; set; }

        /// <summary>
        /// Gets or sets the test ear 0 = left or left bro // 1 = right or right bro
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTestAlt, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TestAlt { get; set; }

        /// <summary>
        /// Gets or sets the number of Trials
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippTrials, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? Trials { get; set; }

        /// <summary>
        /// Gets or sets the number of Reversals
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippReversals, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? Reversals { get; set; }

        /// <summary>
        /// Gets or sets the number of Correct Answers
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippThresh2, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? CorrectAnswers { get; set; }

        /// <summary>
        /// Gets or sets list of correct 
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LippCorrect, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual Int32[] Correct { get; set; }
    }
}
