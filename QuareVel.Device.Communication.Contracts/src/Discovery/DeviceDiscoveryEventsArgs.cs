/*
 * Carries the connected device information that discovery events pass to their subscribers.
 */
using System;
using QuareVel.Device.Communication.Model;

namespace QuareVel.Device.Communication.Contracts.Discovery
{
    public class DeviceDiscoveryEventsArgs : EventArgs
    {
        public ConnectedDeviceInformation DeviceInformation { get; set; }
    }
}
