namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;

/// <summary>
/// An interface providing a service able to select the latest test run (sample testdata of a given test type).
/// </summary>
public interface ISelectLatestTestInformationService
{
    /// <summary>
    /// Tries to get the latest test detail information based on the testTypeSignature, testObject and the given subRecordIdentifiers.
    /// </summary>
    /// <param name="testDictionary">The dictionary of all tests to search in for the latest test detail information.</param>
    /// <param name="testTypeSignature">The test type signature retrieved by <see cref="IConvertTestTypeSignatureService"/>.</param>
    /// <param name="testObject">The ear side the test was executed to.</param>
    /// <param name="testDetailInformation">The out parameter providing the latest test detail information for the given dictionary, test type signature and test object.</param>
    /// <param name="subRecordIdentifiers">The sub record types an ASAG test is made up.</param>
    bool TryGetLatestTestDetailInformation<T>(Dictionary<AudiologyTestInformation, IJalrovexTestInformation> testDictionary, Guid testTypeSignature, TestObject testObject,
                                              out T? testDetailInformation, IEnumerable<FlashDataRecordIdentifier>? subRecordIdentifiers = default)
        where T : class, ITestInformation;
}
