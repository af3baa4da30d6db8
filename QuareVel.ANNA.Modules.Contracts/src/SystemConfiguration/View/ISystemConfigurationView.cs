/*
 * ISystemConfigurationView declares no members; implementing it needs nothing further.
 */
namespace QuareVel.ANNA.Modules.Contracts.SystemConfiguration.View;

public interface ISystemConfigurationView
{
}
