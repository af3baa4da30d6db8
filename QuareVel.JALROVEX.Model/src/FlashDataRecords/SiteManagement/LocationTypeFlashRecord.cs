/*
 * Declares the flash data record for a location type, whose only column declared in this class is
 * its name as a string; every other member comes from FlashDataRecord.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using System;
using System.Diagnostics;
using QuareVel.JALROVEX.Model.FlashData;


namespace QuareVel.JALROVEX.Model.FlashDataRecords.SiteManagement
{
    /// <summary>
    /// Location type exchanged under record identifier 0xA200; facilities refer to it by id.
    /// </summary>
    [DebuggerDisplay("Location {PrimaryRecordId} {Name}")]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = 0xA200)]
    public class LocationTypeFlashRecord:FlashDataRecord
    {
        /// <summary>
        /// A null Name is kept as null, since this class does no check or trimming before exchange.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.LocationTypeName, DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }
    }
}
