namespace QuareVel.JALROVEX.DeviceServices.Model
{
    /// <summary>
    /// Holds constants shared by the device services.
    /// </summary>
    internal class Constants
    {
        #region Constructors

        public Constants()
        {
        }
        #endregion Constructors



        #region Fields

        /// <summary>
        /// The logger name used for logging messages.
        /// </summary>
        public static readonly string LoggerName = "ASAG.DeviceService";

        #endregion Fields
    }
}
