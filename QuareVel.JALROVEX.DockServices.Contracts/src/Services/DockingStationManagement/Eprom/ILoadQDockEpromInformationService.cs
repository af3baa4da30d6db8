/*
 * Declares reading EPROM information for a device synchronization context, returning a tuple that
 * pairs a loaded flag with the information itself.
 */
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;

public interface ILoadQDockEpromInformationService
{
    (bool loaded, IQDockEpromInformation epromInformation) Load(IAsagDeviceSynchronizationContext deviceSynchronizationContext);
}
