using System.Collections.Generic;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Model
{
    /// <summary>
    /// Describes a container which stores <see cref="IFlashDataRecord"/> instances.
    /// </summary>
    /// <remarks>
    /// This interface is used to store all instances of the flash data structure:<br/>
    ///  - Clinical data<br/>
    ///  - Configuration/License information<br/>
    ///  - Statistical/Diagnostic data<br/>
    /// </remarks>
    internal interface IFlashData
    {
        IEnumerable<IFlashDataRecord> FlashDataRecords { get; }


        /// <summary>
        /// Records with the same identifier can coexist; Get returns them all.
        /// </summary>
        void Add(IEnumerable<IFlashDataRecord> flashDataRecords);
        void Add(IFlashDataRecord flashDataRecord);

        IEnumerable<IFlashDataRecord> Get(ushort recordIdentifier);
        /// <summary>
        /// Lists the distinct record identifiers present.
        /// </summary>
        IEnumerable<ushort> GelRecordIdentifiers();
    }
}
