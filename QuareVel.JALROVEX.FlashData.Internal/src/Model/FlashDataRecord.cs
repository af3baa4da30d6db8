using System;
using System.Collections.Generic;
using System.Linq;

using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model
{
    /// <summary>
    /// Parsed instrument flash data record
    /// </summary>
    internal class FlashDataRecord : IFlashDataRecord
    {
        /// <summary>
        /// The record field record
        /// </summary>
        private readonly Dictionary<ushort, List<IFlashDataField>> _fields;

        /// <summary>
        /// All fields of this record
        /// </summary>
        public IEnumerable<IFlashDataField> FlashDataFields { get; protected set; }

        /// <summary>
        /// Record sync word
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Sync, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort Sync { get; set; }

        /// <summary>
        /// Record identifier
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort RecordIdentifier { get; set; }

        /// <summary>
        /// Record Size. Borked in Firmware 7556 and newer
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DataBlockLength, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort RecordSize { get; set; }

        /// <summary>
        /// Record obsoletion state
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ObsolationState, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort ObsoletionState { get; set; }

        /// <summary>
        /// Is the record valid
        /// </summary>
        public bool IsValid { get => (ObsoletionState & 0x00F0) != 0; }

        /// <summary>
        /// Primary key of this record
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PrimaryRecordId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? PrimaryRecordId { get; set; }

        /// <summary>
        /// Foreign key of this record
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ReferenceId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? ReferenceId { get; set; }

        /// <summary>
        /// UserId
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? UserId { get; set; }

        /// <summary>
        /// Firmware version
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FirmwareVersion, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? FirmwareVersion { get; set; }

        /// <summary>
        /// Creation date
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.CreationDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// If this is set, this record has a bug in its record size and should be accepted nevertheless
        /// No other checks should fail, though
        /// </summary>
        public bool HasRecordSizeMismatch { get; set; }

        /// <summary>
        /// Locker object
        /// </summary>
        private readonly object _fieldsLocker = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        public FlashDataRecord()
        {
            // Fields are grouped by UFN; one UFN may hold several fields, kept in the order they
            // were added.
            _fields = new Dictionary<ushort, List<IFlashDataField>>();
            HasRecordSizeMismatch = false;
        }

        /// <summary>
        /// Adds a Flash data field
        /// </summary>
        /// <param name="flashDataField"></param>
        public void AddField(IFlashDataField flashDataField)
        {
            if (flashDataField == null)
            {
                return;
            }

            // Every access to _fields takes this lock, so fields can be added from one thread
            // while others read.
            lock (this._fieldsLocker)
            {
                if (_fields.ContainsKey(flashDataField.UniqueFieldNumber))
                {
                    _fields[flashDataField.UniqueFieldNumber].Add(flashDataField);
                }
                else
                {
                    _fields.Add(flashDataField.UniqueFieldNumber, new List<IFlashDataField> { flashDataField });
                }
            }
        }

        /// <summary>
        /// List all unique field numbers (Ufn)
        /// </summary>
        /// <returns></returns>
        public ushort[] GetUniqueFieldNumbers()
        {
            ushort[] fieldNumbers;

            lock (this._fieldsLocker)
            {
                // The keys are copied under the lock so the caller gets a snapshot.
                fieldNumbers = this._fields.Keys.ToArray();
            }

            return fieldNumbers;
        }

        /// <summary>
        /// Gets a field for the provided UniqueFieldNumber (Ufn)
        /// </summary>
        /// <param name="uniqueFieldNumber"></param>
        /// <returns></returns>
        public IEnumerable<IFlashDataField> Get(ushort uniqueFieldNumber)
        {
            IEnumerable<IFlashDataField> flashDataFields = new List<IFlashDataField>();

            lock (this._fieldsLocker)
            {
                if (_fields.ContainsKey(uniqueFieldNumber))
                {
                    // The live list is returned, so a later AddField with the same UFN can change
                    // it outside the lock.
                    flashDataFields = _fields[uniqueFieldNumber];
                }
            }

            return flashDataFields;
        }

        /// <summary>
        /// Gets all fields
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IFlashDataField> GetAll()
        {
            IEnumerable<IFlashDataField> flashDataFields;

            lock (this._fieldsLocker)
            {
                // SelectMany flattens every UFN group into one list, made under the lock so the
                // result is a snapshot.
                flashDataFields = this._fields?.SelectMany(f => f.Value)?.ToList();
            }

            return flashDataFields;
        }

        /// <summary>
        /// <see cref="System.Object.ToString()"/>
        /// </summary>
        public override string ToString()
        {
            // The count is of distinct UFNs, not of fields, since a UFN with several fields counts
            // once.
            return String.Format("Record 0x{0:X4} Fields {1}", this.RecordIdentifier, this._fields.Count);
        }
    }
}
