namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.Validation
{
    /// <summary>
    /// <see cref="DataPackageValidationResult"/> defines possibles results on package data validation operations.
    /// </summary>
    public enum DataPackageValidationResult : int
    {
        /// <summary>
        /// NotEnoughData is the default of this enum, so an unset result reads as not enough data,
        /// never as valid.
        /// </summary>
        NotEnoughData = 0,
        ChecksumMismatch = 1,
        Valid = 2,
        InvalidData = 3,
        NoDataAvailable = 4
    };
}
