/*
 * Describes the instrument information record that is exchanged as flash data. Each attributed
 * property binds one instrument value, such as the clock, memory use, firmware, service dates or
 * the current user, to a unique field number and a declared exchange data type. The class inherits
 * the 48 localization columns and the translation-name assignment from
 * DeviceRecordBaseWithLocalization, and it republishes the inherited slot map as
 * SupportedLanguages. The constructor only resets PrimaryRecordId, so every column keeps its type
 * default until it is set.
 */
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
    [DataExchangeRecord(Identifier = (ushort)QuareVel.FlashDataManagement.Model.FlashDataRecordIdentifiers.InstrumentInformation)]
    internal class ExtendedDeviceInformation : DeviceRecordBaseWithLocalization
    {
        #region Table columns
        /// <summary>
        /// Each attribute pairs the property with a field number and a declared data type. The data
        /// type is written separately from the C# property type, so changing one does not change
        /// the other.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentDateTime, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime InstrumentTime { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentType, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort InstrumentType { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentName,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentMemoryInUse, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public uint UsedMemory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTotalMemory, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public uint TotalMemory { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentBatteryState, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort BatteryState { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentFirmwareRevision,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string FirmewareRevision { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentMessagePanelOpenIndicator, DataExchangeDataType = DataExchangeDataType.Boolean)]
        public byte IsMessagePanelOpen { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentSerialNumber, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public uint SerialNumber { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentCurrentLanguage,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string InstrumentLanguage { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentHardwareVersion, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public uint HardwareVersion { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentLanguagePackName,
            DataExchangeDataType = DataExchangeDataType.String)]
        public string LanguagePackName { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentFirmwareBuildNumber, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public uint FirmwareBuildNumber { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SoftwareLicense, DataExchangeDataType = DataExchangeDataType.UInt32)]
        public uint SoftwareLicense { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTotalPatients, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort NumberOfPatients { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTotalTests, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort NumberOfTests { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentLastServiceDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime LastServiceDate { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentNextServiceDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime NextServiceDate { get; set; }

        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.InstrumentStatus,
            DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort InstrumentStatus { get; set; }

        /// <summary>
        /// This is a Guid column, so it holds Guid.Empty until it is set.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentCurrentUserId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid InstrumentCurrentUserId { get; set; }

        #endregion

        #region Public/RP API
        /// <summary>
        /// Each read returns a fresh copy of the inherited slot map, with zero-based keys so that
        /// key 0 corresponds to Localization01. Changes to the returned dictionary do not reach the
        /// record; AssignTranslationNames is the way to replace the languages.
        /// </summary>
        public Dictionary<int, string> SupportedLanguages => SupportedLocalizations;
        #endregion

        #region Lifetime
        /// <summary>
        /// PrimaryRecordId is set explicitly to Guid.Empty after the base constructor has created
        /// the empty localization map.
        /// </summary>
        public ExtendedDeviceInformation()
        {
            PrimaryRecordId = Guid.Empty;
        }
        #endregion
    }
}
