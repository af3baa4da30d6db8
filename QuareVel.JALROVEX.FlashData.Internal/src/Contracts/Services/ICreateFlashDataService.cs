using QuareVel.Infrastructure.Annotations;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services
{
    /// <summary>
    /// Describes a <see cref="ICreateFlashDataService"/> which creates a new <see cref="IFlashData"/> instance.
    /// </summary>
    internal interface ICreateFlashDataService
    {
        /// <summary>
        /// Creates a new <see cref="IFlashData"/> without any <see cref="IFlashDataRecord"/> instances.
        /// </summary>
        /// <returns>A new <see cref="IFlashData"/> without any <see cref="IFlashDataRecord"/> instances.</returns>
        [NotNull]
        IFlashData CreateEmptyFlashData();


        /// <summary>
        /// Creates a new <see cref="IFlashData"/> out of the given binary data.
        /// </summary>
        /// <param name="rawData">The binary data.</param>
        /// <returns>A new <see cref="IFlashData"/> out of the given binary data.</returns>
        [NotNull]
        IFlashData Create(byte[] rawData);
    }
}
