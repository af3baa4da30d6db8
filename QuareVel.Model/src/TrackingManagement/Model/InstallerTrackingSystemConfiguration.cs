/*
 * Adds nothing to its base, so TrackingSystemConfigurationId starts as null.
 */
namespace QuareVel.TrackingManagement.Model;

public class InstallerTrackingSystemConfiguration : TrackingSystemConfiguration
{
    public InstallerTrackingSystemConfiguration()
    {
    }
}
