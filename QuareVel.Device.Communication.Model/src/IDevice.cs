using System;

namespace QuareVel.Device.Communication.Model;

//
// Internal device
//
public interface IDevice {
    public string Name { get; set; }
    /// <summary>
    /// Null is a valid value, so readers must fall back rather than assume a signature is present.
    /// </summary>
    public Guid? ClientSignature { get; set; } // if no ClientSignature, this means Within the context, the combination of vidPid and locationId will identify the device uniquely, see fx: UsbVidPidLocIdFromConnectionString

}
