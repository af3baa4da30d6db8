/*
 * Defines a risk indicator record that adds nothing to the localized base record except its own
 * record identifier.
 */
using QuareVel.DataExchange.Description;
using QuareVel.FlashDataManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    [DataExchangeRecord(Identifier = (ushort)30720)]
    internal class DeviceRiskIndicator : DeviceRecordBaseWithLocalization
    {
        public DeviceRiskIndicator()
        {
        }
    }
}
