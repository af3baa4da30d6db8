/*
 * Test-information base class that keeps all its flash-record data in one privately owned
 * TestDetailFlashRecord and forwards every IFlashDataRecord and IProvideTestRawData member to it.
 * Header properties, field lists, validity flags and raw test data are read from and written to
 * that record on each access, and none of them are stored again in this class. PatientId is the
 * one member with its own logic: it reads and writes ReferenceId, so both names share one stored
 * value and one data exchange column identifier. All forwarding members are virtual, so a subclass
 * can replace any single one without touching the rest.
 */
using System;
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation
{
    /// <summary>
    /// Base class for audiology test information that supports flash deserialization
    /// </summary>
    /// <remarks>This class uses an object composition approach that merges the <see cref="TestDetailFlashRecord"/> record to append functionality like flash record
    /// serialization and deserialization. Thus, the full data capacity of flash records can be used in conjunction with this class.</remarks>
    public abstract class AsagFlashRecordTestInformationBase : AsagTestInformationBase,
        IFlashDataRecord, IProvideTestRawData
    {
        /// <summary>
        /// PatientId uses the same column identifier as ReferenceId below, because both expose the
        /// same stored value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ReferenceId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public override Guid? PatientId
        {
            get => ReferenceId;
            set
            {
                // Nullable Guid equality treats null == null as equal, so assigning null to an
                // already empty id, or the same Guid again, returns without raising a change
                // notification.
                if (value == ReferenceId)
                {
                    return;
                }

                // The value goes through ReferenceId into the flash record, so PatientId has no
                // backing field of its own. Writing ReferenceId directly changes PatientId as well
                // but raises no notification for it.
                ReferenceId = value;
                // The property name is passed as a literal string, so renaming PatientId also
                // means changing this argument, or listeners keep waiting for the old name.
                OnPropertyChanged("PatientId");
            }
        }

        #region IFlashDataRecord implementation

        /// <summary>
        /// The record is created once per instance, and the readonly field means every forwarding
        /// member always targets this same object. ObsoletionState starts with all 16 bits set
        /// rather than 0, and stays that way until a caller or deserialization assigns a value.
        /// </summary>
        private readonly TestDetailFlashRecord _flashDataRecord = new TestDetailFlashRecord {ObsoletionState = 0xFFFF};

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FirmwareVersion,
            DataExchangeDataType = DataExchangeDataType.UInt16)]
        public virtual ushort? FirmwareVersion
        {
            get => _flashDataRecord.FirmwareVersion;
            set => _flashDataRecord.FirmwareVersion = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Sync, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public virtual ushort Sync
        {
            get => _flashDataRecord.Sync;
            set => _flashDataRecord.Sync = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.RecordIdentifier,
            DataExchangeDataType = DataExchangeDataType.UInt16)]
        public virtual ushort RecordIdentifier
        {
            get => _flashDataRecord.RecordIdentifier;
            set => _flashDataRecord.RecordIdentifier = value;
        }

        /// <summary>
        /// The property is named RecordSize but maps to the DataBlockLength column identifier.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.DataBlockLength, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public virtual ushort RecordSize
        {
            get => _flashDataRecord.RecordSize;
            set => _flashDataRecord.RecordSize = value;
        }

        /// <summary>
        /// The identifier is spelled ObsolationState in UniqueFieldNumber and has to be written
        /// that way here.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ObsolationState,
            DataExchangeDataType = DataExchangeDataType.UInt16)]
        public virtual ushort ObsoletionState
        {
            get => _flashDataRecord.ObsoletionState;
            set => _flashDataRecord.ObsoletionState = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PrimaryRecordId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid? PrimaryRecordId
        {
            get => _flashDataRecord.PrimaryRecordId;
            set => _flashDataRecord.PrimaryRecordId = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ReferenceId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid? ReferenceId
        {
            get => _flashDataRecord.ReferenceId;
            set => _flashDataRecord.ReferenceId = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public virtual Guid? UserId
        {
            get => _flashDataRecord.UserId;
            set => _flashDataRecord.UserId = value;
        }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.CreationDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public virtual DateTime? CreationDate
        {
            get => _flashDataRecord.CreationDate;
            set => _flashDataRecord.CreationDate = value;
        }

        /// <summary>
        /// Validity is computed entirely by the wrapped record, and this class offers no setter for
        /// it.
        /// </summary>
        public virtual bool IsValid => _flashDataRecord.IsValid;

        /// <summary>
        /// Unlike the header properties above, this flag has no DataExchangeColumn attribute.
        /// </summary>
        public virtual bool HasRecordSizeMismatch
        {
            get => _flashDataRecord.HasRecordSizeMismatch;
            set => _flashDataRecord.HasRecordSizeMismatch = value;
        }


        [DataExchangeColumn(Identifier = UniqueFieldNumber.SdkVersionNumber, DataExchangeDataType = DataExchangeDataType.String)]
        public virtual string SdkVersionNumber
        {
            get => _flashDataRecord.SdkVersionNumber;
            set => _flashDataRecord.SdkVersionNumber = value;
        }

        /// <summary>
        /// Fields added here go into the wrapped record, and GetUniqueFieldNumbers, Get and GetAll
        /// below read them back from that same record.
        /// </summary>
        public virtual void AddField(IFlashDataField flashDataField)
        {
            _flashDataRecord.AddField(flashDataField);
        }

        public virtual ushort[] GetUniqueFieldNumbers()
        {
            return _flashDataRecord.GetUniqueFieldNumbers();
        }

        public virtual IEnumerable<IFlashDataField> Get(ushort uniqueFieldNumber)
        {
            return _flashDataRecord.Get(uniqueFieldNumber);
        }

        public virtual IEnumerable<IFlashDataField> GetAll()
        {
            return _flashDataRecord.GetAll();
        }

        /// <summary>
        /// Returns whatever bytes the wrapped record produces, and this class adds nothing to them.
        /// </summary>
        public virtual byte[] GetRawData()
        {
            return _flashDataRecord.GetRawData();
        }

        #endregion

        #region IProvideTestRawData implementation

        /// <summary>
        /// None of the raw-test-data members has a DataExchangeColumn attribute, but they live in
        /// the same record as the header values above.
        /// </summary>
        public virtual byte[] TestRawData
        {
            get => _flashDataRecord.TestRawData;
            set => _flashDataRecord.TestRawData = value;
        }

        public virtual int? TestRawDataType
        {
            get => _flashDataRecord.TestRawDataType;
            set => _flashDataRecord.TestRawDataType = value;
        }

        public virtual Guid? TestRawDataSerializerId
        {
            get => _flashDataRecord.TestRawDataSerializerId;
            set => _flashDataRecord.TestRawDataSerializerId = value;
        }

        public virtual Guid? TestRawDataSerializerConfigurationId
        {
            get => _flashDataRecord.TestRawDataSerializerConfigurationId;
            set => _flashDataRecord.TestRawDataSerializerConfigurationId = value;
        }

        #endregion
    }
}
