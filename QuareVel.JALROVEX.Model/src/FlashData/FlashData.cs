/*
 * Keeps every non-null record in the order it was added and, for records with a non-zero
 * identifier, also in a per-identifier list. FlashDataRecords therefore returns all records, while
 * Get and GetRecordIdentifiers see only the indexed ones. Both collections are filled only through
 * Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.Contracts.FlashData;

namespace QuareVel.JALROVEX.Model.FlashData
{
    /// <summary>
    /// Parsed representation of instrument flash data: its records, indexed by record identifier.
    /// </summary>
    public class FlashData : IFlashData
    {
        private readonly List<IFlashDataRecord> _flashDataRecords = new List<IFlashDataRecord>();
        /// <summary>
        /// Several records may share an identifier, and each list keeps them in the order they were
        /// added.
        /// </summary>
        private readonly Dictionary<ushort, List<IFlashDataRecord>> _flashDataRecordsByRecordIdentifier = new Dictionary<ushort, List<IFlashDataRecord>>();

        public FlashData()
        {
        }

        public FlashData(byte[] rawData) : this()
        {
            RawData = rawData;
        }

        /// <summary>
        /// The raw data the records were read from.
        /// </summary>
        public byte[] RawData { get; }

        public IEnumerable<IFlashDataRecord> FlashDataRecords => _flashDataRecords;

        public void Add(IEnumerable<IFlashDataRecord> flashDataRecords)
        {
            foreach (var flashDataRecord in flashDataRecords)
                Add(flashDataRecord);
        }

        public void Add(IFlashDataRecord flashDataRecord)
        {
            // Null records are dropped silently, so a sequence that contains nulls still adds the
            // rest.
            if (flashDataRecord == null)
                return;

            _flashDataRecords.Add(flashDataRecord);

            // Anonymous records (identifier 0) are not indexed.
            if (flashDataRecord.RecordIdentifier == 0)
                return;

            if (!_flashDataRecordsByRecordIdentifier.TryGetValue(flashDataRecord.RecordIdentifier, out var records))
                _flashDataRecordsByRecordIdentifier[flashDataRecord.RecordIdentifier] = records = new List<IFlashDataRecord>();
            records.Add(flashDataRecord);
        }

        /// <summary>
        /// An unknown identifier, including 0, yields a new empty list rather than null; a known
        /// one returns the stored list itself.
        /// </summary>
        public IEnumerable<IFlashDataRecord> Get(ushort recordIdentifier) =>
            _flashDataRecordsByRecordIdentifier.TryGetValue(recordIdentifier, out var records) ? records : new List<IFlashDataRecord>();

        public IEnumerable<ushort> GetRecordIdentifiers() => _flashDataRecordsByRecordIdentifier.Keys.ToList();
    }
}
