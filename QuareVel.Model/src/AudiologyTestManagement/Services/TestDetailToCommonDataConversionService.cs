/*
 * Translates raw integer codes from test details into the shared result and ear enums. Both
 * methods are stateless switches, and null or any unlisted code falls to a default instead of
 * throwing.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Services
{
    internal static class TestDetailToCommonDataConversionService
    {
        /// <summary>
        /// Only two codes give a decided result; null and every other value give the incomplete
        /// result.
        /// </summary>
        public static AudiologyTestResult ConvertT1077TestResult(int? firmwareTestResult)
        {
            switch (firmwareTestResult) 
            {
                case 0x3377: // ... ok
                    return AudiologyTestResult.DiagnosticValidResponse;

                case 0x7777: // ... bad
                    return AudiologyTestResult.DiagnosticInvalidResponse;

                default: // ... unknown
                    return AudiologyTestResult.DiagnosticIncompleteResponse; 
            }
        }

        /// <summary>
        /// Several codes map to each ear value; null or an unlisted code yields None.
        /// </summary>
        public static TestObject ConvertT1077Ear(int? ear)
        {
            switch (ear)
            {
                case 5:
                case 7:
                    return TestObject.LeftEar;
                case 80:
                case 112:
                    return TestObject.RightEar;
                case 85:
                case 119:
                case 0x7077:
                    return TestObject.BothEars;
                default:
                    return TestObject.None;
            }
        }
    }
}
