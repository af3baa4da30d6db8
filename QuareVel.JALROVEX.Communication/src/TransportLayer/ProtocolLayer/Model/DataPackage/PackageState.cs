namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage
{
    /// <summary>
    /// <see cref="PackageState"/> defines a enumeration of possible package states.
    /// </summary>
    public enum PackageState : int
    {
        /// <summary>
        /// Values 0 to 3 fit in one byte, but CommunicationKilled does not, so the state needs a
        /// wider field.
        /// </summary>
        PackageRequested = 0X00,
        PackageAcknowledged = 0X01,
        PackageNotAcknowledged = 0X02,
        CommunicationAborted = 0X03,
        CommunicationKilled = 0X5555
    }
}
