/*
 * Extends the test detail flash record with a single optional unsigned 32-bit screening method and
 * level value, exported as one column of the flash data path.
 */
using System;
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord)]
    public class AlgoAbrTestFlashRecord:TestDetailFlashRecord
    {
        /// <summary>
        /// Nullable, so the value can be left unset.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrScreeningMethodAndLevel,
            DataExchangeDataType = DataExchangeDataType.UInt32)]
        public virtual uint? ScreeningMethodAndLevel { set; get; }

    }
}
