/*
 * Seeds the feature switches used in factory default setup, without reading the initialization
 * configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.FeatureManagement;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultFeatureConfigurationComponentService
        : IProvideComponentSeedService<FeatureConfiguration>
    {
        public FeatureConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            // ABR, DPOAE, TEOAE and ASSR screening are switched on, while AEPS is switched off;
            // any flag not set here keeps its default.
            var defaultSettings =
                new FeatureConfiguration()
                {
                    IsAbrScreeningEnabled = true,
                    IsDpoaeScreeningEnabled = true,
                    IsTeoaeScreeningEnabled = true,
                    IsAssrScreeningEnabled = true,
                    IsAepsEnabled = false
                };

            return defaultSettings;
        }
    }
}
