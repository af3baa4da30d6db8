using System;

namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

/// <summary>
/// A communication channel found by a discovery service (a serial port or an FTDI USB port).
/// </summary>
public class CommunicationChannelInformation {
    public string Name { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// One of <see cref="CommunicationChannelTypeSignatures"/>.
    /// </summary>
    public Guid TypeSignature { get; set; }
    public string ConnectionString { get; set; }
}
