using System;
using System.Collections.Generic;
using System.Linq;

using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model
{
    /// <summary>
    /// Parsed representation of instrument flash data
    /// </summary>
    internal class FlashData : IFlashData
    {
        /// <summary>
        /// Instrument record list
        /// </summary>
        private readonly List<IFlashDataRecord> _flashDataRecords;

        /// <summary>
        /// Raw data records by primary record id
        /// </summary>
        private readonly Dictionary<Guid, List<IFlashDataRecord>> _rawDataRecordsByPrimaryId;

        /// <summary>
        /// Raw data records by Unique Field Number
        /// </summary>
        private readonly Dictionary<ushort, List<IFlashDataRecord>> _rawDataRecordsByRecordIdentifier;

        /// <summary>
        /// The instrument raw data block
        /// </summary>
        private readonly byte[] _instrumentRawData;

        /// <summary>
        /// Instrument records
        /// </summary>
        public IEnumerable<IFlashDataRecord> FlashDataRecords { get => _flashDataRecords; }

        /// <summary>
        /// Constructor
        /// </summary>
        internal FlashData()
        {
            _flashDataRecords = new List<IFlashDataRecord>();
            _rawDataRecordsByPrimaryId = new Dictionary<Guid, List<IFlashDataRecord>>();
            _rawDataRecordsByRecordIdentifier = new Dictionary<ushort, List<IFlashDataRecord>>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rawData"></param>
        public FlashData(byte[] rawData) : this()
        {
            // The array is stored by reference and is not used by any member shown here.
            this._instrumentRawData = rawData;
        }

        /// <summary>
        /// Adds multiple flash data records
        /// </summary>
        /// <param name="flashDataRecords"></param>
        public void Add(IEnumerable<IFlashDataRecord> flashDataRecords)
        {
            foreach (var flashDataRecord in flashDataRecords)
            {
                // Null entries are skipped by the single record overload.
                Add(flashDataRecord);
            }
        }

        /// <summary>
        /// Adds the flash data record
        /// </summary>
        /// <param name="flashDataRecord"></param>
        public void Add(IFlashDataRecord flashDataRecord)
        {
            if (flashDataRecord == null)
            {
                return;
            }

            _flashDataRecords.Add(flashDataRecord);

            // Links the relation between records
            if (flashDataRecord.PrimaryRecordId != null && flashDataRecord.PrimaryRecordId != Guid.Empty)
            {
                var key = flashDataRecord.PrimaryRecordId.Value;
                if (!_rawDataRecordsByPrimaryId.ContainsKey(key))
                {
                    // Several records may share a key, so each index key maps to a list that keeps
                    // the order of insertion.
                    _rawDataRecordsByPrimaryId.Add(key, new List<IFlashDataRecord> { flashDataRecord });
                }
                else
                {
                    _rawDataRecordsByPrimaryId[key].Add(flashDataRecord);
                }
            }

            // Anonymous records are not stored in the hash since that id is zero
            if (flashDataRecord.RecordIdentifier != 0)
            {
                var key = flashDataRecord.RecordIdentifier;
                if (!_rawDataRecordsByRecordIdentifier.ContainsKey(key))
                {
                    _rawDataRecordsByRecordIdentifier.Add(key, new List<IFlashDataRecord> { flashDataRecord });
                }
                else
                {
                    _rawDataRecordsByRecordIdentifier[key].Add(flashDataRecord);
                }
            }
        }

        /// <summary>
        /// Gets instrument flash dataRecords by record identifier
        /// </summary>
        /// <param name="recordIdentifier">The record identifier of interest</param>
        public IEnumerable<IFlashDataRecord> Get(ushort recordIdentifier)
        {
            // An unknown identifier yields a new empty list rather than null; a known one returns
            // the stored list itself.
            return _rawDataRecordsByRecordIdentifier.ContainsKey(recordIdentifier) ? _rawDataRecordsByRecordIdentifier[recordIdentifier] ?? new List<IFlashDataRecord>() : new List<IFlashDataRecord>();
        }

        /// <summary>
        /// Gets unique record identifiers
        /// </summary>
        public IEnumerable<ushort> GelRecordIdentifiers()
        {
            // The keys are copied so that later calls to Add cannot disturb the caller's
            // enumeration.
            return _rawDataRecordsByRecordIdentifier.Keys.ToList();
        }
    }
}
