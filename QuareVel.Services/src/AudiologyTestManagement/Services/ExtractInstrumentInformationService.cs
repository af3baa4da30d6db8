/*
 * Builds a display string for the instrument a test ran on. It prefers the name and serial from
 * the audiology test record and falls back to the bare serial number from the detail record,
 * returning null when neither source supplies anything.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Services
{
    public class ExtractInstrumentInformationService : IExtractInstrumentInformationService
    {
        public string Get(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetailInformation)
        {
            string instrumentNameSn = null;

            // Either field is enough. Name "ABC" with no serial gives "ABC ()", and serial "123"
            // with no name gives " (123)", because null interpolates as empty.
            if (!string.IsNullOrWhiteSpace(audiologyTestInformation?.Instrument?.Name) || !string.IsNullOrWhiteSpace(audiologyTestInformation?.Instrument?.SerialNumber))
            {
                instrumentNameSn = $"{audiologyTestInformation?.Instrument?.Name} ({audiologyTestInformation?.Instrument?.SerialNumber})";
            }
            else if (testDetailInformation != null)
            {
                // Reached only when the test record has neither name nor serial; without a serial
                // here the result stays null.
                if (testDetailInformation.InstrumentSerialNumber.HasValue)
                {
                    instrumentNameSn = $"{testDetailInformation.InstrumentSerialNumber}";
                }
            }
            return instrumentNameSn;
        }
    }
}
