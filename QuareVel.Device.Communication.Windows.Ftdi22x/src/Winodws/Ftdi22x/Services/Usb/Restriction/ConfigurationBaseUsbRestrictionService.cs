/*
 * Base for the restriction services that read their rule from configuration. A subclass supplies a
 * rule naming the device kind and the configuration section. On the first request, the section's
 * USB location allow list is copied into that rule, and the rule is cached for every later call.
 */
using System.Threading.Tasks;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Configuration.Contracts;
using QuareVel.Infrastructure.Configuration.Contracts.Services;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    public abstract class ConfigurationBaseUsbRestrictionService : BaseUsbRestrictionService
    {
        protected IConfigurationManager _ftdiUsbRestrictionConfigurationManager;
        private FTDIUsbRestrictionConfiguration _ftdiUsbRestrictionConfiguration;

        protected ConfigurationBaseUsbRestrictionService()
        {
            // The configuration manager is resolved at construction from the static registration
            // service, so that service must be set up before any subclass is created.
            _ftdiUsbRestrictionConfigurationManager = DependencyRegistration.TypeRegistrationService.Resolve<IConfigurationManager>();
        }

        protected override async Task<FTDIUsbRestrictionConfiguration> GetRestrictionAsync()
        {
            // The rule is loaded on the first call and cached, so configuration changes after that
            // are not seen. Calls that overlap before the cache is set can each load it.
            if (_ftdiUsbRestrictionConfiguration == null)
            {
                var configurationRule = await GetConfigurationRule();

                _ftdiUsbRestrictionConfiguration = LoadConfiguration(configurationRule);
            }

            return _ftdiUsbRestrictionConfiguration;
        }

        [NotNull]
        [UsedImplicitly]
        [ContractAnnotation("_ => notnull")]
        private FTDIUsbRestrictionConfiguration LoadConfiguration([NotNull] FTDIUsbRestrictionConfiguration configuration)
        {
            var configurationSettings = _ftdiUsbRestrictionConfigurationManager.LoadConfigurationSetting<FTDIUsbRestrictionConfigurationSettings>(configuration.LoaderSection);

            // Only the allow list comes from the settings. The rule's device kind and section stay
            // as the subclass set them.
            configuration.UsbLocationIdAllowList = configurationSettings.UsbLocationIdAllowList;

            return configuration;
        }
    }
}
