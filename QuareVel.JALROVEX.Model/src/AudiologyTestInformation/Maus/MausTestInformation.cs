/*
 * Describes the Maus test as a record bound to the MausRecord flash data identifier, reporting the
 * TestMaus signature and TestType.Maus. The base class stores the result and version, and this
 * class only re-tags them with Maus column identifiers. Its own columns are a point list and an
 * AgeRef value.
 */
using QuareVel;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Maus
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashData.FlashDataRecordIdentifier.MausRecord)]
    public class MausTestInformation : AsagTestInformationBase
    {
        public static new Guid TestTypeSignature { get => TestTypeSignatures.TestMaus; }

        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        public override TestType TestType { get => TestType.Maus; }

        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        #region Test_Information

        /// <summary>
        /// Pass-through override: storage stays in the base class, and the attribute binds the
        /// value to the Maus result column.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MausTestResult, DataExchangeDataType = DataExchangeDataType.String)]
        public override JalrovexTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MausVersion, DataExchangeDataType = DataExchangeDataType.String)]
        public override int? Version
        {
            get => base.Version;
            set => base.Version = value;
        }

        /// <summary>
        /// Stored as a flat Int32 array; this class gives it no further structure.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MausPointList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? PointList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.MausAgeRef, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual int? AgeRef { get; set; }
        #endregion
    }
}
