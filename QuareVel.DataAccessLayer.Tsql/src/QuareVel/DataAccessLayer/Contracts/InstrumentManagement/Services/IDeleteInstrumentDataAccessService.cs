using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete an instrument.
    /// </summary>
    // ######################################################################
    public interface IDeleteInstrumentDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes the instrument with the given ID.
        /// </summary>
        // ######################################################################
        void DeleteInstrument(Guid instrumentId);

        // ######################################################################
        /// <summary>
        /// This method deletes the instrument with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteInstrumentAsync(Guid instrumentId, CancellationToken cancellationToken);
    }
}
