using System.Globalization;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Provides audiology test object name service.
    /// </summary>
    public interface IProvideAudiologyTestObjectNameService
    {
        /// <summary>
        /// Get the audiology test object name according to the input test object.
        /// </summary>
        /// <param name="testObject">Test object.</param>
        /// <param name="cultureInfo">Culture information.</param>
        /// <returns>Audiology test object name.</returns>
        public string GetTestObjectName(TestObject testObject, CultureInfo? cultureInfo = null);

        /// <summary>
        /// Get the audiology test name according to the input test object.
        /// </summary>
        /// <param name="testObject">Test object.</param>
        /// <param name="cultureInfo">Culture information.</param>
        /// <returns>Audiology test object name.</returns>
        public string GetTestObjectName(int testObject, CultureInfo? cultureInfo = null);
    }
}
