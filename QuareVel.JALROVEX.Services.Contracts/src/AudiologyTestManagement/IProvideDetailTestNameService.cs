namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;

using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.FlashData;

/// <summary>
/// Provides an interface retrieving test names from test signatures based on a certain logic.
/// </summary>
public interface IProvideDetailTestNameService
{
    /// <summary>
    /// Gets the test name.
    /// </summary>
    /// <param name="testDetailName">The test detail name.</param>
    /// <param name="flashRecordIdentifier">The test type signature.</param>
    /// <param name="testType">The test type.</param>
    string GetTestNameByOrderedPreferredCriteria(string testDetailName, FlashDataRecordIdentifier flashRecordIdentifier,
                                                 TestType testType);
}
