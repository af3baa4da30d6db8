using System;

namespace QuareVel.LocationManagement.Model
{
    /// <summary>
    /// A location type of a site; <see cref="Inactive"/> holds the time it was deactivated, null while active.
    /// </summary>
    public class LocationType
    {
        public virtual Guid Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string Code { get; set; }

        public virtual string Description { get; set; }

        public virtual DateTime? Inactive { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }

        public virtual int? OrderNumber { get; set; }
    }
}
