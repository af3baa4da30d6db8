using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QuareVel.JALROVEX.FlashData.Internal.Model.FieldConfiguration;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    /// <summary>
    /// Layout of patient fields sent to the device. Column OrderNumber values fix the serialization
    /// order, with counts written before the lists they describe.
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.PatientFieldSetupRecord)]
    [DebuggerDisplay("PatientConfig")]
    internal class DevicePatientConfiguration : FlashDataRecord
    {
        /// <summary>
        /// Maps a QuareVel.PatientManagement.Model.MedicalRecordTypes to its corresponding DeviceMrnFormatConfiguration value.
        /// </summary>
        private static readonly Dictionary<MedicalRecordTypes, DeviceMrnFormatConfiguration> MedicalRecordTypeToType1077Map =
            new Dictionary<MedicalRecordTypes, DeviceMrnFormatConfiguration>
            {
                { MedicalRecordTypes.MedicalResearchCouncilUnitedKingdom, DeviceMrnFormatConfiguration.PatientIdMrc },
                { MedicalRecordTypes.CprDk, DeviceMrnFormatConfiguration.PatientIdDenmark },
                { MedicalRecordTypes.Germany, DeviceMrnFormatConfiguration.PatientIdGermany },
                { MedicalRecordTypes.Turkey, DeviceMrnFormatConfiguration.PatientIdTurkey },
                { MedicalRecordTypes.QuareVel, DeviceMrnFormatConfiguration.PatientIdQuareVel }
            };

        /// <summary>
        /// Maps field number to its flag word. Keys and Values are read separately for ActiveFields
        /// and FieldConfiguration, so both arrays enumerate the same dictionary in matching order.
        /// </summary>
        private readonly Dictionary<ushort, ushort> _activePatientFields;
        /// <summary>
        /// Flat list of sort field pairs; ApplySortList always appends two entries at a time.
        /// </summary>
        private readonly List<ushort> _sortListFields;

        /// <summary>
        /// Gets the number of active patient property fields.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfPatientFields, DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 100L)]
        public ushort NumberOfActiveFields => System.Convert.ToUInt16(_activePatientFields.Count);

        /// <summary>
        /// Gets the active patient property fields.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PatientFieldList, DataExchangeDataType = DataExchangeDataType.UInt16Array, OrderNumber = 200L)]
        public ushort[] ActiveFields => _activePatientFields.Keys.ToArray();

        /// <summary>
        /// Gets the active patient property fields along with flags specifying its configuration options.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PatientConfigurationList, DataExchangeDataType = DataExchangeDataType.UInt16Array, OrderNumber = 300L)]
        public ushort[] FieldConfiguration => _activePatientFields.Values.ToArray();

        /// <summary>
        /// Count of pairs in the sort list, for example 6 entries give 3 sort lists. An odd count
        /// would round down.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.NumberOfSortLists, DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 400L)]
        public ushort NumberOfSortLists
        {
            get
            {
                return (_sortListFields != null) && _sortListFields.Any()
                    ? System.Convert.ToUInt16(System.Math.Floor((_sortListFields.Count / 2.0)))
                    : System.Convert.ToUInt16(0);
            }
        }

        /// <summary>
        /// Gets the active patient property fields that belong to sort lists. Items are in pairs.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.SortListConfiguration, DataExchangeDataType = DataExchangeDataType.UInt16Array, OrderNumber = 500L)]
        public ushort[] SortListConfiguration => _sortListFields.ToArray();

        /// <summary>
        /// Gets/sets the field number of user defined tracking role 1.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole1Number, DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 600L)]
        public ushort? TrackingRole1Number { get; set; }

        /// <summary>
        /// Gets/sets the field number of user defined tracking role 2.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole2Number, DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 700L)]
        public ushort? TrackingRole2Number { get; set; }

        /// <summary>
        /// Gets/sets the field number of user defined tracking role 3.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole3Number, DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 800L)]
        public ushort? TrackingRole3Number { get; set; }

        /// <summary>
        /// Gets/sets the field number of user defined tracking role 4.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole4Number, DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 900L)]
        public ushort? TrackingRole4Number { get; set; }

        /// <summary>
        /// Gets/sets the content for UDTK 1.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole1Description, DataExchangeDataType = DataExchangeDataType.String, OrderNumber = 1000L)]
        public string TrackingRole1Description { get; set; }

        /// <summary>
        /// Gets/sets the content for UDTK 2.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole2Description, DataExchangeDataType = DataExchangeDataType.String, OrderNumber = 1100L)]
        public string TrackingRole2Description { get; set; }

        /// <summary>
        /// Gets/sets the content for UDTK 3.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole3Description, DataExchangeDataType = DataExchangeDataType.String, OrderNumber = 1200L)]
        public string TrackingRole3Description { get; set; }

        /// <summary>
        /// Gets/sets the content for UDTK 4.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.TrackingRole4Description, DataExchangeDataType = DataExchangeDataType.String, OrderNumber = 1300L)]
        public string TrackingRole4Description { get; set; }

        /// <summary>
        /// Region code, written under the forced configuration region field number.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PatientChecksumRemainder, DataExchangeDataType = DataExchangeDataType.UInt16, OrderNumber = 1400L)]
        public ushort? ChecksumRegionCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration.DevicePatientConfiguration"/>
        /// class.
        /// </summary>
        public DevicePatientConfiguration()
        {
            // Primary record id is fixed to the patient field configuration block.
            PrimaryRecordId = Signatures.PatientFieldConfigBlockId;
            _activePatientFields = new Dictionary<ushort, ushort>();
            _sortListFields = new List<ushort>();
        }

        /// <summary>
        /// Adds a UniqueFieldNumber and FieldConfigurationEntity.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the UniqueFieldNumber is less than or equal to 0.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the FieldConfigurationEntity is null.
        /// </exception>
        public void Add(UniqueFieldNumbers ufn, [NotNull] FieldConfigurationEntity fieldConfiguration)
        {
            // Null checks run before the active check, so an inactive null entry still throws.
            if (fieldConfiguration == null)
            {
                throw new System.ArgumentNullException();
            }

            // Zero or negative field numbers are rejected; the value is then truncated to 16 bits.
            if ((int)ufn <= 0)
            {
                throw new System.ArgumentNullException(nameof(ufn));
            }

            var type = (ushort)ufn;

            // Inactive fields are never added, so they are missing from ActiveFields and leave the
            // count unchanged.
            if (!fieldConfiguration.IsActive)
            {
                return;
            }

            // Existing bits are kept, so flags from AddPatientIdFormat for the same field survive.
            if (!_activePatientFields.TryGetValue(type, out var deviceBits))
            {
                deviceBits = 0;
            }

            if (fieldConfiguration.IsInMandatoryGroup1)
            {
                // Mandatory groups 1 to 3 use bits 8, 9 and 10. For example, groups 1 and 3 give
                // 0x0500.
                deviceBits = (ushort)(deviceBits | 1 << 8);
            }

            if (fieldConfiguration.IsInMandatoryGroup2)
            {
                deviceBits = (ushort)(deviceBits | 1 << 9);
            }

            if (fieldConfiguration.IsInMandatoryGroup3)
            {
                deviceBits = (ushort)(deviceBits | 1 << 10);
            }

            _activePatientFields[type] = deviceBits;
        }

        /// <summary>
        /// Maps a QuareVel.PatientManagement.Model.MedicalRecordTypes value to its corresponding device (1077) bitmask
        /// representation, then adds it to the list of patient fields,
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the UniqueFieldNumber(UFN) is less than or equal to 0.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the FieldConfigurationEntity is null.
        /// </exception>
        public void AddPatientIdFormat(UniqueFieldNumbers ufn, [NotNull] ConfigurationEntity<MedicalRecordTypes> fieldConfiguration)
        {
            if (fieldConfiguration == null)
            {
                throw new System.ArgumentNullException();
            }

            if ((int)ufn <= 0)
            {
                throw new System.ArgumentNullException(nameof(ufn));
            }

            var type = (ushort)ufn;

            // Unlike Add, this does not check IsActive, so the field becomes active even if it was
            // not added before.
            if (!_activePatientFields.TryGetValue(type, out var deviceBits))
            {
                deviceBits = 0;
            }

            DeviceMrnFormatConfiguration deviceFormat;
            // Record types missing from the map add no format bits, but the field is still stored
            // with any bits it already had.
            if (MedicalRecordTypeToType1077Map.TryGetValue(fieldConfiguration.Value, out deviceFormat))
            {
                deviceBits |= (ushort)deviceFormat;
            }

            _activePatientFields[type] = deviceBits;
        }

        /// <summary>
        /// Adds a pair of sort list fields.
        /// </summary>
        public void ApplySortList([CanBeNull] ConfigurationEntity<string> fieldName1, [CanBeNull] ConfigurationEntity<string> fieldName2)
        {
            // Zero marks an empty slot and is also what an unparsable name resolves to.
            ushort field1 = 0;
            ushort field2 = 0;

            if (fieldName1 != null && !string.IsNullOrEmpty(fieldName1.Value))
            {
                field1 = (ushort)GetUniqueFieldNumber(fieldName1.Value);
            }

            if (fieldName2 != null && !string.IsNullOrEmpty(fieldName2.Value))
            {
                field2 = (ushort)GetUniqueFieldNumber(fieldName2.Value);
            }

            // Nothing is added when both fields are empty, which keeps pairs aligned.
            if (field1 > 0 || field2 > 0)
            {
                // When only the second field is set, it is moved to the first slot so a pair never
                // starts with zero.
                if (field1 == 0)
                {
                    _sortListFields.Add(field2);
                    _sortListFields.Add(field1);
                }
                else
                {
                    _sortListFields.Add(field1);
                    _sortListFields.Add(field2);
                }
            }
        }

        /// <summary>
        /// Get the UniqueFieldNumber of a patient property. The fieldName parameter is the the enum value with that UFN.
        /// </summary>
        public static UniqueFieldNumbers GetUniqueFieldNumber(string fieldName)
        {
            // Case-insensitive parse; on failure the default enum value is returned. Numeric
            // strings also parse.
            System.Enum.TryParse(fieldName, true, out UniqueFieldNumbers ufn);
            return ufn;
        }
    }
}
