using System.Collections.Generic;
using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the <see cref="FacilityLocationTypeAssociation"/>s of a facility.
    /// </summary>
    // ######################################################################
    public interface ILoadFacilityLocationTypeAssociationListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the location type associations of a facility, optionally only those of active location types.
        /// </summary>
        // ######################################################################
        IEnumerable<FacilityLocationTypeAssociation> LoadFacilityLocationTypeAssociations(Guid facilityId, bool loadActiveLocationTypesOnly);

        // ######################################################################
        /// <summary>
        /// This method loads the location type associations of a facility, optionally only those of active location types asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<FacilityLocationTypeAssociation>> LoadFacilityLocationTypeAssociationsAsync(Guid facilityId, bool loadActiveLocationTypesOnly, CancellationToken cancellationToken);
    }
}
