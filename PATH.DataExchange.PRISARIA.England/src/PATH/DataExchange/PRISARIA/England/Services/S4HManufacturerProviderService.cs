/*
 * Supplies the manufacturer id that S4HConfigurationService writes into each loaded setting. A
 * non-blank ManufacturerId in the plugin options always wins. Otherwise the id is chosen from the
 * application system type reported by the system information service.
 */
using System;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    internal class S4HManufacturerProviderService : IProvideS4HManufacturerIdService
    {
        private readonly QuareVel.ApplicationManagement.Contracts.Services.IApplicationSystemInformationService _applicationSystemInformationService;
        private readonly QuareVel.Configuration.Contracts.Services.ILoadConfigurationService<PATH.DataExchange.PRISARIA.England.Model.Configuration.S4HDataExchangePluginOptions> _loadS4HPluginConfigurationService;

        public S4HManufacturerProviderService(
            QuareVel.ApplicationManagement.Contracts.Services.IApplicationSystemInformationService applicationSystemInformationService,
            QuareVel.Configuration.Contracts.Services.ILoadConfigurationService<PATH.DataExchange.PRISARIA.England.Model.Configuration.S4HDataExchangePluginOptions> loadS4HPluginConfigurationService)
        {
            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _loadS4HPluginConfigurationService = loadS4HPluginConfigurationService ?? throw new ArgumentNullException(nameof(loadS4HPluginConfigurationService));
        }

        #region IProvideS4HManufacturerIdService Members

        public string Get()
        {
            // The plugin options are loaded again on every call. Nothing is cached here.
            var defaultManufacturerId = _loadS4HPluginConfigurationService.Load().ManufacturerId;

            // An id that is null, empty or only whitespace counts as unset, and the code falls
            // through to the application system check.
            if (!string.IsNullOrWhiteSpace(defaultManufacturerId))
            {
                return defaultManufacturerId;
            }

            var myApplicationSystem = _applicationSystemInformationService.Get().ApplicationSystem;

            // IPHost gives "3", MediHost gives "5", and every other application system value gives
            // "7".
            return myApplicationSystem == QuareVel.ApplicationManagement.Model.ApplicationSystem.IPHost
                ? "3"
                : myApplicationSystem == QuareVel.ApplicationManagement.Model.ApplicationSystem.MediHost
                    ? "5"
                    : "7";

        }

        #endregion
    }
}
