/*
 * Reduces a detailed test result to the three-valued model result. Pass maps to Pass and Referred
 * maps to Refer; every other detail, such as an abort or a calibration error, becomes Incomplete.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Services
{
    public class TestDetailResultConverterService : IConvertTestDetailResultService
    {
        public AudiologyTestResult Convert(AudiologyTestResultDetail testDetailResult)
        {
            switch (testDetailResult)
            {
                case AudiologyTestResultDetail.Pass:
                    return AudiologyTestResult.Pass;
                case AudiologyTestResultDetail.Referred:
                    return AudiologyTestResult.Refer;
                // The default branch also catches any value without its own case.
                default:
                    return AudiologyTestResult.Incomplete;
            }
        }
    }
}
