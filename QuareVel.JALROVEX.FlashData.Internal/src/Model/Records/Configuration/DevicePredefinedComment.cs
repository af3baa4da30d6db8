using QuareVel.DataExchange.Description;
using QuareVel.FlashDataManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    /// <summary>
    /// Device class for comments
    /// </summary>
    [DataExchangeRecord(Identifier = (ushort)29696)]
    internal class DevicePredefinedComment : DeviceRecordBaseWithLocalization
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration.DevicePredefinedComment"/> class.
        /// </summary>
        public DevicePredefinedComment()
        {
        }
    }
}
