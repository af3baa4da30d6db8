/*
 * Copies only the tracking configuration id from an existing instance.
 */
namespace QuareVel.TrackingManagement.Model
{
    public class SystemConfigurationCapabilitiesTrackingSystem : TrackingSystemConfiguration
    {
        public SystemConfigurationCapabilitiesTrackingSystem(TrackingSystemConfiguration trackingSystemConfiguration)
        {
            // The base constructor has already set the id to null before this line runs; a null
            // argument throws NullReferenceException here.
            this.TrackingSystemConfigurationId = trackingSystemConfiguration.TrackingSystemConfigurationId;
        }
    }
}
