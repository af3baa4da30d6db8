/*
 * Whether the configuration came from the same source, plus a verification message text.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideConfigurationSourceInformation
    {
        bool IsFromSameConfigurationSource { get; set; }
        string ConfigurationSourceVerificationMessage { get; set; }
    }
}
