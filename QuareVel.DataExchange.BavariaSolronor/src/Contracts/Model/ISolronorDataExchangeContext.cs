/*
 * Bundles the values one export run reads: a messaging service typed to this exchange's message
 * categories, an audit trail session, the configuration preset and its settings, plugin options
 * and a clinic number. Every member is get-only, so holders of this interface read but cannot
 * replace them.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Model
{
    using global::QuareVel.AuditTrail.Contracts.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
    using global::QuareVel.DataExchangeManagement.Model;
    using global::QuareVel.Messaging.Contracts.Services;

    public interface ISolronorDataExchangeContext
    {
        public IMessagingService<BavariaSolronorDataExchangeMessageCategory> MessageService { get; }
        public AuditTrailSession AudiTrailSession { get; }

        public DataExchangeConfigurationPreset DataExchangePreset { get; }
        public Contracts.Model.BavariaSolronorExportConfigurationSetting DataExchangePresetSettings { get; }
        public SolronorDataExchangePluginOptions PluginOptions { get; }
        public int ClinicNumber { get; }
    }
}
