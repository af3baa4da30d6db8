/*
 * Describes a quick TEOAE test result as a flash data record. It inherits every column from the
 * diagnostic class and changes only the reported test type and signatures.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.TeoaeQuickRecord)]
    public class TeoaeQuickTestInformation : TeoaeDiagnosticTestInformation
    {
        /// <summary>
        /// This static property hides the inherited one of the same name, so the overrides below
        /// return the quick signature rather than the diagnostic one.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.TestTeoaeQuick; }
        }
        public override TestType TestType
        {
            get
            {
                return TestType.TeoaeQuick;
            }
        }
        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }
        public override Guid DataExchangeEntitySignature
        {
            get
            {
                return TestTypeSignature;
            }
        }
    }
}
