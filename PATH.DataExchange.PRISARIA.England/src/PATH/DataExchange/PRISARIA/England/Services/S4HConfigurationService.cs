/*
 * Finds a stored data exchange preset by id, limited to presets of the Esp system type, and turns
 * its configuration blob into an EspConfigurationSetting. GetSetting loads the whole preset list
 * and deserializes the blob of the matching preset. It then writes the result of the
 * manufacturer-id provider into the setting, so any manufacturer id held in the blob is replaced.
 * GetOptions reads nothing from storage and returns fixed plugin options. The constructor throws
 * ArgumentNullException for any missing dependency.
 */
using System;
using System.Linq;
using QuareVel.DataExchange.PRISARIA.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Serialization.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    internal class S4HConfigurationService : IProvideS4HConfigurationService
    {
        private readonly ILoadDataExchangeConfigurationPresetListService _loadDataExchangeConfigurationPresetListService;
        private readonly IProvideS4HManufacturerIdService _s4HManufacturerIdProviderService;
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;

        public S4HConfigurationService(
            ILoadDataExchangeConfigurationPresetListService loadDataExchangeConfigurationPresetListService,
            IProvideS4HManufacturerIdService s4HManufacturerIdProviderService,
            IEntityDeserializationProviderService<string> deserializationProviderService)
        {
            _loadDataExchangeConfigurationPresetListService = loadDataExchangeConfigurationPresetListService ?? throw new ArgumentNullException(nameof(loadDataExchangeConfigurationPresetListService));
            _s4HManufacturerIdProviderService = s4HManufacturerIdProviderService ?? throw new ArgumentNullException(nameof(s4HManufacturerIdProviderService));
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
        }

        #region IProvideS4HConfigurationService Members

        /// <summary>
        /// Returns null in three cases: no preset has both this id and the Esp system type, the
        /// preset has no blob, or the deserializer returns null. Only a non-null setting gets the
        /// manufacturer id, and each call asks the provider for it again.
        /// </summary>
        public EspConfigurationSetting GetSetting(Guid settingId)
        {
            // FirstOrDefault keeps the first preset that meets both conditions. If several presets
            // match, the later ones are ignored.
            DataExchangeConfigurationPreset s4HPreset = _loadDataExchangeConfigurationPresetListService.Load()
                .FirstOrDefault(p => p.Id == settingId && p.DataExchangeSystemTypeId == QuareVel.Signatures.DataExchangeEsp);
            if (s4HPreset == null)
            {
                return null;
            }

            EspConfigurationSetting s4HConfigurationSetting = null;
            if (s4HPreset.ConfigurationBlob != null)
            {
                s4HConfigurationSetting = _deserializationProviderService.Deserialize<EspConfigurationSetting>(s4HPreset.ConfigurationBlob);
            }

            if (s4HConfigurationSetting != null)
            {
                s4HConfigurationSetting.ManufacturerId = _s4HManufacturerIdProviderService.Get();
            }

            return s4HConfigurationSetting;
        }

        /// <summary>
        /// Builds a new options object on every call. Messages are not stored locally, the
        /// config-file path is an empty string, and certificate validation is on.
        /// </summary>
        public Model.Configuration.S4HDataExchangePluginOptions GetOptions()
        {
            var storeMessageLocally = false;
            var loadConfigFromFile = string.Empty;
            var configuration = new Model.Configuration.S4HDataExchangePluginOptions
            {
                StoreMessagesLocally = storeMessageLocally,
                LoadConfigFromFile = loadConfigFromFile,
                ValidateCertificate = true
            };

            return configuration;
        }

        #endregion
    }
}
