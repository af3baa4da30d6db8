/*
 * IDeviceConfigView is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;

public interface IDeviceConfigView
{
}
