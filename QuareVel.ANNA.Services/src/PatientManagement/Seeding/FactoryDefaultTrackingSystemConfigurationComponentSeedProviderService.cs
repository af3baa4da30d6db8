/*
 * Seeds the tracking system configuration, taking its id from the initialization configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultTrackingSystemConfigurationComponentSeedProviderService
        : IProvideComponentSeedService<TrackingSystemConfiguration>
    {
        public TrackingSystemConfiguration Get(
            ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            // Only the id is copied, so the seeded record names the tracking system given at
            // setup, while all other values keep their defaults.
            var defaultSettings =
                new TrackingSystemConfiguration()
                {
                    TrackingSystemConfigurationId = applicationInitializationConfiguration.TrackingSystemId
                };

            return defaultSettings;
        }
    }
}
