/*
 * Builds a new, empty FlashDataRecord each time Create is called and returns it only through the
 * IFlashDataRecord interface.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords
{
    internal class FlashDataRecordCreationService : ICreateFlashDataRecordService
    {
        public IFlashDataRecord Create()
        {
            return new FlashDataRecord();
        }
    }
}
