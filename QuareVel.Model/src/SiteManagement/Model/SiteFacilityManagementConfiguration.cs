/*
 * Holds one switch for site and facility management, which the constructor turns on by default.
 */
namespace QuareVel.SiteManagement.Model
{
    public class SiteFacilityManagementConfiguration
    {
        public bool IsSiteFacilityManagementActive { get; set; }

        public SiteFacilityManagementConfiguration()
        {
            this.IsSiteFacilityManagementActive = true;
        }
    }
}
