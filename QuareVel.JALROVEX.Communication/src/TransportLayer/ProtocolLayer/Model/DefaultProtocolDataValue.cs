namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model
{
    /// <summary>
    /// Holds fixed values of the transport protocol shared by its services.
    /// </summary>
    public enum DefaultProtocolDataValue : int
    {
        /// <summary>
        /// As an int the two header bytes read high byte first: 0x24 then 0x68.
        /// </summary>
        TransmissionHeaderSignal = 0x2468 // Defines the start signal of a data package (0x24 0x68)
    }
}
