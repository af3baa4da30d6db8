using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a <see cref="FacilityLocationTypeAssociation"/>.
    /// </summary>
    // ######################################################################
    public interface IAddFacilityLocationTypeAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="FacilityLocationTypeAssociation"/>.
        /// </summary>
        // ######################################################################
        void AddFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="FacilityLocationTypeAssociation"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, CancellationToken cancellationToken);
    }
}
