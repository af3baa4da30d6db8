using QuareVel.InstrumentManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change an <see cref="Instrument"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeInstrumentDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes an <see cref="Instrument"/>.
        /// </summary>
        // ######################################################################
        void ChangeInstrument(Instrument instrument);

        // ######################################################################
        /// <summary>
        /// This method changes an <see cref="Instrument"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeInstrumentAsync(Instrument instrument, CancellationToken cancellationToken);
    }
}
