/*
 * Builds the common system configuration seed, taking the system language from the initialization
 * configuration or falling back to a default.
 */
using System;

using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.SystemConfigurationManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideComponentSeedService{T}" />
internal class S4HCommonSystemConfigurationComponentSeedProviderService : IProvideComponentSeedService<CommonSystemConfiguration>
{
    /// <inheritdoc />
    public CommonSystemConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        var item = new CommonSystemConfiguration();

        // Null, empty or whitespace-only codes fall back to "en". Any other value, e.g. "de", is
        // copied as given, without trimming or validation.
        if(!String.IsNullOrWhiteSpace(applicationInitializationConfiguration.SystemLanguageCode))
        {
            item.SystemLanguage = applicationInitializationConfiguration.SystemLanguageCode;
        }
        else item.SystemLanguage = "en";

        return item;
    }
}
