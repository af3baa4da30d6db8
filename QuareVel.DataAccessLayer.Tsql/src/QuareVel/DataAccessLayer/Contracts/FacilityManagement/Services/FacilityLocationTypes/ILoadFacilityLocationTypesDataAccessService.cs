using System.Collections.Generic;
using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services.FacilityLocationTypes
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the <see cref="FacilityLocationTypeAssociation"/>s of several facilities.
    /// </summary>
    // ######################################################################
    public interface ILoadFacilityLocationTypesDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the location type associations of the given facilities.
        /// </summary>
        // ######################################################################
        IEnumerable<FacilityLocationTypeAssociation> Get(IEnumerable<Guid> facilityIds);

        // ######################################################################
        /// <summary>
        /// This method loads the location type associations of the given facilities asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<FacilityLocationTypeAssociation>> GetAsync(IEnumerable<Guid> facilityIds, CancellationToken cancellationToken);
    }
}
