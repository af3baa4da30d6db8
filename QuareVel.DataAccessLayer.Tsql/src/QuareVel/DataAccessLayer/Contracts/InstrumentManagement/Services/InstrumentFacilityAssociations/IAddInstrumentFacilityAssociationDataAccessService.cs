using System.Collections.Generic;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add <see cref="InstrumentFacilityAssociation"/>s.
    /// </summary>
    // ######################################################################
    public interface IAddInstrumentFacilityAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores new <see cref="InstrumentFacilityAssociation"/>s.
        /// </summary>
        // ######################################################################
        void AddInstrumentFacilityAssociations(IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations);

        // ######################################################################
        /// <summary>
        /// This method stores new <see cref="InstrumentFacilityAssociation"/>s asynchronously.
        /// </summary>
        // ######################################################################
        Task AddInstrumentFacilityAssociationsAsync(IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations, CancellationToken cancellationToken);
    }
}
