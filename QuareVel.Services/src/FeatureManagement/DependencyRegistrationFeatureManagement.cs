/*
 * Registers the feature configuration load and save services as singletons against the generic
 * configuration contracts typed on FeatureConfiguration, so code that asks for those contracts
 * receives these implementations; a null registration service is rejected before anything is
 * registered.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.FeatureManagement;

internal static class DependencyRegistrationFeatureManagement
{
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        #region Infrastructure

        #region Configuration Management

        typeRegistrationService.TryRegisterTypeAsSingleton<ILoadConfigurationService<FeatureConfiguration>, LoadFeatureConfigurationService>();
        typeRegistrationService.TryRegisterTypeAsSingleton<ISaveConfigurationService<FeatureConfiguration>, SaveFeatureConfigurationService>();

        #endregion

        #endregion
    }
}
