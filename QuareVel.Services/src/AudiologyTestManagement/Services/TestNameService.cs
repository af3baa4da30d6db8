using System;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.FlashDataManagement.Contracts.Services;
using QuareVel.FlashDataManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.ResourceManagement.Contracts.Services;

namespace QuareVel.AudiologyTestManagement.Services
{
    /// <summary>
    /// The order of preference is: detail name, then the record resource, then the trimmed record
    /// name, then the test type resource.
    /// </summary>
    public class TestNameService : IProvideTestNameService
    {
        private readonly IProvideStaticResourcesService _staticResourceService;

        public TestNameService(
            [NotNull] IProvideStaticResourcesService staticResourceService)
        {
            // The service is used by every lookup, so it is rejected early instead of failing
            // later on first use.
            if (staticResourceService == null) throw new ArgumentNullException(nameof(staticResourceService));

            _staticResourceService = staticResourceService;
        }

        /// <summary>
        /// The error flag makes every call to this method fail at compile time, so it stays only to
        /// satisfy the interface.
        /// </summary>
        [Obsolete("This methods is obsolete. Please use GetTestNameByOrderedPreferedCriteria.", true)]
        public string GetTestNameByTestType(TestType testType, string testDetailName)
        {
            // check, if we have a detail name
            if (!string.IsNullOrEmpty(testDetailName)) return testDetailName;

            // try to get test name with test type
            if (_staticResourceService.TryGet(testType, out string testName))
            {
                // special handling for SUN, because the short name is used
                if (testType == TestType.Sun) return "SUN";

                return testName;
            }

            // return the result
            return testName;
        }

        [Obsolete("This methods is obsolete. Please use GetTestNameByOrderedPreferedCriteria.", true)]
        public string GetTestNameByFlashRecordIdentifier(FlashDataRecordIdentifiers flashRecordIdentifier, string testDetailName)
        {
            // check, if we have a detail name
            if (!string.IsNullOrEmpty(testDetailName)) return testDetailName;

            // try to get test name with test type
            if (_staticResourceService.TryGet(flashRecordIdentifier, out string testName))
            {
                return testName;
            }

            // make a natural display name with the flash record identifier
            var result = flashRecordIdentifier.ToString();
            const string post = "Record";
            if (result.EndsWith(post)) result = result.Remove(result.Length - post.Length);

            // return the result
            return result;
        }

        [NotNull]
        public string GetTestNameByOrderedPreferedCriteria(string testDetailName, FlashDataRecordIdentifiers flashRecordIdentifier, TestType testType)
        {
            // first use the detail name
            if (!string.IsNullOrEmpty(testDetailName)) return testDetailName;

            // second use the record identifier 
            if (_staticResourceService.TryGet(flashRecordIdentifier, out string result))
            {
                return result;
            }

            // Reaching the test type lookup below needs an identifier name without the "Record"
            // ending, because a name with it always returns here. For example, a name such as
            // "AudiogramRecord" becomes "Audiogram", so the test type is never consulted.
            var name = flashRecordIdentifier.ToString();
            const string post = "Record";
            if (name.EndsWith(post))
            {
                name = name.Remove(name.Length - post.Length);
                return name;
            }

            // last resource choice, use the test type
            if (_staticResourceService.TryGet(testType, out result))
            {
                // special handling for SUN, because the short name is used
                if (testType == TestType.Sun) return "SUN";

                return result;
            }

            // Here both lookups have failed, so the value is whatever TryGet left in the out
            // parameter.
            return result;
        }
    }
}
