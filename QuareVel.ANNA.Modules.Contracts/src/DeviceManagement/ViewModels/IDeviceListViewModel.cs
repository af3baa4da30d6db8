/*
 * Declares IDeviceListViewModel, a contract that has no members at all.
 */
namespace QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;

public interface IDeviceListViewModel
{
}
