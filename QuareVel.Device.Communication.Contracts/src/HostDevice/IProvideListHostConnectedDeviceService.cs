/*
 * Declares a lookup that returns the identifiers of the currently connected host devices.
 */
using System.Collections.Generic;

namespace QuareVel.Device.Communication.Contracts.HostDevice
{
    public interface IProvideListHostConnectedDeviceService
    {
        IEnumerable<string> GetConnectedDeviceIdList();
    }
}
