/*
 * Declares writing EPROM information for a device synchronization context, returning a boolean
 * result from Store.
 */
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;

public interface IStoreQDockEpromInformationService
{
    bool Store(IAsagDeviceSynchronizationContext deviceSynchronizationContext, IQDockEpromInformation epromInformation);

}
