/*
 * Builds an AudiologyTestInformation record from a device test detail record. The two injected
 * converters map the detail's result and ear code to the model's result and test object. The
 * single detail result is then copied into the left ear slot, the right ear slot, or both,
 * according to that test object. The source record is written back too: its AudiologyTestId is set
 * to the new record's TestDetailId, which links the two. Any exception during the build is logged,
 * and the method then returns null instead of throwing.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;

namespace QuareVel.AudiologyTestManagement.Services
{
    public class SimpleAudiologyTestInformationCreationService : ICreateAudiologyTestInformationService
    {
        /// <summary>
        /// Shared by all instances; failures are logged under the patient management log.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);
        private readonly IConvertTestDetailResultService _testDetailResultConverterService;
        private readonly IConvertTestDetailTestObjectService _testDetailTestObjectConverterService;

        /// <summary>
        /// Both converters are required, and each null argument is rejected by name.
        /// </summary>
        public SimpleAudiologyTestInformationCreationService(
            [NotNull] IConvertTestDetailResultService testDetailResultConverterService, 
            [NotNull] IConvertTestDetailTestObjectService testDetailTestObjectConverterService)
        {
            if (testDetailResultConverterService == null)
            {
                throw new ArgumentNullException(nameof(testDetailResultConverterService));
            }
            if (testDetailTestObjectConverterService == null)
            {
                throw new ArgumentNullException(nameof(testDetailTestObjectConverterService));
            }
            _testDetailResultConverterService = testDetailResultConverterService;
            _testDetailTestObjectConverterService = testDetailTestObjectConverterService;
        }
        
        public AudiologyTestInformation CreateAudiologyTestInformation(ITestInformation testInformation)
        {
            if (testInformation == null)
            {
                throw new ArgumentNullException(nameof(testInformation));
            }

            AudiologyTestInformation audiologyTest = null;

            try
            {
                // A fresh id is assigned when the id is missing. It is overwritten below by the
                // new TestDetailId, so this value remains only if a later step throws first.
                if (testInformation.AudiologyTestId == Guid.Empty)
                {
                    testInformation.AudiologyTestId = Guid.NewGuid();
                }

                // Holds the one converted result and stays null when the detail carries no result.
                // The switch below decides which ear slots receive it.
                AudiologyTestResult? leftEarTestResult = null;

                if (testInformation.TestResult != null)
                {
                    leftEarTestResult = _testDetailResultConverterService.Convert(testInformation.TestResult.Value);
                }

                TestObject testObject = TestObject.None;
                
                if (testInformation.Ear != null)
                {
                    testObject = _testDetailTestObjectConverterService.Convert(testInformation.Ear.Value);
                }

                AudiologyTestResult? leftEar = null;

                AudiologyTestResult? rightEar = null;

                // For None, or any test object without a case, both ear results stay null, so the
                // result is not stored on either ear.
                switch (testObject)
                {
                    case TestObject.LeftEar:
                        leftEar = leftEarTestResult;
                        break;
                    case TestObject.RightEar:
                        rightEar = leftEarTestResult;
                        break;
                    case TestObject.BinauralEars:
                        leftEar = leftEarTestResult;
                        rightEar = leftEarTestResult;
                        break;
                }

                // Scales by 1000 into the millisecond value, so 12 becomes 12000. A missing
                // duration falls back to 0, which means the record's Duration is never null.
                int? durationMs = testInformation.Duration * 1000;
                int? duration = durationMs ?? 0;

                // TestDetailId is always newly generated and is independent of any incoming
                // AudiologyTestId.
                audiologyTest = new AudiologyTestInformation
                {
                    TestDetailId = Guid.NewGuid(),
                    ETestType = testInformation.TestType,
                    TestTypeSignature = testInformation.DetailTestTypeSignature,
                    ETestObject = testObject,
                    PatientId = testInformation.PatientId,
                    TestDate = testInformation.TestTimeStamp,
                    ERightEarTestResult = rightEar,
                    ELeftEarTestResult = leftEar,
                    Duration = duration
                };

                // A non-empty account id takes precedence. The user name is stored only when no
                // usable account id exists, so at most one of the two is set.
                if ((testInformation.UserAccountId != null) && (testInformation.UserAccountId != Guid.Empty))
                {
                    audiologyTest.UserAccountId = testInformation.UserAccountId;
                }
                else if (!string.IsNullOrWhiteSpace(testInformation.UserName))
                {
                    audiologyTest.UserName = testInformation.UserName;
                }

                // Empty ids are left unset on the record rather than copied over as Guid.Empty.
                if (testInformation.LocationId != Guid.Empty)
                {
                    audiologyTest.FacilityLocationId = testInformation.LocationId;
                }
                if ((testInformation.FacilityId != null) && (testInformation.FacilityId != Guid.Empty))
                {
                    audiologyTest.FacilityId = testInformation.FacilityId;
                }
                // Links the source record to the new one, replacing any id supplied earlier or
                // generated above.
                testInformation.AudiologyTestId = audiologyTest.TestDetailId;

                // A blank or whitespace test name leaves TestName unset.
                if (!string.IsNullOrWhiteSpace(testInformation.TestName))
                {
                    audiologyTest.TestName = testInformation.TestName;
                }

                if (testInformation.AudiologyTestId == Guid.Empty)
                {
                    testInformation.AudiologyTestId = audiologyTest.TestDetailId;
                }
            }
            catch (Exception ex)
            {
                // After a failure, the caller receives null, while testInformation may already
                // have been partly updated, for example with a new AudiologyTestId.
                Logger.Error(ex, "Failure while creating AudiologyTestInformation");
            }

            return audiologyTest;
        }
    }
}
