using System.Globalization;
using QuareVel.AudiologyTestManagement.Contracts.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails
{
    /// <summary>
    /// Provides the test detail result text.
    /// </summary>
    public interface IProvideTestDetailResultTextService
    {
        /// <summary>
        /// Verify and get the common name of the provided test detail information object
        /// </summary>
        /// <param name="testDetailInformation">Test detail information.</param>
        /// <param name="cultureInfo">Requested language</param>
        /// <returns>The common name of the provided test detail information object</returns>
        string? GetCommonName(ITestInformation? testDetailInformation, CultureInfo? cultureInfo = null);

        /// <summary>
        /// Verify and get the name of the detailed test detail information
        /// </summary>
        /// <param name="testDetailInformation">Test detail information.</param>
        /// <param name="cultureInfo">Requested language</param>
        /// <returns>The name of the detailed test information object</returns>
        string? GetDetailName(ITestInformation? testDetailInformation, CultureInfo? cultureInfo = null);        
    }
}
