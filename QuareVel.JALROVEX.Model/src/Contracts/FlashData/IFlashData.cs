/*
 * Holds flash data records: Add takes one record or many, Get returns the records for a ushort
 * identifier like IFlashDataRecord.RecordIdentifier, and GetRecordIdentifiers lists identifiers.
 */
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Model.Contracts.FlashData
{
    public interface IFlashData
    {
        IEnumerable<IFlashDataRecord> FlashDataRecords { get; }

        void Add(IEnumerable<IFlashDataRecord> flashDataRecords);
        void Add(IFlashDataRecord flashDataRecord);

        IEnumerable<IFlashDataRecord> Get(ushort recordIdentifier);
        IEnumerable<ushort> GetRecordIdentifiers();
    }
}
