/*
 * Links a risk indicator, by its Guid, to an optional signed 16-bit value in a flash data record
 * with identifier 0x7810; the debugger view shows its primary record id.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using QuareVel.JALROVEX.Model.FlashData;
using System;
using System.Diagnostics;


namespace QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement
{
    [DebuggerDisplay("RiskFactor-Assoc {PrimaryRecordId}")]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord,Identifier = 0x7810)]
    public class RiskIndicatorAssociationFlashRecord : FlashDataRecord
    {
        #region properties
        /// <summary>
        /// Not nullable, so an unset id reads as Guid.Empty rather than null.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.RiskIndicatorId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid RiskIndicatorId { get; set; }

        /// <summary>
        /// Nullable, so the value can stay unset.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.RiskIndicatorValue, DataExchangeDataType = DataExchangeDataType.Int16)]
        public short? RiskIndicatorValue { get; set; }
        #endregion
    }
}
