/*
 * Seeds the common system configuration from its constructor defaults, overriding only the system
 * language with the code from the initialization configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultCommonSystemConfigurationComponentSeedProviderService
        : IProvideComponentSeedService<CommonSystemConfiguration>
    {
        public CommonSystemConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            var defaultSettings =
                new CommonSystemConfiguration();

            // A null, empty or whitespace language code leaves the default language in place; a
            // code such as "de" would replace it.
            if (!string.IsNullOrWhiteSpace(applicationInitializationConfiguration.SystemLanguageCode))
            {
                defaultSettings.SystemLanguage = applicationInitializationConfiguration.SystemLanguageCode;
            }

            return defaultSettings;
        }
    }
}
