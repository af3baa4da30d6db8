using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords;
using QuareVel.JALROVEX.FlashData.Internal.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Services.FlashDataRecords
{
    /// <summary>
    /// Service to create instances of the <see cref="IFlashDataRecord"/> interface.
    /// </summary>
    internal class FlashDataRecordCreationService : ICreateFlashDataRecordService
    {
        /// <summary>
        /// Creates a new <see cref="IFlashDataRecord"/> instance.
        /// </summary>
        public IFlashDataRecord Create()
        {
            // Every call returns a fresh, empty record with no fields, so callers never share
            // field storage between records.
            return new FlashDataRecord();
        }
    }
}
