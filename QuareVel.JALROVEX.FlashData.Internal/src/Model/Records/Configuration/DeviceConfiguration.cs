using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    /// <summary>
    /// Record sent under device system record identifier 41056; the constructor fixes its primary
    /// record id to the instrument configuration block, so only one such record is expected per
    /// instrument.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, (ushort)41056)]
    [DebuggerDisplay("InstrumentConfiguration")]
    internal class DeviceConfiguration : FlashDataRecord
    {
        /// <summary>
        ///     Seconds until display timeout
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DisplayTimeout,
            DataExchangeDataType = DataExchangeDataType.UInt16)]
        public int DisplayTimeout { get; set; }

        /// <summary>
        ///     Number of seconds until the power timeout
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PowerTimeout, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public int PowerTimeout { get; set; }

        /// <summary>
        ///     Name for the instrument.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentName, DataExchangeDataType = DataExchangeDataType.String)]
        public string InstrumentName { get; set; }

        /// <summary>
        ///     Id for the site where the instrument is used
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentSiteId, DataExchangeDataType = DataExchangeDataType.Guid)]

        public Guid? SiteId { get; set; }

        /// <summary>
        ///     Name for the site where the instrument is used
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentSiteName, DataExchangeDataType = DataExchangeDataType.String)]

        public string SiteName { get; set; }

        /// <summary>
        ///     ID for the tracking system associated with the instrument.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTrackingSystem, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? TrackingSystem { get; set; }

        /// <summary>
        /// Every instance carries the same primary record id, so two instances cannot be told apart
        /// by id alone.
        /// </summary>
        public DeviceConfiguration()
        {
            // Set here rather than by callers so the block id is always present before
            // serialization.
            PrimaryRecordId = Signatures.InstrumentConfigBlockId;
        }
    }
}
