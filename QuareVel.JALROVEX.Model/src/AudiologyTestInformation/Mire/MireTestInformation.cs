/*
 * Describes the Mire test as a record bound to the MireRecord flash data identifier. It reports
 * TestMire as both its detail and its exchange signature, and TestType.Mire as its test type.
 * Unlike the other records it overrides neither TestResult nor Version, so those keep whatever
 * column binding the base class gives them. Its own columns are two nullable doubles, an integer
 * type code and four arrays.
 */
using QuareVel;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Mire
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashData.FlashDataRecordIdentifier.MireRecord)]
    public class MireTestInformation : AsagTestInformationBase
    {
        public static new Guid TestTypeSignature { get => TestTypeSignatures.TestMire; }

        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        public override TestType TestType { get => TestType.Mire; }

        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        #region Test_Information

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MireSNR, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Snr { get; set; }

        /// <summary>
        /// The property is named ProtectorType, while its column identifier is MireType.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MireType, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? ProtectorType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MireLevel, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? Level { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MireFrequencies, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public int[]? Frequencies { get; set; }

        /// <summary>
        /// Residuals and both mic value arrays are held as double arrays, and each one's tag
        /// declares FloatArray as its exchange type.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MireResiduals, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public double[]? Residuals { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MireMicValuesInner, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public double[]? MicValuesInner { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MireMicValuesOuter, DataExchangeDataType = DataExchangeDataType.FloatArray)]
        public double[]? MicValuesOuter { get; set; }
        #endregion
    }
}
