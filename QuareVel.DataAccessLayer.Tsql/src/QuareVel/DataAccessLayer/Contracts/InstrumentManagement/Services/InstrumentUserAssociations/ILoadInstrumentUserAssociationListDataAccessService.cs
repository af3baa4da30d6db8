using System.Collections.Generic;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="InstrumentUserAssociation"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadInstrumentUserAssociationListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the user associations of the given instruments.
        /// </summary>
        // ######################################################################
        IEnumerable<InstrumentUserAssociation> LoadInstrumentUserAssociationsByInstrumentIds(IEnumerable<Guid> instrumentIds);

        // ######################################################################
        /// <summary>
        /// This method loads the user associations of the given instruments asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<InstrumentUserAssociation>> LoadInstrumentUserAssociationsByInstrumentIdsAsync(IEnumerable<Guid> instrumentIds, CancellationToken cancellationToken);
    }
}
