/*
 * Decides whether a test can be sent to Noah as an audiogram. It checks the test type against a
 * fixed set of record identifiers and the ear against a fixed set of ear codes.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Connectivity.Noah.Contracts.Services.Verification;
using QuareVel.FlashDataManagement.Model;
using System;
using System.Linq;

namespace QuareVel.Connectivity.Noah.Services.Noah.Verification
{
    public class NoahSupportedAudiogramTestTypeVerificationService : IVerifyAudiogramTestTypeIsSupportedByNoahService
    {
        private readonly FlashDataRecordIdentifiers[] _noahSupportedTests = new FlashDataRecordIdentifiers[]
        {
            FlashDataRecordIdentifiers.AudiogramRecord,
            FlashDataRecordIdentifiers.PtaRecord
        };

        private readonly DeviceEarCode[] _noahSupportedEars = new DeviceEarCode[]
        {
            DeviceEarCode.LeftEar,
            DeviceEarCode.RightEar,
        };

        /// <summary>
        /// Returns true only when the type is AudiogramRecord or PtaRecord and the ear is set to
        /// LeftEar or RightEar. A PtaRecord test whose Ear is null gives false. Throws
        /// ArgumentNullException for a null test.
        /// </summary>
        public bool IsAudiogramTest(ITestInformation testInformation)
        {
            if (testInformation == null) throw new ArgumentNullException(nameof(testInformation));

            bool result = _noahSupportedTests.Contains(testInformation.TestTypeCode)
                          && testInformation.Ear.HasValue
                          && _noahSupportedEars.Contains(testInformation.Ear.Value);

            return result;
        }
    }
}
