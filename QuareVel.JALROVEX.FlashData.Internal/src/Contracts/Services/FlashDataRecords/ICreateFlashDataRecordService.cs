using QuareVel.Infrastructure.Annotations;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords
{
    /// <summary>
    /// Describes a service which creates a new blank <see cref="IFlashDataRecord"/> instance
    /// </summary>
    internal interface ICreateFlashDataRecordService
    {
        /// <summary>
        /// Never returns null; the record carries no fields until some are added.
        /// </summary>
        [NotNull]
        IFlashDataRecord Create();
    }
}
