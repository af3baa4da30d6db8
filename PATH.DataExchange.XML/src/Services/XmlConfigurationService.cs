/*
 * Looks up a stored data exchange configuration preset by ID and turns its serialized blob into an
 * XmlConfigurationSetting. GetSetting returns null instead of throwing when no preset matches or
 * the preset has no blob, so callers must check for null.
 */
using System;
using System.Linq;
using QuareVel;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Serialization.Contracts.Services;
using PATH.DataExchange.XML.Contracts.Services;

namespace PATH.DataExchange.XML.Services
{
    /// <summary>
    /// A service to manage XML configurations.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    public class XmlConfigurationService : IXmlConfigurationService
    {
        #region Injected services
        private readonly ILoadDataExchangeConfigurationPresetListService _loadDataExchangeConfigurationPresetListService;
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
        #endregion

        #region Constructor
        // ReSharper disable once MemberCanBePrivate.Global
        public XmlConfigurationService(ILoadDataExchangeConfigurationPresetListService loadDataExchangeConfigurationPresetListService, IEntityDeserializationProviderService<string> deserializationProviderService)
        {
            _loadDataExchangeConfigurationPresetListService = loadDataExchangeConfigurationPresetListService ?? throw new ArgumentNullException(nameof(loadDataExchangeConfigurationPresetListService));
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
        }
        #endregion

        #region Public methods
        /// <summary>
        /// To get an existing <see cref="XmlConfigurationSetting"/>.
        /// </summary>
        /// <param name="settingId">The ID of the <see cref="XmlConfigurationSetting"/>.</param>
        /// <returns>The existing <see cref="XmlConfigurationSetting"/> or null if not existing.</returns>
        public XmlConfigurationSetting GetSetting(Guid settingId)
        {
            // Load returns the full preset list and the match is made in memory. A preset with the
            // right ID but another DataExchangeSystemTypeId is treated as missing.
            var preset = _loadDataExchangeConfigurationPresetListService.Load().FirstOrDefault(p => p.Id == settingId && p.DataExchangeSystemTypeId == Signatures.DataExchangeAnnaXimple);
            // Without a blob there is nothing to deserialize, so this case is reported the same
            // way as a missing preset.
            if (preset == null || preset.ConfigurationBlob == null) return null;

            // The blob is passed to the string deserialization provider as it is. There is no
            // catch here, so any exception from deserializing reaches the caller.
            var setting = _deserializationProviderService.Deserialize<XmlConfigurationSetting>(preset.ConfigurationBlob);
            return setting;
        }
        #endregion
    }
}
