using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using DeviceEarCode = QuareVel.JALROVEX.Model.AudiologyTestInformation.DeviceEarCode;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation;

/// <summary>
/// Provides extended support for classes compatible with the <see cref="IJalrovexTestInformation" />.
/// </summary>
public static class AsagTestInformationExtensions
{
    private const int ReflexAdmittanceTestTypeCode = (int)FlashDataRecordIdentifier.EtfNonPerforatedRecord;

    private const int QuickAbrTestTypeCode = (int)FlashDataRecordIdentifier.QuickAbrRecord;

    /// <summary>
    /// Gets the proper test detail name to be displayed based on the input parameters.
    /// </summary>
    /// <param name="test">The device test.</param>
    /// <param name="audiologyTestInformation">The audiology test information.</param>
    /// <returns>The proper test detail name.</returns>
    public static string GetTestDetailName(this IJalrovexTestInformation test, QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation audiologyTestInformation)
    {
        string rv = null;

        // Equals is called on the constant signature, so a null audiologyTestInformation simply
        // fails every branch and falls to the name fallback.
        if (TestTypeSignatures.TestTymp.Equals(audiologyTestInformation?.TestTypeSignature))
        {
            if (test is not null)
            {
                rv = (int)test.TestTypeCode == ReflexAdmittanceTestTypeCode ? ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__Etf : ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__Impedance;
            }
        }
        else if (TestTypeSignatures.TestReflex.Equals(audiologyTestInformation?.TestTypeSignature))
        {
            rv = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__Reflex;
        }
        else if (TestTypeSignatures.TestAbrQuick.Equals(audiologyTestInformation?.TestTypeSignature))
        {
            if (test is not null && (int)test.TestTypeCode == QuickAbrTestTypeCode)
            {
                // Quick ABR needs the signature, the type code and the exact, case-sensitive test
                // name "ABR" all to agree.
                if (string.CompareOrdinal("ABR", audiologyTestInformation?.TestName) == 0)
                {
                    rv = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__QuickAbr;
                }
            }
        }

        // Any case left without a name falls back to the test name, with "PTA" mapped to the Audio
        // resource; the result is null when audiologyTestInformation is null.
        if (string.IsNullOrEmpty(rv))
        {
            rv = string.CompareOrdinal("PTA", audiologyTestInformation?.TestName) == 0 ? ModelResources.Audio : audiologyTestInformation?.TestName;
        }

        return rv;
    }

    /// <summary>
    /// Checks if the ear side of the <paramref name="testInformation"/> is valid and if the right ear side or both ears are in the range of valid ear sides.
    /// </summary>
    /// <param name="testInformation">The test information to be checked for.</param>
    /// <returns>True if the ear side of the <paramref name="testInformation"/> is valid and if the right ear side or both ears are in the range of valid ear sides, otherwise false.</returns>
    public static bool IsRightSideOrBothSides(this IJalrovexTestInformation testInformation)
    {
        // testInformation itself must not be null; only a missing ear value returns false.
        if (testInformation.Ear is null)
        {
            return false;
        }

        // W, U and o appear in both this list and the left-side list, so they count as both ears.
        return testInformation.Ear.Value is DeviceEarCode.RightEar or DeviceEarCode.RightLoudspeaker or DeviceEarCode.BothEars or DeviceEarCode.BothLoudspeakers or DeviceEarCode.BothEarsObsolete;
    }

    /// <summary>
    /// Checks if the ear side of the <paramref name="testInformation"/> is valid and if the left ear side or both ears are in the range of valid ear sides.
    /// </summary>
    /// <param name="testInformation">The test information to be checked for.</param>
    /// <returns>True if the ear side of the <paramref name="testInformation"/> is valid and if the left ear side or both ears are in the range of valid ear sides, otherwise false.</returns>
    public static bool IsLeftSideOrBothSides(this IJalrovexTestInformation testInformation)
    {
        if (testInformation.Ear is null)
        {
            return false;
        }

        return testInformation.Ear.Value is DeviceEarCode.LeftEar or DeviceEarCode.LeftLoudspeaker or DeviceEarCode.BothEars or DeviceEarCode.BothLoudspeakers or DeviceEarCode.BothEarsObsolete;
    }
}
