/*
 * Decides from a test's ETestObject whether a left or right ear result applies, and returns the
 * stored result only when it does. BothEars counts as applying to each side, so such a test can
 * report results for both ears.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

internal class AudiologyTestResultProviderService : IProvideAudiologyTestResultService
{
    public bool IsRightEarTestResultAvailable(AudiologyTestInformation audiologyTestInformation)
    {
        return audiologyTestInformation.ETestObject == TestObject.RightEar ||
               audiologyTestInformation.ETestObject == TestObject.BothEars;
    }

    public AudiologyTestResult? GetRightEarAudiologyTestResult(AudiologyTestInformation audiologyTestInformation)
    {
        // An ear that was not tested gives null even when a result is stored for it. A tested ear
        // can also give null if no result was stored.
        if (!IsRightEarTestResultAvailable(audiologyTestInformation))
        {
            return null;
        }

        return audiologyTestInformation.ERightEarTestResult;
    }

    public bool IsLeftEarTestResultAvailable(AudiologyTestInformation audiologyTestInformation)
    {
        // Same rule as the right ear, with LeftEar in place of RightEar.
        return audiologyTestInformation.ETestObject == TestObject.LeftEar ||
               audiologyTestInformation.ETestObject == TestObject.BothEars;
    }

    public AudiologyTestResult? GetLeftEarAudiologyTestResult(AudiologyTestInformation audiologyTestInformation)
    {
        if (!IsLeftEarTestResultAvailable(audiologyTestInformation))
        {
            return null;
        }

        return audiologyTestInformation.ELeftEarTestResult;
    }
}
