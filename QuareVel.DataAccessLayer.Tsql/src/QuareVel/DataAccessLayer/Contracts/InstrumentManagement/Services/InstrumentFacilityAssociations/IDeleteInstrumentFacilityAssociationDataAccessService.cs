using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete instrument facility associations.
    /// </summary>
    // ######################################################################
    public interface IDeleteInstrumentFacilityAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes all facility associations of an instrument.
        /// </summary>
        // ######################################################################
        void DeleteInstrumentFacilityAssociationsByInstrumentId(Guid instrumentId);

        // ######################################################################
        /// <summary>
        /// This method deletes all facility associations of an instrument asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteInstrumentFacilityAssociationsByInstrumentIdAsync(Guid instrumentId, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method deletes all instrument associations of a facility.
        /// </summary>
        // ######################################################################
        void DeleteInstrumentFacilityAssociationsByFacilityId(Guid facilityId);

        // ######################################################################
        /// <summary>
        /// This method deletes all instrument associations of a facility asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteInstrumentFacilityAssociationsByFacilityIdAsync(Guid facilityId, CancellationToken cancellationToken);
    }
}
