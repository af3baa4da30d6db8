using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.FlashDataManagement.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Services
{
    /// <summary>
    /// Provides the display name of a test from its detail name, its flash record identifier or
    /// its test type.
    /// </summary>
    public interface IProvideTestNameService
    {
        string GetTestNameByOrderedPreferedCriteria(string testDetailName, FlashDataRecordIdentifiers flashRecordIdentifier, TestType testType);
    }
}
