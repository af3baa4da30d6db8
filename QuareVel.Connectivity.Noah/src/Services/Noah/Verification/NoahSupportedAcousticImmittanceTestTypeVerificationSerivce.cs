/*
 * Decides whether a test record is an acoustic immittance test that Noah supports, by matching the
 * record's test type code against a fixed list of record identifiers.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Connectivity.Noah.Contracts.Services.Verification;
using QuareVel.FlashDataManagement.Model;
using System;
using System.Linq;

namespace QuareVel.Connectivity.Noah.Services.Noah.Verification
{
    public class NoahSupportedAcousticImmittanceTestTypeVerificationSerivce : IVerifyAccousticImmettanceTestTypeIsSupportedByNoahSerivce
    {
        /// <summary>
        /// Adding an identifier here widens what IsAccousticImmittanceTest accepts, since the check
        /// consults nothing else.
        /// </summary>
        private readonly FlashDataRecordIdentifiers[] _noahSupportedTests = new FlashDataRecordIdentifiers[]
        {
            FlashDataRecordIdentifiers.TympRecord,
            FlashDataRecordIdentifiers.ReflexRecord,
        };

        /// <summary>
        /// True only for tympanogram records, with or without acoustic reflex. The ear is not
        /// checked.
        /// </summary>
        public bool IsAccousticImmittanceTest(ITestInformation testInformation)
        {
            // A null test throws instead of returning false.
            if (testInformation == null) throw new ArgumentNullException(nameof(testInformation));

            return _noahSupportedTests.Contains(testInformation.TestTypeCode);
        }
    }
}
