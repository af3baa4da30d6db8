/*
 * Holds one flash data record in two parts. The header values are properties tagged with
 * DataExchangeColumn identifiers. Alongside them sit any number of field objects, grouped by their
 * UniqueFieldNumber. AddField appends into a dictionary of lists, and every getter reads that same
 * dictionary; all access to it goes through one lock object, so calls from different threads do
 * not interleave. GetAll and GetUniqueFieldNumbers hand out copies, Get returns the stored list
 * itself, and GetRawData concatenates the bytes of all fields.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.JALROVEX.Model.FlashData
{
    public class FlashDataRecord : IFlashDataRecord
    {
        #region Field for the different record fields
        /// <summary>
        /// Keyed by field number; each list keeps the fields that share a number in insertion
        /// order, so a repeated number adds to the list rather than overwriting the earlier field.
        /// </summary>
        private readonly Dictionary<ushort, List<IFlashDataField>> _flashDataFieldDictionary;
        #endregion

        #region Record header field properties

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Sync, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort Sync { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort RecordIdentifier { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.DataBlockLength, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort RecordSize { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ObsolationState, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort ObsoletionState { get; set; }

        /// <summary>
        /// The record counts as valid when any bit of the mask 0xF0 is set; for example 0x0010 and
        /// 0x00F0 are valid, while 0x000F and 0x0100 give zero after masking and are invalid.
        /// </summary>
        public bool IsValid => (ObsoletionState & 0xF0) != 0;

        [DataExchangeColumn(Identifier = UniqueFieldNumber.PrimaryRecordId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? PrimaryRecordId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ReferenceId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? ReferenceId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? UserId { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FirmwareVersion, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public ushort? FirmwareVersion { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.CreationDate, DataExchangeDataType = DataExchangeDataType.DateTime)]
        public DateTime? CreationDate { get; set; }

        public bool HasRecordSizeMismatch { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.SdkVersionNumber, DataExchangeDataType = DataExchangeDataType.String)]
        public string SdkVersionNumber { get; set; }

        #endregion

        /// <summary>
        /// Guards every read and write of the field dictionary in this class.
        /// </summary>
        private readonly object _fieldsLocker = new object();

        public FlashDataRecord()
        {
            _flashDataFieldDictionary = new Dictionary<ushort, List<IFlashDataField>>();
            HasRecordSizeMismatch = false;
        }

        public void AddField(IFlashDataField flashDataField)
        {
            // Null fields are dropped silently instead of throwing.
            if (flashDataField == null)
                return;

            lock (_fieldsLocker)
            {
                // Appends to the existing list for that number; otherwise a new one-element list
                // is created, so this method only ever puts non-null lists into the dictionary.
                if (_flashDataFieldDictionary.TryGetValue(flashDataField.UniqueFieldNumber, out List<IFlashDataField> flashDataFields) && flashDataFields != null)
                {
                    flashDataFields.Add(flashDataField);
                    return;
                }

                _flashDataFieldDictionary.Add(flashDataField.UniqueFieldNumber, new List<IFlashDataField>() { flashDataField });
            }
        }

        public ushort[] GetUniqueFieldNumbers()
        {
            ushort[] result;

            lock (_fieldsLocker)
                result = _flashDataFieldDictionary.Keys.ToArray();

            return result;
        }

        public IEnumerable<IFlashDataField> Get(ushort uniqueFieldNumber)
        {
            // Starts as an empty list, so an unknown number yields an empty sequence, never null.
            IEnumerable<IFlashDataField> result = new List<IFlashDataField>();

            lock (_fieldsLocker)
            {

                // When the number is found, the stored list itself is returned, not a copy, so
                // fields added later under the same number also appear in it.
                if (_flashDataFieldDictionary.TryGetValue(uniqueFieldNumber, out List<IFlashDataField> value))
                    result = value;
            }
            return result;
        }

        public IEnumerable<IFlashDataField> GetAll()
        {
            IEnumerable<IFlashDataField> result;

            // ToList materializes the flattened fields inside the lock, giving the caller a
            // snapshot that later AddField calls do not change.
            lock (_fieldsLocker)
                result = _flashDataFieldDictionary.SelectMany(f => f.Value).ToList();
            return result;
        }

        public byte[] GetRawData()
        {
            List<byte> rawData = new List<byte>();
            lock (_fieldsLocker)
            {
                // Bytes are appended key by key in dictionary enumeration order, and in insertion
                // order within each key. Fields with null or empty RawData add nothing; fields
                // holding [1,2], null and [3] yield [1,2,3].
                foreach (List<IFlashDataField> dataField in _flashDataFieldDictionary.Values)
                    if (dataField != null && dataField.Any())
                        foreach (IFlashDataField fieldData in dataField)
                            if ((fieldData?.RawData?.Any() ?? false))
                                rawData.AddRange(fieldData.RawData);
            }

            return rawData.ToArray();
        }

    }
}
