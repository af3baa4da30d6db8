/*
 * Supplies a fixed seed feature configuration for this data exchange; the initialization settings
 * passed in are not read.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.FeatureManagement;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Seeding
{
    internal class BavariaSolronorFeatureConfigurationSeedComponentService : IProvideComponentSeedService<FeatureConfiguration>
    {
        public FeatureConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            // Only ABR and TEOAE screening are switched on; DPOAE screening, ASSR screening and
            // AEPs are switched off.
            var featureConfiguration = new FeatureConfiguration
            {
                IsAbrScreeningEnabled = true,
                IsDpoaeScreeningEnabled = false,
                IsTeoaeScreeningEnabled = true,
                IsAssrScreeningEnabled = false,
                IsAepsEnabled = false
            };

            return featureConfiguration;
        }
    }
}
