/*
 * Declares a data synchronization command and a method to cancel a running synchronization.
 */
using System.Windows.Input;

namespace QuareVel.ANNA.Modules.Contracts.ConnectedDevice.ViewModels;

public interface IConnectedDeviceInformationViewModel
{
    ICommand SynchronizeDataCommand { get; }

    void CancelRunningSynchronization();
}
