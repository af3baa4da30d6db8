/*
 * Holds one record of ABR Jewett and ECochG marker data as properties whose attributes map each
 * one to a numbered data-exchange field of the record type named on the class. The identity, date,
 * firmware and validity-flag properties write a backing field and then raise a change notification
 * by name. The sixteen trace labels and five marker value lists are auto-properties that raise no
 * notification. The linked AbrQuickTestInformation carries no column attribute. The static
 * EntitySignature is handed back unchanged by DataExchangeEntitySignature, so every instance
 * reports the same value.
 */
using System;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.AudiologyTestManagement.Model.Abr
{
    /// <summary>
    /// The record identifier ties this class to one flash data record type. Each property below
    /// that carries a DataExchangeColumn attribute is matched to a field of that record by its
    /// unique field number, not by its property name.
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.AbrJewettRecord)]
    public class AbrQuickJewettMarker : ObservableEntity, IProvideAdditionalTestDetailData
    {
        /// <summary>
        /// Each backing field is written only by its matching property setter, which then raises a
        /// notification for that property alone.
        /// </summary>
        private Guid _id;
        private Guid _referenceId;
        private DateTime? _creationDate;
        private Guid? _userAccountId;
        private int? _firmwareVersion;
        /// <summary>
        /// The flag arrays are stored by reference: the setters neither copy nor check length.
        /// Changing an element in place therefore raises no notification, so assign a new array
        /// when a change must be seen.
        /// </summary>
        private byte[] _jewett1ValidFlags;
        private byte[] _jewett2ValidFlags;
        private byte[] _jewett3ValidFlags;
        private byte[] _jewettSn10ValidFlags;
        private byte[] _ecochgValidFlags;
        /// <summary>
        /// Created and Modified are non-nullable, unlike CreationDate, so an entity whose values
        /// were never set holds DateTime.MinValue in them rather than null.
        /// </summary>
        private DateTime _created;
        private DateTime _modified;

        private AbrQuickTestInformation _abrQuickTestInformation;

        #region DataBase Columns
        /// <summary>
        /// The setter raises the notification without comparing old and new values, so assigning
        /// the same Guid again still notifies listeners. The string passed to OnPropertyChanged
        /// must equal the property name, so renaming the property means updating the literal too.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReferenceId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid ReferenceId
        {
            get { return _referenceId; }
            set
            {
                _referenceId = value;
                OnPropertyChanged("ReferenceId");
            }
        }


        /// <summary>
        /// Nullable, so a record with no creation date keeps null here. This field is kept apart
        /// from the non-nullable Created column further down.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.CreationDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public virtual DateTime? CreationDate
        {
            get { return _creationDate; }
            set
            {
                _creationDate = value;
                OnPropertyChanged("CreationDate");
            }
        }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid? UserAccountId
        {
            get { return _userAccountId; }
            set
            {
                _userAccountId = value;
                OnPropertyChanged("UserAccountId");
            }
        }

        /// <summary>
        /// Exchanged as Int32; null means no firmware version was recorded for this record.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FirmwareVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                _firmwareVersion = value;
                OnPropertyChanged("FirmwareVersion");
            }
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewett1ValidFlags, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Jewett1ValidFlags
        {
            get { return _jewett1ValidFlags; }
            set { _jewett1ValidFlags = value; OnPropertyChanged("Jewett1ValidFlags"); }
        }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewett2ValidFlags, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Jewett2ValidFlags
        {
            get { return _jewett2ValidFlags; }
            set { _jewett2ValidFlags = value; OnPropertyChanged("Jewett2ValidFlags"); }
        }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewett3ValidFlags, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Jewett3ValidFlags
        {
            get { return _jewett3ValidFlags; }
            set { _jewett3ValidFlags = value; OnPropertyChanged("Jewett3ValidFlags"); }
        }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewettSn10ValidFlags, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] JewettSn10ValidFlags
        {
            get { return _jewettSn10ValidFlags; }
            set { _jewettSn10ValidFlags = value; OnPropertyChanged("JewettSn10ValidFlags"); }
        }

        /// <summary>
        /// The ECochG flags use the ECochGMarkersValidFlags field number, not an AbrQuick one, but
        /// they are handled exactly like the four Jewett flag arrays above.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGMarkersValidFlags, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] EcochgValidFlags
        {
            get { return _ecochgValidFlags; }
            set { _ecochgValidFlags = value; OnPropertyChanged("EcochgValidFlags"); }
        }

        /// <summary>
        /// The sixteen trace labels map to AbrWaveLabel1 through AbrWaveLabel16 as ASCII strings.
        /// Because they are auto-properties, changing only a label raises no PropertyChanged event.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel1, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel1 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel2, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel2 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel3, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel3 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel4, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel4 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel5, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel5 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel6, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel6 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel7, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel7 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel8, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel8 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel9, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel9 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel10, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel10 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel11, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel11 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel12, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel12 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel13, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel13 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel14, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel14 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel15, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel15 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveLabel16, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public virtual string AbrTraceLabel16 { get; set; }

        /// <summary>
        /// No Identifier or data type is given here, so the mapping of Created and Modified rests
        /// on whatever the attribute supplies when those are left unset, rather than on a unique
        /// field number.
        /// </summary>
        [DataExchangeColumn]
        public virtual DateTime Created
        {
            get { return _created; }
            set { _created = value; OnPropertyChanged("Created"); }
        }

        [DataExchangeColumn]
        public virtual DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; OnPropertyChanged("Modified"); }
        }



        /// <summary>
        /// Links this marker record to its test information object. Although it sits in the
        /// DataBase Columns region, it has no DataExchangeColumn attribute; its setter notifies
        /// like the other backed properties.
        /// </summary>
        public virtual AbrQuickTestInformation AbrQuickTestInformation
        {
            get { return _abrQuickTestInformation; }
            set
            {
                _abrQuickTestInformation = value;
                OnPropertyChanged("AbrQuickTestInformation");
            }
        }

        #endregion


        #region Additional Column Members

        /// <summary>
        /// The value lists are declared as Int16Array fields while held as int arrays here. Names
        /// and field numbers are offset: Jewett1ValueList maps to AbrQuickJewett1Values,
        /// Jewett3ValueList to AbrQuickJewett2Values, and Jewett5ValueList to
        /// AbrQuickJewett3Values. When tracing a column, follow the attribute rather than the
        /// property name.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewett1Values, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] Jewett1ValueList { get; set; }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewett2Values, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] Jewett3ValueList { get; set; }


        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewett3Values, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] Jewett5ValueList { get; set; }


        /// <summary>
        /// Maps to the AbrQuickJewettSn10 field; its validity flags live in JewettSn10ValidFlags
        /// under AbrQuickJewettSn10ValidFlags.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickJewettSn10, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] JewettSn10ValueList { get; set; }

        /// <summary>
        /// ECochG marker positions use the ECochGMarkersPos field and, like the Jewett lists, are
        /// auto-properties that raise no notification when replaced.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGMarkersPos, DataExchangeDataType = DataExchangeDataType.Int16Array)]
        public virtual int[] EcochgMarkerValueList { get; set; }

        /// <summary>
        ///     An Entity Signature is a unique number used to identify Entity records in the database.
        /// </summary>
        public static readonly Guid EntitySignature = new Guid(0xAFA4E05D, 0xEC98, 0x4CCA, 0xB6, 0x77, 0x53, 0x5F, 0xC2, 0xB4,
            0x0D, 0xB1);

        /// <summary>
        ///     Returns the entity signature of this entity
        /// </summary>
        public virtual Guid DataExchangeEntitySignature
        {
            // Returns the shared static value, so every instance reports the same signature
            // regardless of its Id or contents.
            get { return EntitySignature; }
        }

        #endregion

    }

}
