using System;

namespace QuareVel.LocationManagement.Model
{
    /// <summary>
    /// A location type of a site.
    /// </summary>
    public class LocationType
    {
        public virtual Guid Id { get; set; }
    }
}
