using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.JALROVEX.FlashData.Internal.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords
{
    /// <summary>
    /// Describes a service which validates a <see cref="IFlashDataRecord"/> instance.
    /// </summary>
    internal interface IValidateFlashDataRecordService
    {
        /// <summary>
        /// Result is a flag set, so several problems can be reported for one record at once.
        /// </summary>
        FlashDataRecordValidationResult Validate([NotNull] IFlashDataRecord flashDataRecord);
    }
}
