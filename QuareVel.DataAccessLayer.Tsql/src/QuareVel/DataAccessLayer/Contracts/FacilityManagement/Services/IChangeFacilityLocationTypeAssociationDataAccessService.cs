using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a <see cref="FacilityLocationTypeAssociation"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeFacilityLocationTypeAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes the location type of a <see cref="FacilityLocationTypeAssociation"/> that had <paramref name="oldLocationTypeId"/>.
        /// </summary>
        // ######################################################################
        void ChangeFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association, Guid oldLocationTypeId);

        // ######################################################################
        /// <summary>
        /// This method changes the location type of a <see cref="FacilityLocationTypeAssociation"/> that had <paramref name="oldLocationTypeId"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, Guid oldLocationTypeId, CancellationToken cancellationToken);
    }
}
