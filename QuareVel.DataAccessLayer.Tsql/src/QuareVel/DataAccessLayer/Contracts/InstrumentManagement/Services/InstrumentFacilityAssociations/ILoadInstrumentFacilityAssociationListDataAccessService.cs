using System.Collections.Generic;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="InstrumentFacilityAssociation"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadInstrumentFacilityAssociationListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the facility associations of the given instruments.
        /// </summary>
        // ######################################################################
        IEnumerable<InstrumentFacilityAssociation> LoadInstrumentFacilityAssociationsByInstrumentIds(IEnumerable<Guid> instrumentIds);

        // ######################################################################
        /// <summary>
        /// This method loads the facility associations of the given instruments asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<InstrumentFacilityAssociation>> LoadInstrumentFacilityAssociationsByInstrumentIdsAsync(IEnumerable<Guid> instrumentIds, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the instrument associations of the given facilities.
        /// </summary>
        // ######################################################################
        IEnumerable<InstrumentFacilityAssociation> LoadInstrumentFacilityAssociationsByFacilityIds(IEnumerable<Guid> facilityIds);

        // ######################################################################
        /// <summary>
        /// This method loads the instrument associations of the given facilities asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<InstrumentFacilityAssociation>> LoadInstrumentFacilityAssociationsByFacilityIdsAsync(IEnumerable<Guid> facilityIds, CancellationToken cancellationToken);
    }
}
