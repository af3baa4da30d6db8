using System;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Model
{
    /// <summary>
    /// A flash data record describes an instance of data as a list of <see cref="IFlashDataField"/> instances.
    /// </summary>
    internal interface IFlashDataRecord
    {
        ushort Sync { get; set; }
        ushort RecordIdentifier { get; set; }
        /// <summary>
        /// Compared with the actual content to set HasRecordSizeMismatch.
        /// </summary>
        ushort RecordSize { get; set; }
        ushort ObsoletionState { get; set; }
        /// <summary>
        /// Derived, read-only state; the setters above do not change it directly.
        /// </summary>
        bool IsValid { get; }
        Guid? PrimaryRecordId { get; set; }        
        Guid? ReferenceId { get; set; }
        Guid? UserId { get; set; }
        ushort? FirmwareVersion { get; set; }
        DateTime? CreationDate { get; set; }
        bool HasRecordSizeMismatch { get; set; }

        void AddField(IFlashDataField flashDataField);
        ushort[] GetUniqueFieldNumbers();
        /// <summary>
        /// Returns all fields carrying this number, possibly none.
        /// </summary>
        IEnumerable<IFlashDataField> Get(ushort uniqueFieldNumber);
        IEnumerable<IFlashDataField> GetAll();
    }
}
