using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Description;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    /// Device status record built on Instrument rather than FlashDataRecord, so none of the flash
    /// record header fields or field storage apply to it.
    /// </summary>
    [DataExchangeRecord(Identifier = 0x7700)]
    internal class DeviceInformation : Instrument
    {
        /// <summary>
        /// Number of stored patients
        /// </summary>
        public int NumberOfPatientsOnInstrument { get; set; }

        /// <summary>
        /// Number of stored tests
        /// </summary>
        public int NumberOfTestsOnInstrument { get; set; }

        /// <summary>
        /// Current instrument status
        /// </summary>
        public DeviceHealthStatus? InstrumentStatus { get; set; }

        /// <summary>
        /// File System info
        /// </summary>
        public IEnumerable<DeviceFileSystemEntry> ExternalDirectoryEntries { get; set; }

        /// <summary>
        /// Number of free bytes on dataexchange volume 
        /// </summary>
        public uint FreeExternalStorageSpace { get; set; }

        /// <summary>
        /// The currently logged in user
        /// </summary>
        public Guid CurrentUserId { get; set; }
    }
}
