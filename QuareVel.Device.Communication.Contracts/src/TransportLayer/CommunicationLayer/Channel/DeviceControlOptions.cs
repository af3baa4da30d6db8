/*
 * Flag set of device control capabilities: detecting presence by DSR, starting on the ring
 * indicator, and DTR control; bits combine.
 */
using System;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    [Flags]
    public enum DeviceControlOptions
    {
        None = 0x00,
        CanDiscoverDevicePresenceByDsrOn = 0x01,
        CanStartDeviceByRingIndicatorOn = 0x02,
        DTRControlEnable = 0x04,

    }
}
