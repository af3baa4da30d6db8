using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    /// Device record table
    /// </summary>
    [DataExchangeRecord(Identifier = (ushort)RecordTypes.ExtendedDeviceInformation)]
    internal class ExtendedDeviceInformation : DeviceRecordBaseWithLocalization
    {
        #region Table columns
        /// <summary>
        /// Each column pairs a UniqueFieldNumbers identifier with a wire data type; both must match
        /// the record layout exchanged with the instrument.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTime, DataExchangeDataType = DataExchangeDataType.DateAndTime)]
        public DateTime InstrumentTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentType, DataExchangeDataType = DataExchangeDataType.UnsignedShort)]
        public ushort InstrumentType { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentName,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UsedMemory, DataExchangeDataType = DataExchangeDataType.UnsignedInt)]
        public uint UsedMemory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TotalMemory, DataExchangeDataType = DataExchangeDataType.UnsignedInt)]
        public uint TotalMemory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.BatteryState, DataExchangeDataType = DataExchangeDataType.UnsignedShort)]
        public ushort BatteryState { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.FirmewareRevision,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string FirmewareRevision { get; set; }

        /// <summary>
        /// Declared as Boolean on the wire but held as a byte in this property.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.IsMessagePanelOpen, DataExchangeDataType = DataExchangeDataType.Boolean)]
        public byte IsMessagePanelOpen { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SerialNumber, DataExchangeDataType = DataExchangeDataType.UnsignedInt)]
        public uint SerialNumber { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentLanguage,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string InstrumentLanguage { get; set; }

        /// <summary>
        /// The wire type is UnsignedShort while the property is uint, so values are expected to fit
        /// in 16 bits.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.HardwareVersion, DataExchangeDataType = DataExchangeDataType.UnsignedShort)]
        public uint HardwareVersion { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.LanguagePackName,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string LanguagePackName { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FirmwareBuildNumber, DataExchangeDataType = DataExchangeDataType.UnsignedInt)]
        public uint FirmwareBuildNumber { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoftwareLicense, DataExchangeDataType = DataExchangeDataType.UnsignedInt)]
        public uint SoftwareLicense { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfPatients, DataExchangeDataType = DataExchangeDataType.UnsignedShort)]
        public ushort NumberOfPatients { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfTests, DataExchangeDataType = DataExchangeDataType.UnsignedShort)]
        public ushort NumberOfTests { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.LastServiceDate, DataExchangeDataType = DataExchangeDataType.DateAndTime)]
        public DateTime LastServiceDate { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NextServiceDate, DataExchangeDataType = DataExchangeDataType.DateAndTime)]
        public DateTime NextServiceDate { get; set; }

        /// <summary>
        /// The column identifier is BackupBattery while the property is named InstrumentStatus; the
        /// exchange uses the identifier.
        /// </summary>
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.BackupBattery,
            DataExchangeDataType = DataExchangeDataType.UnsignedShort)]
        public ushort InstrumentStatus { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentCurrentUserId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid InstrumentCurrentUserId { get; set; }

        #endregion

        #region Public/RP API
        /// <summary>
        /// Exposes a copy of the localization slots, so changes made to the returned dictionary do
        /// not reach the record.
        /// </summary>
        public Dictionary<int, string> SupportedLanguages => SupportedLocalizations;
        #endregion

        #region Lifetime
        public ExtendedDeviceInformation()
        {
            // The record starts with an empty primary id.
            PrimaryRecordId = Guid.Empty;
        }
        #endregion
    }
}
