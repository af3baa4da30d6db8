/*
 * Declares the race type record for the flash data path with identifier 0x7901, adding nothing to
 * its localized base record.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using QuareVel.JALROVEX.Model.FlashData;


namespace QuareVel.JALROVEX.Model.FlashDataRecords.RaceTypeManagement
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord,Identifier = 0x7901)]
    public class RaceTypeFlashRecord:FlashRecordBaseWithLocalization
    {
    }

}
