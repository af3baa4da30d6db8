/*
 * Declares adding and updating a Facility together with its location type associations. Each
 * operation comes as a blocking call and as a task form, and both return a success flag with a
 * nullable Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.FacilityManagement.Model;

namespace QuareVel.FacilityManagement.Contracts.Services;

public interface ISaveFacilityService
{
    (bool IsSuccess, Guid? MessageId) AddFacility(Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations);
    /// <summary>
    /// The task form adds only a CancellationToken, so callers must check the nullable MessageId
    /// for null just as with the blocking call.
    /// </summary>
    Task<(bool IsSuccess, Guid? MessageId)> AddFacilityAsync(Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations, CancellationToken cancellationToken);

    (bool IsSuccess, Guid? MessageId) UpdateFacility(Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations);
    /// <summary>
    /// Update takes the same parameters in the same order as add, so either can be called with the
    /// same arguments.
    /// </summary>
    Task<(bool IsSuccess, Guid? MessageId)> UpdateFacilityAsync(Facility facility, IEnumerable<FacilityLocationTypeAssociation> facilityLocationTypeAssociations, CancellationToken cancellationToken);
}
