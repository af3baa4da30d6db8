using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check that an instrument code is unique.
    /// </summary>
    // ######################################################################
    public interface IProvideUniqueInstrumentCodeVerificationService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether the instrument code is not used by another instrument than <paramref name="instrumentId"/>.
        /// </summary>
        // ######################################################################
        bool IsInstrumentCodeUnique(string instrumentCode, Guid? instrumentId);

        // ######################################################################
        /// <summary>
        /// This method returns whether the instrument code is not used by another instrument than <paramref name="instrumentId"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsInstrumentCodeUniqueAsync(string instrumentCode, Guid? instrumentId, CancellationToken cancellationToken);
    }
}
