/*
 * Holds a Mire test record as exchange columns: three nullable scalar values and four arrays, each
 * bound to its own UniqueFieldNumbers identifier. Every identity Guid resolves to
 * Signatures.TestMire. Unlike the Match, Maus and Pta records, this class does not override
 * TestResult or Version, so no Mire-specific column identifiers are attached to them here.
 */
using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Mire
{
    /// <summary>
    /// Hearing-protector fit record, registered for the Type1077Instrument exchange system only.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.MireRecord)]
    public class MireTestInformation : TestInformationBase
    {
        /// <summary>
        /// DetailTestTypeSignature and DataExchangeEntitySignature both return this value, so the
        /// type and entity identity stay identical.
        /// </summary>
        public static Guid TestTypeSignature => Signatures.TestMire;

        /// <inheritdoc />
        public override Guid DetailTestTypeSignature => TestTypeSignature;

        /// <inheritdoc />
        public override TestType TestType => TestType.Mire;

        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        // additional columns, which are not part of TestInformationBase

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MireSNR, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? SNR { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MireType, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? ProtectorType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MireLevel, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Level { get; set; }

        /// <summary>
        /// The four array columns are not virtual, unlike SNR, ProtectorType and Level, so a
        /// subclass cannot override them.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MireFrequencies, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public int[] Frequencies { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MireResiduals, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public double[] Residuals { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MireMicValuesInner, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public double[] MicValuesInner { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MireMicValuesOuter, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public double[] MicValuesOuter { get; set; }
    }
}
