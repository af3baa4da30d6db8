using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Defines the test instrument information provider service
    /// </summary>
    public interface IProvideTestInstrumentInformationService
    {
        /// <summary>
        /// Provides the instrument's serial number
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information</param>
        /// <param name="testDetailInformation">Test detail information</param>
        /// <returns>Instrument's serial number</returns>
        string GetInstrumentSerial(AudiologyTestInformation audiologyTestInformation,
                                   ITestInformation testDetailInformation);
        
        /// <summary>
        /// Provide the instrument friendly name
        /// </summary>
        /// <param name="testDetailInformation">Test detail information</param>
        /// <returns>Friendly device's name , empty string if device is unknown</returns>
        string GetDeviceTypeName(ITestInformation testDetailInformation);

        /// <summary>
        /// Provide instrument converted name
        /// </summary>
        /// <param name="testDetailInformation">Test detail information</param>
        /// <returns>Friendly device's name , empty string if device is unknown</returns>
        string GetDeviceFriendlyName(ITestInformation testDetailInformation);
    }
}
