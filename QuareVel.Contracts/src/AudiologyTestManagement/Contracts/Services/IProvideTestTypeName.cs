using System.Globalization;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Contracts.Services
{
    /// <summary>
    /// Provides audiology test name according to the input audiology test type.
    /// </summary>
    public interface IProvideTestTypeName
    {
        /// <summary>
        /// Get the audiology test name.
        /// </summary>
        /// <param name="audiologyTestType">Specific audiology test type.</param>
        /// <param name="cultureInfo">Current culture information.</param>
        /// <returns>Audiology test name.</returns>
        public string Get(TestType audiologyTestType, CultureInfo? cultureInfo = null);

        /// <summary>
        /// Get the audiology test name.
        /// </summary>
        /// <param name="audiologyTestType">Specific audiology test type.</param>
        /// <param name="cultureInfo">Current culture information.</param>
        /// <returns>Audiology test name.</returns>
        public string Get(int audiologyTestType, CultureInfo? cultureInfo = null);
    }
}
