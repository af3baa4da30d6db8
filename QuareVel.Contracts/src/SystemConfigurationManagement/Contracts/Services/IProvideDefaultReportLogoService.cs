/*
 * Contract that returns the default report logo as a byte array.
 */
namespace QuareVel.SystemConfigurationManagement.Contracts.Services;

public interface IProvideDefaultReportLogoService
{
    byte[] Get();
}
