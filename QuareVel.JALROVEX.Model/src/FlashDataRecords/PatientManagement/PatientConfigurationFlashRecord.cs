/*
 * Builds the patient field setup record for the flash data path. Callers register patient fields
 * one at a time, and each field number maps to a 16-bit flag word kept in one shared dictionary.
 * Add ORs mandatory group flags into a field's word, and AddPatientIdFormat ORs a patient ID
 * format flag into it. Both merge into any existing word, so the two methods can be called in
 * either order and repeated without losing earlier flags. The exported count, field list and
 * configuration list are all read from that dictionary. Sort lists, tracking roles, the checksum
 * code and the custom ID format string are plain settable columns.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using QuareVel.JALROVEX.Model.Common;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.PatientManagement;
using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement
{
    [DebuggerDisplay("PatientConfig")]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord,Identifier = FlashDataRecordIdentifier.PatientFieldSetupRecord)]
    public class PatientConfigurationFlashRecord : FlashDataRecord
    {
        /// <summary>
        /// The dictionary has to exist before Add or AddPatientIdFormat runs, since both index it
        /// without a null check.
        /// </summary>
        public PatientConfigurationFlashRecord() : base()
        {
            PrimaryRecordId = QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.PatientFieldConfigBlockId;
            _activePatientFields = new Dictionary<ushort, ushort>();
        }
        #region export properties

        /// <summary>
        /// Counts registered fields; for example, after fields 12 and 40 are added it gives 2.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.NumberOfPatientFields,
            DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber=100)]
        public ushort NumberOfActiveFields => Convert.ToUInt16(_activePatientFields?.Count ?? 0);

        /// <summary>
        /// Keys and Values of a Dictionary enumerate in the same order, so entry i here pairs with
        /// entry i of FieldConfiguration.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PatientFieldList,
            DataExchangeDataType = DataExchangeDataType.UInt16Array, OrderNumber=200)]
        public ushort[] ActiveFields => _activePatientFields?.Keys.ToArray() ?? new ushort[0];

        /// <summary>
        /// Flag words for the fields in ActiveFields, position by position.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PatientConfigurationList,
            DataExchangeDataType = DataExchangeDataType.UInt16Array, OrderNumber=300)]
        public ushort[] FieldConfiguration => _activePatientFields?.Values.ToArray() ?? new ushort[0];
        
        /// <summary>
        /// Gives 0 while no sort list array has been set.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.NumberOfSortLists,
            DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber=400)]
        public ushort NumberOfSortLists => Convert.ToUInt16(_sortListFields?.Length ?? 0);

        /// <summary>
        /// The getter returns a copy, so changing the result does not touch the stored list, but
        /// the setter keeps the caller's array itself; a null value makes the getter return an
        /// empty array.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.SortListConfiguration,
            DataExchangeDataType = DataExchangeDataType.UInt16Array, OrderNumber = 500)]
        public ushort[] SortListConfiguration { get => _sortListFields?.ToArray()??new ushort[0]; set =>_sortListFields = value; }

        /// <summary>
        /// Four numbered tracking role slots, each nullable; the four descriptions below use the
        /// same numbering.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole1Number,
            DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 600)]
        public ushort? TrackingRole1Number { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole2Number, 
            DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber=700)]
        public ushort? TrackingRole2Number { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole3Number,
            DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber=800)]
        public ushort? TrackingRole3Number { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole4Number,
            DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber=900)]
        public ushort? TrackingRole4Number { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole1Description,
            DataExchangeDataType = DataExchangeDataType.String, OrderNumber = 1000)]
        public string TrackingRole1Description { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole2Description, 
            DataExchangeDataType = DataExchangeDataType.String, OrderNumber=1100)]
        public string TrackingRole2Description { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole3Description,
            DataExchangeDataType = DataExchangeDataType.String, OrderNumber=1200)]
        public string TrackingRole3Description { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole4Description,
            DataExchangeDataType = DataExchangeDataType.String, OrderNumber=1300)]
        public string TrackingRole4Description { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PatientChecksumRemainder,
            DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 1400)]
        public ushort? ChecksumRegionCode { set; get; }

        /// <summary>
        /// Carried apart from the CustomizableFormat flag that AddPatientIdFormat can OR into a
        /// field's word.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.PatientIdCustomFormatString,
            DataExchangeDataType = DataExchangeDataType.String, OrderNumber = 1500)]
        public string PatientIdCustomFormatString { set; get;  }

        #endregion

        #region field
        /// <summary>
        /// Key is the field number, value the OR of every flag added for it; the reference is
        /// readonly but entries are added and overwritten.
        /// </summary>
        private readonly Dictionary<ushort, ushort> _activePatientFields;
        /// <summary>
        /// Null until SortListConfiguration is set.
        /// </summary>
        private ushort[] _sortListFields;
        #endregion

        #region methods
        public void Add(UniqueFieldNumber ufn, FieldConfigurationEntity fieldConfiguration)
        {
            // Thrown without a parameter name.
            if (fieldConfiguration == null)
                throw new ArgumentNullException();

            // A ushort is never negative, so this rejects only a field number that casts to 0.
            if ((ushort)ufn <= 0)
                throw new ArgumentNullException(nameof(ufn));

            ushort field = (ushort) ufn;

            // An inactive field is neither added nor changed; an entry made earlier stays as it
            // was.
            if (!fieldConfiguration.IsActive)
                return;

            // Starting from the stored word keeps flags set by earlier calls; flags are only ever
            // added here, never cleared.
            if (!_activePatientFields.TryGetValue(field, out var fieldConfig))
                fieldConfig = 0;

            if (fieldConfiguration.IsInMandatoryGroup1)
                fieldConfig |= (ushort)DeviceMandatoryGroupConfiguration.MandatoryGroup1;

            if (fieldConfiguration.IsInMandatoryGroup2)
                fieldConfig |= (ushort)DeviceMandatoryGroupConfiguration.MandatoryGroup2;

            if (fieldConfiguration.IsInMandatoryGroup3)
                fieldConfig |= (ushort)DeviceMandatoryGroupConfiguration.MandatoryGroup3;

            // Inserts a new entry or overwrites the old word with the merged one.
            _activePatientFields[field] = fieldConfig;
        }

        /// <summary>
        /// Medical record types missing from this map add no format flag.
        /// </summary>
        private static readonly Dictionary<MedicalRecordTypes, DeviceFieldFormatConfiguration> MedicalRecordTypeToType1077Map = new Dictionary<MedicalRecordTypes, DeviceFieldFormatConfiguration>
            {
                {MedicalRecordTypes.MedicalResearchCouncilUnitedKingdom,DeviceFieldFormatConfiguration.PatientIdMrc},
                {MedicalRecordTypes.CprDk,DeviceFieldFormatConfiguration.PatientIdDenmark},
                {MedicalRecordTypes.Germany,DeviceFieldFormatConfiguration.PatientIdGermany},
                {MedicalRecordTypes.Turkey,DeviceFieldFormatConfiguration.PatientIdTurkey},
                {MedicalRecordTypes.QuareVel,DeviceFieldFormatConfiguration.PatientIdQuareVel},
                {MedicalRecordTypes.Georgia,DeviceFieldFormatConfiguration.PatientIdGeorgia},
                {MedicalRecordTypes.CustomizableFormat,DeviceFieldFormatConfiguration.CustomizableFormat},
            };

        /// <summary>
        /// Unlike Add, this registers the field even when the type has no mapping, storing its
        /// existing word or 0.
        /// </summary>
        public void AddPatientIdFormat(UniqueFieldNumber ufn, MedicalRecordTypes medicalRecordNumberType)
        {
            if ((ushort)ufn <= 0)
                throw new ArgumentNullException(nameof(ufn));

            var field = (ushort)ufn;

            if (!_activePatientFields.TryGetValue(field, out var flagValue))
                flagValue = 0;

            // For an unmapped type flagValue stays as read, so the stored word does not change.
            if (MedicalRecordTypeToType1077Map?.TryGetValue(medicalRecordNumberType, out var fieldFormatConfig) ?? false)
                flagValue |= (ushort)fieldFormatConfig;

            _activePatientFields[field] = flagValue;
        }
        #endregion
    }
}
