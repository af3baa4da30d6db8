/*
 * Describes a quick TEOAE test record that reuses all data-exchange columns of the diagnostic
 * TEOAE record, changing only the record identifier, test type and signatures.
 */
using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
using QuareVel.DataExchange.Description;
using QuareVel.FlashDataManagement.Model;
using System;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.TeoaeQuick
{
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.TeoaeQuickRecord)]
    public class TeoaeQuickTestInformation : TeoaeDiagnosticTestInformation
    {
        public static Guid TestTypeSignature => QuareVel.Signatures.TestTeoaeQuick;

        public override TestType TestType
        {
            get { return TestType.TeoaeQuick; }
        }

        /// <summary>
        /// Needed because the base overrides read the base static signature, so without them this
        /// class would report the diagnostic signature.
        /// </summary>
        public override Guid DetailTestTypeSignature => TestTypeSignature;

        public override Guid DataExchangeEntitySignature => TestTypeSignature;
    }
}
