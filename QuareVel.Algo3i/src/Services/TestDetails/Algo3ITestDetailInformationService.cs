/*
 * Answers per-ear questions about a test record by checking whether it is an
 * Algo3IAbrTestInformation and reading its Ear code. Any other type, including null, counts as
 * having no ear data, so every query on it returns false or null. The Get methods split nothing:
 * they return the very object they were given. For a both-ears record, the left and right getters
 * return that same instance.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.Algo3I.Contracts.Model;

namespace QuareVel.Algo3i.Services.TestDetails;

internal class Algo3ITestDetailInformationService : IProvideTestDetailInformationService
{
    public bool IsBothEarsTest(ITestInformation testDetailInformation)
    {
        if (!TryGetAlgo3ITestInformation(testDetailInformation, out var abrTestInformation) || abrTestInformation is null)
        {
            return false;
        }

        return abrTestInformation.Ear == Algo3IDeviceEarCode.BothEars;
    }

    public bool IsLeftEarTestAvailable(ITestInformation testDetailInformation)
    {
        if (!TryGetAlgo3ITestInformation(testDetailInformation, out var abrTestInformation) ||
            (abrTestInformation is null))
        {
            return false;
        }

        return (abrTestInformation.Ear == Algo3IDeviceEarCode.LeftEar) ||
            (abrTestInformation.Ear == Algo3IDeviceEarCode.BothEars);
    }

    public ITestInformation GetLeftEarTest(ITestInformation testDetailInformation)
    {
        // A BothEars record also passes this check, so the caller receives the full binaural
        // record rather than a left-only part.
        if (!IsLeftEarTestAvailable(testDetailInformation))
        {
            return null;
        }

        _ = TryGetAlgo3ITestInformation(testDetailInformation, out Algo3IAbrTestInformation algo3ITestInformation);
        return algo3ITestInformation;
    }

    public bool IsRightEarTestAvailable(ITestInformation testDetailInformation)
    {
        if (!TryGetAlgo3ITestInformation(testDetailInformation, out var abrTestInformation) ||
            (abrTestInformation is null))
        {
            return false;
        }

        return (abrTestInformation.Ear == Algo3IDeviceEarCode.RightEar) ||
             (abrTestInformation.Ear == Algo3IDeviceEarCode.BothEars);
    }

    public ITestInformation GetRightEarTest(ITestInformation testDetailInformation)
    {
        // Mirrors GetLeftEarTest: RightEar and BothEars records are returned as they are, and
        // anything else yields null.
        if (!IsRightEarTestAvailable(testDetailInformation))
        {
            return null;
        }

        _ = TryGetAlgo3ITestInformation(testDetailInformation, out Algo3IAbrTestInformation algo3ITestInformation);
        return algo3ITestInformation;
    }

    private bool TryGetAlgo3ITestInformation(ITestInformation testDetailInformation, out Algo3IAbrTestInformation algo3ITestInformation)
    {
        // A type pattern fails for null, so a null input returns false with a null out value
        // instead of throwing.
        algo3ITestInformation = testDetailInformation is Algo3IAbrTestInformation algo3IAbrTestInformation
            ? algo3IAbrTestInformation : null;
        return algo3ITestInformation is not null;
    }
}
