/*
 * Carries whether a host connected device was added or removed.
 */
using System;

namespace QuareVel.Device.Communication.Contracts.HostDevice
{
    public class HostConnectedDeviceChangeEventArgs : EventArgs
    {
        public HostConnectedDeviceChangeEventType EventType { get; set; }
    }
}
