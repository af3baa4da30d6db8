/*
 * Declares the empty IConnectedDeviceInformationView contract, which requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.ConnectedDevice.Views;

public interface IConnectedDeviceInformationView
{
}
