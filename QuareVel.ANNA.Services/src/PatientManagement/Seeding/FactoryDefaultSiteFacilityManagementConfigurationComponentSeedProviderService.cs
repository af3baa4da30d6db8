/*
 * Seeds the site facility management configuration as a default-constructed instance, leaving
 * every value to that type's defaults.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SiteManagement.Model;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultSiteFacilityManagementConfigurationComponentSeedProviderService
        : IProvideComponentSeedService<SiteFacilityManagementConfiguration>
    {
        /// <summary>
        /// The initialization configuration argument is not read, so every call yields an object
        /// with the same values.
        /// </summary>
        public SiteFacilityManagementConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            var defaultSettings =
                new SiteFacilityManagementConfiguration();
         
            return defaultSettings;
        }
    }
}
