using QuareVel.InstrumentManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add an <see cref="Instrument"/>.
    /// </summary>
    // ######################################################################
    public interface IAddInstrumentDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="Instrument"/>.
        /// </summary>
        // ######################################################################
        void AddInstrument(Instrument instrument);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="Instrument"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddInstrumentAsync(Instrument instrument, CancellationToken cancellationToken);
    }
}
