/*
 * Firmware version text, a numeric long build, the current language, and the supported languages
 * held as one string.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideFirmwareInformation
    {
        string FirmwareVersion { get; set; }
        long FirmwareBuild { get; set; }
        string Language { get; set; }
        string SupportedLanguages { get; set; }
    }
}
