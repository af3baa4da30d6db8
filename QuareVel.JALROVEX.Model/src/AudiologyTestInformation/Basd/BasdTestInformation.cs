/*
 * Maps the Basd flash record onto a test-information class with data-exchange column attributes.
 * Unlike the Assr class, the test type and signatures are fixed and do not depend on TestTypeCode.
 * TestResult and Version are overridden only to bind the base properties to this record's columns,
 * and the rest are plain virtual auto-properties, each tied to a UniqueFieldNumber member.
 */
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Basd
{
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, FlashData.FlashDataRecordIdentifier.BasdRecord)]
    public class BasdTestInformation : AsagTestInformationBase
    {
        /// <summary>
        /// Gets a unique signature that identifies this test.
        /// </summary>
        /// <returns>The signature.</returns>
        public static new Guid TestTypeSignature { get { return QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.TestBasd; } }

        /// <summary>
        /// The static TestTypeSignature hides the base member with new, so these instance overrides
        /// are what make it reachable through a base-typed reference; both return the same Basd
        /// signature.
        /// </summary>
        public override Guid DetailTestTypeSignature { get { return TestTypeSignature; } }
        /// <summary>
        /// Always Basd, whatever TestTypeCode holds.
        /// </summary>
        public override TestType TestType { get { return TestType.Basd; } }
        public override Guid DataExchangeEntitySignature { get { return TestTypeSignature; } }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippTestResult, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippVersion, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippTestMode, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public virtual LippTestMode? TestMode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippThreshold, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Double)]
        public virtual double? Threshold { get; set; }

        /// <summary>
        /// Stored as double[] but declared as FloatArray on the column.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippProgress, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.FloatArray)]
        public virtual double[] Progress { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippEarMode, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public virtual LippPresentationMode? PresentationMode { get; set; }

        /// <summary>
        /// Declared as Int16 on the column while the property is int?, so only values from -32768
        /// to 32767 fit the declared type.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippTestLevel, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16)]
        public virtual int? TestLevel { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippTestFreq, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public virtual int? TestFrequency { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippTestAlt, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public virtual int? TestAlt { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippTrials, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public virtual int? Trials { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippReversals, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int32)]
        public virtual int? Reversals { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippThresh2, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16)]
        public virtual int? CorrectAnswers { get; set; }

        /// <summary>
        /// An int array declared as Int16Array, the same narrowing as TestLevel.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.LippCorrect, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16Array)]
        public virtual int[] Correct { get; set; }
    }
}
