using System.Collections.Generic;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Dto.InstrumentManagement;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="Instrument"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadInstrumentListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the instruments that match the filter, or all instruments without a filter.
        /// </summary>
        // ######################################################################
        IEnumerable<Instrument> LoadInstruments(DtoInstrumentLoadFilter? dtoInstrumentLoadFilter);

        // ######################################################################
        /// <summary>
        /// This method loads the instruments that match the filter, or all instruments without a filter asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<Instrument>> LoadInstrumentsAsync(DtoInstrumentLoadFilter? dtoInstrumentLoadFilter, CancellationToken cancellationToken);
    }
}
