/*
 * Builds the seed for the common system configuration, setting only the system language from the
 * application's initialization settings.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Seeding
{
    internal class BavariaSolronorCommonSystemConfigurationComponentSeedProviderService : IProvideComponentSeedService<CommonSystemConfiguration>
    {
        public CommonSystemConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            var commonSystemConfiguration = new CommonSystemConfiguration
            {
            };

            // Language

            if (string.IsNullOrWhiteSpace(applicationInitializationConfiguration.SystemLanguageCode) == false)
            {
                // Any non-blank language code from the initialization settings is taken as is.
                commonSystemConfiguration.SystemLanguage = applicationInitializationConfiguration.SystemLanguageCode;
            }
            else
            {
                // A null, empty or whitespace-only code falls back to German.
                commonSystemConfiguration.SystemLanguage = "de";
            }

            return commonSystemConfiguration;
        }
    }
}
