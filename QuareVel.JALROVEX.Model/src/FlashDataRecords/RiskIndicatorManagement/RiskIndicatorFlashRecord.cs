/*
 * Declares the risk indicator record for the flash data path with identifier 0x7800, with only the
 * columns of its localized base record.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using QuareVel.JALROVEX.Model.FlashData;


namespace QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord,Identifier = 0x7800)]
    public class RiskIndicatorFlashRecord:FlashRecordBaseWithLocalization
    {
    }
}
