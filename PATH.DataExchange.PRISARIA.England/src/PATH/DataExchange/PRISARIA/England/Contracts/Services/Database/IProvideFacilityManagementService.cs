using QuareVel.FacilityManagement.Model;
using System.Collections.Generic;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;

/// <summary>
/// An interface describes a service to handle data exchanges with database tables of Exam-RM with facilities.
/// </summary>
internal interface IProvideFacilityManagementService
{
    /// <summary>
    /// Gets all available facilities.
    /// </summary>
    /// <returns>An enumeration of facilities available in Exam-RMs database.</returns>
    List<Facility> GetAll();

    /// <summary>
    /// Gets the (enabled) codes of all known facilities with site ids.
    /// </summary>
    IEnumerable<(Guid codeId, string code, Guid siteId)> GetCodesAndSiteIds();

    /// <summary>
    /// Counts the number of location types of the given facility id
    /// </summary>
    /// <param name="facilityId">The id of the facility</param>
    /// <returns>The number how often the facility id is found in <see cref="FacilityLocationTypeAssociation"/>s</returns>
    int CountLocationTypes(Guid facilityId);

    /// <summary>
    /// Returns a reduced map of facility ids with their location types.
    /// </summary>
    /// <param name="facilities">The facilities to process.</param>
    /// <returns>A reduced map of facility ids with their location types; or null on error.</returns>
    IReadOnlyDictionary<Guid, List<FacilityLocationTypeAssociation>> GetLocationTypesMap(List<Facility> facilities);

    /// <summary>
    /// Removes all instrument associations of given facility
    /// </summary>
    /// <param name="facilityId">The target facility for removing instrument association.</param>
    void RemoveInstrumentAssociations(Guid facilityId);
}
