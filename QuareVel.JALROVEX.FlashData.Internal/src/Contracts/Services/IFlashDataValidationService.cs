using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services
{
    /// <summary>
    /// Describes a service which analyzes the content of a <see cref="IFlashData"/> instance.
    /// </summary>
    internal interface IFlashDataValidationService
    {
        /// <summary>
        /// Returns nothing; findings must surface through the flash data or side effects.
        /// </summary>
        void Analyze([NotNull] IFlashData flashData);
    }
}
