/*
 * Describes instrument details such as serial number, firmware, memory, battery, service dates and
 * patient and test counts. It is a flash data record registered under identifier 30464 and built
 * on FlashRecordBaseWithLocalization. Each attributed property binds a unique field number to a
 * declared data type. Unlike the configuration record, most scalars here are non-nullable, so a
 * property never assigned holds 0, DateTime.MinValue or Guid.Empty rather than null. Only
 * EncryptionMode, BusyHeartBeatInSeconds, IsPathTrackWirelessDevice and SiteId are nullable.
 */
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using System;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = (ushort)30464)]
    public class DeviceInformationFlashRecord : FlashRecordBaseWithLocalization
    {
        /// <summary>
        /// Held as UInt16 on an Int32 column, so the value stays within 0 to 65535.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentType, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16 InstrumentType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentSerialNumber, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public UInt32 SerialNumber { get; set; }

        /// <summary>
        /// HardwareVersion is UInt32 on an Int32 column, as are several unsigned properties below.
        /// A change to either the property type or the declared column type must keep the two
        /// compatible.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentHardwareVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt32 HardwareVersion { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentFirmwareRevision, DataExchangeDataType = DataExchangeDataType.String)]
        public string FirmwareRevision { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentFirmwareBuildNumber, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public UInt32 FirmwareBuildNumber { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentMemoryInUse, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public UInt32 UsedMemory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentTotalMemory, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public UInt32 TotalMemory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentBatteryState, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16 BatteryState { get; set; }

        /// <summary>
        /// This attribute and the next pass the field number and data type positionally instead of
        /// by name.
        /// </summary>
        [DataExchangeColumn(UniqueFieldNumber.InstrumentBatteryCapacity, DataExchangeDataType.Int32)]
        public UInt16 BatteryCapacity { get; set; }

        [DataExchangeColumn(UniqueFieldNumber.UFN_BAT_AC_CONNECTED, DataExchangeDataType.Int32)]
        public UInt16 PowerConnectionState { get; set; }

        /// <summary>
        /// Both service dates are non-nullable DateTime, so an unset date holds DateTime.MinValue.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentLastServiceDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime LastServiceDate { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentNextServiceDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime NextServiceDate { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentStatus, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16 InstrumentStatus { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentCurrentLanguage, DataExchangeDataType = DataExchangeDataType.String)]
        public string InstrumentLanguage { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentLanguagePackName, DataExchangeDataType = DataExchangeDataType.String)]
        public string LanguagePackName { get; set; }
        
        /// <summary>
        /// Exposes the inherited SupportedLocalizations under another name. It has no setter and no
        /// column attribute.
        /// </summary>
        public Dictionary<int, string> SupportedLanguages { get { return this.SupportedLocalizations; } }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentSoftwareLicense, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public UInt32 SoftwareLicense { get; set; }

        /// <summary>
        /// The same InstrumentName field number is exposed by DeviceConfigurationFlashRecord as
        /// InstrumentName.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentName, DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        /// <summary>
        /// A UInt32? property on a column declared Int32; null marks a mode that was never
        /// assigned.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PC_ENCRYPTION, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt32? EncryptionMode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PC_BUSY_PERIOD_S, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt32? BusyHeartBeatInSeconds { get; set; }

        /// <summary>
        /// The same InstrumentIsTracking field that DeviceConfigurationFlashRecord holds as Int32?
        /// is held here as UInt32?.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentIsTracking, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt32? IsPathTrackWirelessDevice { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentSiteId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? SiteId { get; set; }

        /// <summary>
        /// The ApplicationHostInformationBlob field is exposed here as ConfigurationSource and in
        /// DeviceConfigurationFlashRecord as ApplicationHostInformation.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ApplicationHostInformationBlob, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public byte[] ConfigurationSource { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentDateTime, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime InstrumentTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentCurrentUserId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid InstrumentCurrentUserId { get; set; }

        // Indicates whether the message panel is open.
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentMessagePanelOpenIndicator, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public byte IsMessagePanelOpen { get; set; }

        /// <summary>
        /// Both counts are UInt16, so each tops out at 65535 despite the Int32 column.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentTotalPatients, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16 NumberOfPatients { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentTotalTests, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16 NumberOfTests { get; set; }

        /// <summary>
        /// PrimaryRecordId starts as Guid.Empty here, whereas DeviceConfigurationFlashRecord starts
        /// at InstrumentConfigBlockId.
        /// </summary>
        public DeviceInformationFlashRecord() : base()
        {
            this.PrimaryRecordId = Guid.Empty;
        }
    }
}
