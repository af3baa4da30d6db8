using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete <see cref="FacilityLocationTypeAssociation"/>s.
    /// </summary>
    // ######################################################################
    public interface IDeleteFacilityLocationTypeAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="FacilityLocationTypeAssociation"/>.
        /// </summary>
        // ######################################################################
        void DeleteFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association);

        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="FacilityLocationTypeAssociation"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method deletes all location type associations of a facility.
        /// </summary>
        // ######################################################################
        void DeleteFacilityLocationTypeAssociationByFacilityId(Guid facilityId);

        // ######################################################################
        /// <summary>
        /// This method deletes all location type associations of a facility asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteFacilityLocationTypeAssociationByFacilityIdAsync(Guid facilityId, CancellationToken cancellationToken);
    }
}
