using System.Collections.Generic;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add <see cref="InstrumentUserAssociation"/>s.
    /// </summary>
    // ######################################################################
    public interface IAddInstrumentUserAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores new <see cref="InstrumentUserAssociation"/>s.
        /// </summary>
        // ######################################################################
        void AddInstrumentUserAssociations(IEnumerable<InstrumentUserAssociation> instrumentUserAssociations);

        // ######################################################################
        /// <summary>
        /// This method stores new <see cref="InstrumentUserAssociation"/>s asynchronously.
        /// </summary>
        // ######################################################################
        Task AddInstrumentUserAssociationsAsync(IEnumerable<InstrumentUserAssociation> instrumentUserAssociations, CancellationToken cancellationToken);
    }
}
