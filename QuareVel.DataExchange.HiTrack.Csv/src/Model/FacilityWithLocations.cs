#region Using Directives

using System.Collections.Generic;

using QuareVel.FacilityManagement.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// A facility together with its location type associations, which are saved with it.
/// </summary>
internal class FacilityWithLocations
{
    public FacilityWithLocations(Facility facility, List<FacilityLocationTypeAssociation> locations)
    {
        Facility = facility;
        Locations = locations;
    }

    public Facility Facility { get; }

    public List<FacilityLocationTypeAssociation> Locations { get; }
}
