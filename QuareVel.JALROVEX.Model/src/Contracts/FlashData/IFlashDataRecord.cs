/*
 * Flash data record contract: ushort header values for sync, identifier, size and obsoletion
 * state, optional ids and metadata, and fields added through AddField and looked up by unique
 * field number.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Model.Contracts.FlashData
{
    public interface IFlashDataRecord
    {
        ushort Sync { get; set; }
        ushort RecordIdentifier { get; set; }
        ushort RecordSize { get; set; }
        ushort ObsoletionState { get; set; }
        bool IsValid { get; }
        Guid? PrimaryRecordId { get; set; }
        Guid? ReferenceId { get; set; }
        Guid? UserId { get; set; }
        ushort? FirmwareVersion { get; set; }
        DateTime? CreationDate { get; set; }
        bool HasRecordSizeMismatch { get; set; }
        string SdkVersionNumber { get; set; }
        void AddField(IFlashDataField flashDataField);
        ushort[] GetUniqueFieldNumbers();
        /// <summary>
        /// Returns an enumerable, so one field number can yield several fields.
        /// </summary>
        IEnumerable<IFlashDataField> Get(ushort uniqueFieldNumber);
        IEnumerable<IFlashDataField> GetAll();
        byte[] GetRawData();
    }
}
