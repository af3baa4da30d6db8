using QuareVel.FacilityManagement.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.LocationManagement.Model;

namespace QuareVel.Dto.SiteFacilityManagement
{
    /// <summary>
    /// Device information about Site and Facility details.
    /// </summary>
    public class DtoDeviceFacilityInformation
    {
        #region Properties
        /// <summary>
        /// The site associated.
        /// </summary>
        public Site Site { get; set; }

        /// <summary>
        /// The facility associated.
        /// </summary>
        public Facility Facility { get; set; }

        /// <summary>
        /// The facility location configuration.
        /// </summary>
        public IEnumerable<LocationType> LocationTypes { get; set; }
        #endregion
    }
}
