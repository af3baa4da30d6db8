/*
 * Describes the instrument configuration block as a flash data record registered under identifier
 * 41056. Each property's DataExchangeColumn attribute binds it to a unique field number and a
 * declared data type. Every scalar column except AlgoEnableQrResult is nullable, so a value that
 * was never set stays null rather than reading as zero. The constructor points the primary record
 * id at the configuration block. Several field numbers also appear in
 * DeviceInformationFlashRecord, where they map to properties with different names or types.
 */
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement
{
    /// <summary>
    /// Identifier 41056 is passed positionally here, whereas the comment and information records
    /// pass it through the named Identifier property. DebuggerDisplay shows only the fixed label,
    /// with no field values.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, (ushort)41056)]
    [DebuggerDisplay("InstrumentConfiguration")]
	public class DeviceConfigurationFlashRecord : FlashDataRecord
	{
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PowerTimeout, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? PowerTimeout { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.DisplayTimeout, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? DisplayTimeout { get; set; }

        /// <summary>
        /// The same InstrumentName field number is exposed by DeviceInformationFlashRecord as Name.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentName, DataExchangeDataType = DataExchangeDataType.String)]
        public string InstrumentName { get; set; }

        /// <summary>
        /// DeviceInformationFlashRecord maps the same InstrumentSiteId field, also as Guid?, so
        /// both records carry the site under one field number.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentSiteId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? SiteId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentSiteName, DataExchangeDataType = DataExchangeDataType.String)]
        public string SiteName { get; set; }

        /// <summary>
        /// DeviceInformationFlashRecord holds InstrumentIsTracking as UInt32?, while this record
        /// holds it as Int32?; both sit on a column declared Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentIsTracking, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? IsPathTrackWirelessDevice { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentTrackingSystem, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? TrackingSystem { get; set; }

        /// <summary>
        /// Each element is a UInt16, so it holds 0 to 65535, even though the column is declared
        /// Int32Array.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ConfigPredefinedLanguages, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public UInt16[] PredefinedLanguages { get; set; }

        /// <summary>
        /// An enum property on an Int32 column. The nullable wrapper lets an unset frequency stay
        /// null instead of taking the enum's zero value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MainsFrequencyConfiguration, DataExchangeDataType = DataExchangeDataType.Int32)]
        public InstrumentMainsFrequencyConfiguration? MainsFrequencyConfiguration { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_LASTBEST_RESULT_RULE, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16? TestResultAggregation { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ToDoListRemoveRule, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16? ToDoListRemovalRule { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_QABR_IMP_HEAD_POS, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? QAbrMarkerPosition { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_QABR_IMP_LIMITS, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public Int32[] QAbrImpedanceLimit { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_DISABLE_CARTOON, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? CartoonMode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_SAVE_INCOMPLETE, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? SaveIncomplete { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_NAME_ORDER, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? NameOrder { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_2_PATCONFIGS, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? MultiplePatientConfig { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_AMONYMOUS, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? AnonymousPatient { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_LANGUAGE, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? EPROMLanguageCode { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_CAL_GUI, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? CalibrationGui { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_SM_MODULELIST, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? EPROMModuleList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_ALLOW_SESSION, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? OpenSessionConcept { get; set; }

        /// <summary>
        /// The same ApplicationHostInformationBlob field is exposed by DeviceInformationFlashRecord
        /// as ConfigurationSource; both sides are raw byte arrays.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ApplicationHostInformationBlob, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public byte[] ApplicationHostInformation { get; set; }

        /// <summary>
        /// PadToEvenLength is set on this column and on no other column in the class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_QR_FORMAT, DataExchangeDataType = DataExchangeDataType.String, PadToEvenLength = true)]
        public string QrCodeFormatString { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_EEPROM_BAR_FORMAT, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public byte[] BarCodeFormat { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_QR_ENABLE, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? QrCodeEnabled { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_BAR_ENABLE, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? BarCodeEnabled { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_USR_BLOCK_MINUTES, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? UserAccountLockingMinutes { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_USR_BLOCK_ATTEMPTS, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? UserAccountLockingAttempts { get; set; }

        /// <summary>
        /// This is the only non-nullable scalar in the class, so it holds 0 rather than null when
        /// never assigned.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoEnableQrResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public UInt16 AlgoEnableQrResult { get; set; }
          
        /// <summary>
        /// Every new instance starts with PrimaryRecordId set to InstrumentConfigBlockId, so
        /// callers need not set it. DeviceInformationFlashRecord starts at Guid.Empty instead.
        /// </summary>
        public DeviceConfigurationFlashRecord() : base()
          {
            this.PrimaryRecordId = AudiologyTestManagement.Model.TestTypeSignatures.InstrumentConfigBlockId;
          }
    }
}
