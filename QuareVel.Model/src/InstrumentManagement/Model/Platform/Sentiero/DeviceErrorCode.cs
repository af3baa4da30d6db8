namespace QuareVel.InstrumentManagement.Model.Platform.Sentiero
{
    public enum DeviceErrorCode
    {
        /// <summary>
        /// 0 is also default(DeviceErrorCode), so an unset code reads as no error.
        /// </summary>
        None = 0x0000, // No error happened
        OperationCancelled = 0x0001,
        InvalidDeviceLicense = 0x000A,
        NoCommunicationLicense = 0x000B, // No communication license installed

        /// <summary>
        /// Values in the 0x80xx range describe device states, as opposed to the low failure codes.
        /// Declaration order does not follow numeric order.
        /// </summary>
        DeviceWaitsForUserLogin = 0x8047, // User interaction neccessary
        DeviceInMeasuringMode = 0x8046, // Command forbidden because instrument works

        CommunicationError = 0x0032,
        FlashDataError = 0x003C,

        CommandExecutionError = 0x0046,

        CommonError = 0x00FF
    }
}
