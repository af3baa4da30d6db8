/*
 * Registers message hub converter services, and three data-exchange summary providers, with the
 * container in one pass, through the ITypeRegistrationService given to Register. Each call pairs
 * one service type with one implementation, using the lifetime-scope TryRegister method. The
 * service type is a closed IConvertMessageCategoryService<TCategory, MessageHubMessageEntity>, a
 * closed IConvertSourceSummaryService<TSummary, MessageHubSummaryEntity>, or a non-generic summary
 * data provider interface. The class keeps no state, and its only input is the registration
 * service. The imports bring the category, summary and converter types used as type arguments into
 * scope.
 */
using System;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.MessageHub.Model.Test;
using QuareVel.ANNA.Application.MessageHub.Services;
using QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Audble;
using QuareVel.ANNA.Application.MessageHub.Services.DataExchange.BavariaSolronor;
using QuareVel.ANNA.Application.MessageHub.Services.DataExchange.HiTrack;
using QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Oz7;
using QuareVel.ANNA.Application.MessageHub.Services.DataExchange.S4H;
using QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Xml;
using QuareVel.ANNA.Application.MessageHub.Services.DeviceSynchronization;
using QuareVel.ANNA.Application.MessageHub.Services.InstrumentManagement.Maintenance;
using QuareVel.ANNA.Application.MessageHub.Services.JobManagement;
using QuareVel.ANNA.Application.MessageHub.Services.PatientManagement.Maintenance;
using QuareVel.ANNA.Application.MessageHub.Services.Test;
using QuareVel.ANNA.Application.MessageHub.Services.ProfileManagement;
using QuareVel.ANNA.Application.MessageHub.Services.SystemRecoveryManagement;
using QuareVel.ANNA.Application.MessageHub.Services.SystemMaintenance;
using QuareVel.ANNA.Application.MessageHub.Services.ProfileManagement.ExecuteMaintenanceJobMaintenance;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.XML.Model;
using QuareVel.DataExchange.Audble.Contracts.Services.MessageHub;
using QuareVel.DataExchange.Audble.Model.MessageHub;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.MessageHub;
using PATH.DataExchange.Database.Model;
using QuareVel.DataExchange.Oz7.Contracts.Services.MessageHub;
using QuareVel.DataExchange.Oz7.Model.MessageHub;
using QuareVel.JobManagement.MessageHub;
using QuareVel.ANNA.Dto.SystemMaintenance;
using QuareVel.ANNA.Dto.SystemRecoveryManagement;
using QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance;
using QuareVel.ANNA.Dto.InstrumentManagement.MessageHub.Maintenance;

using QuareVel.IoC.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub
{
    /// <summary>
    /// Maps each report source type to the converter that turns its categories or summary into
    /// message hub entities. Each source needs a category converter, a summary converter, or both,
    /// keyed by the closed generic interface.
    /// </summary>
    internal static class DependencyRegistrationMessageHub
    {
        /// <summary>
        /// Throws ArgumentNullException when the registration service is null, before anything is
        /// registered.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Without this guard, the first TryRegister call would fail with a
            // NullReferenceException instead of an exception that names the argument.
            if (typeRegistrationService == null)
            {
                // nameof keeps the reported parameter name in step with the signature if the
                // parameter is renamed.
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The TryRegister results are discarded on purpose, so a registration that already
            // exists is left as it is and does not stop the rest of the list.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<TestCategory, MessageHubMessageEntity>, TestCategoryMessageHubMessageCategoryConverterService>();

            // The category type is the first type argument, so a request for
            // IConvertMessageCategoryService<EspDataExchangeMessageCategory,
            // MessageHubMessageEntity> resolves to the Esp converter and to no other category
            // converter here.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<EspDataExchangeMessageCategory, MessageHubMessageEntity>, EspMessageHubMessageCategoryConverterService>();

            // Every category converter targets the same MessageHubMessageEntity, so only the first
            // type argument tells the Xml registration apart from the others.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<XmlDataExchangeMessageCategory, MessageHubMessageEntity>, XmlMessageHubMessageCategoryConverterService>();

            // The HiTrack summary converter is registered at the end of the method, with its
            // summary type written out in full.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<HiTrackDataExchangeMessageCategory, MessageHubMessageEntity>, HiTrackMessageHubMessageCategoryConverterService>();

            // Summary converters produce MessageHubSummaryEntity rather than
            // MessageHubMessageEntity, so a source's summary converter and its category converter
            // never share a service type.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<TestSummary, MessageHubSummaryEntity>, TestSummaryMessageHubSummaryConverterService>();

            // The ASAG and Algo3I device types are written fully qualified, so their model
            // namespaces are not imported at the top of this file.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceSynchronizationSummary, MessageHubSummaryEntity>, AsagDeviceSynchronizationSummaryConverterService>();

            // The Jalrovex data-synchronization category goes to the converter named Asag,
            // matching the Jalrovex summary registration just above.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory, MessageHubMessageEntity>, AsagDeviceDataSynchronizationCategoryConverterService>();

            // The Algo3I summary and category types both come from QuareVel.Algo3I.Contracts.Model
            // and are registered as a pair like the Jalrovex ones.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<QuareVel.Algo3I.Contracts.Model.Algo3IDeviceSynchronizationSummary, MessageHubSummaryEntity>, Algo3iDeviceSynchronizationSummaryConverterService>();

            // This completes the Algo3I pair; its category converter takes the same message entity
            // as the other category converters.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<QuareVel.Algo3I.Contracts.Model.Algo3IDeviceDataSynchronizationCategory, MessageHubMessageEntity>, Algo3IDeviceDataSynchronizationCategoryConverterService>();

            // DataExchangeDatabaseMessageCategory is the only source in this method with a
            // category converter and no summary converter, so asking for a summary converter for a
            // database summary would find nothing registered here.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<DataExchangeDatabaseMessageCategory, MessageHubMessageEntity>, DataExchangeDatabaseMessageCategoryConverterService>();

            // The Oz7, Audble and BavariaSolronor sources also register a summary data provider next to
            // their converters; the provider interfaces come from each data-exchange contract
            // namespace.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideOz7DataExchangeSummaryDataService, Oz7DataExchangeSummaryDataProviderService>();

            // The Oz7 summary converter is registered separately from the Oz7 provider just above
            // it; the provider uses its own non-generic interface, so the two registrations do not
            // share a service type.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<Oz7DataExchangeSummary, MessageHubSummaryEntity>, Oz7SummaryConverterService>();

             // This call drops its result without the discard assignment used everywhere else; the
             // registration itself is the same.
             typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<Oz7DataExchangeMessageCategory, MessageHubMessageEntity>, Oz7DataExchangeMessageCategoryConverterService>();

            // Audble registers its provider first, then its category converter, then its summary
            // converter; Oz7 and BavariaSolronor register the summary converter before the
            // category converter.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideAudbleDataExchangeSummaryDataService, AudbleDataExchangeSummaryDataProviderService>();

            // The Audble category type and provider interface come from the
            // QuareVel.DataExchange.Audble model and contracts namespaces.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<AudbleDataExchangeMessageCategory, MessageHubMessageEntity>, AudbleDataExchangeMessageCategoryConverterService>();

            // This completes the Audble group: one provider and two converters, matching the Oz7
            // and BavariaSolronor groups.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<AudbleDataExchangeSummary, MessageHubSummaryEntity>, AudbleSummaryConverterService>();

            // BavariaSolronor is the third and last source given a summary data provider in this
            // method.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideBavariaSolronorDataExchangeSummaryDataService, BavariaSolronorDataExchangeSummaryDataProviderService>();

            // The BavariaSolronor summary converter maps BavariaSolronorDataExchangeSummary to the
            // shared MessageHubSummaryEntity.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<BavariaSolronorDataExchangeSummary, MessageHubSummaryEntity>, BavariaSolronorSummaryConverterService>();

            // This completes the BavariaSolronor group of provider, summary converter and category
            // converter.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<BavariaSolronorDataExchangeMessageCategory, MessageHubMessageEntity>, BavariaSolronorDataExchangeMessageCategoryConverterService>();

            // Recovery, maintenance and job reports follow the same pairing: one category
            // converter and one summary converter for each report type.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<SystemRecoveryMessageCategory, MessageHubMessageEntity>, SystemRecoveryMessageCategoryConverterService>();

            // The summary half of the system recovery pair, keyed by SystemRecoveryMessageSummary.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<SystemRecoveryMessageSummary, MessageHubSummaryEntity>, SystemRecoveryMessageSummaryConverterService>();

            // The system maintenance pair follows the same category-then-summary order as the
            // recovery pair before it.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<SystemMaintenanceMessageCategory, MessageHubMessageEntity>, SystemMaintenanceMessageCategoryConverterService>();

            // The maintenance summary converter is keyed by SystemMaintenanceMessageSummary,
            // separate from the recovery summary type.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<SystemMaintenanceMessageSummary, MessageHubSummaryEntity>, SystemMaintenanceMessageSummaryConverterService>();

            // Job reports use the JobMessageCategory and JobMessageSummary types, registered as
            // one more category and summary pair.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<JobMessageCategory, MessageHubMessageEntity>, JobMessageCategoryConverterService>();

            // The summary half of the job pair.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<JobMessageSummary, MessageHubSummaryEntity>, JobMessageSummaryConverterService>();

            // Issue26563 is used as the name stands; its category and summary converters are
            // registered as a pair like the other maintenance reports.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<Issue26563MessageCategory, MessageHubMessageEntity>, Issue26563MessageCategoryConverterService>();

            // The summary half of the Issue26563 pair.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<Issue26563MessageSummary, MessageHubSummaryEntity>, Issue26563MessageSummaryConverterService>();

            // ReplaceSolronorBavariaMrn has its own category and summary types, so it needs its
            // own two registrations and does not reuse the BavariaSolronor data-exchange
            // converters.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<ReplaceSolronorBavariaMrnCategory, MessageHubMessageEntity>, ReplaceSolronorBavariaMrnCategoryConverterService>();

            // The summary half of the ReplaceSolronorBavariaMrn pair.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<ReplaceSolronorBavariaMrnSummary, MessageHubSummaryEntity>, ReplaceSolronorBavariaMrnSummaryConverterService>();

            // FixFactoryDefaultEnhancedScreeningPresets is registered as a category and summary
            // pair like the maintenance reports above.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<FixFactoryDefaultEnhancedScreeningPresetsCategory, MessageHubMessageEntity>, FixFactoryDefaultEnhancedScreeningPresetsCategoryConverterService>();

            // The summary half of the FixFactoryDefaultEnhancedScreeningPresets pair.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<FixFactoryDefaultEnhancedScreeningPresetsSummary, MessageHubSummaryEntity>, FixFactoryDefaultEnhancedScreeningPresetsSummaryConverterService>();

            // SeedExecuteMaintenancePermission and SeedNewAccessPermission each get a category and
            // summary pair of their own.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<SeedExecuteMaintenancePermissionCategory, MessageHubMessageEntity>, SeedExecuteMaintenancePermissionCategoryConverterService>();

            // The summary half of the SeedExecuteMaintenancePermission pair.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<SeedExecuteMaintenancePermissionSummary, MessageHubSummaryEntity>, SeedExecuteMaintenancePermissionSummaryConverterService>();
            
            // The category half of the SeedNewAccessPermission pair.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertMessageCategoryService<SeedNewAccessPermissionCategory, MessageHubMessageEntity>, SeedNewAccessPermissionCategoryConverterService>();

            // This completes the last report pair before the data-exchange summary converters.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<SeedNewAccessPermissionSummary, MessageHubSummaryEntity>, SeedNewAccessPermissionSummaryConverterService>();

            // The summary converters for Esp, Xml and HiTrack are registered here, apart from
            // their category converters near the top. Registration order does not matter, because
            // each one uses a distinct service type.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<EspDataExchangeSummary, MessageHubSummaryEntity>, EspSummaryConverterService>();

            // This pairs with the Xml category converter registered near the top of the method.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<XmlDataExchangeSummary, MessageHubSummaryEntity>, XmlSummaryConverterService>();

            // HiTrackDataExchangeSummary is written fully qualified so it resolves to the HiTrack
            // Csv model type.
            _ = typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IConvertSourceSummaryService<QuareVel.DataExchange.HiTrack.Csv.Model.HiTrackDataExchangeSummary, MessageHubSummaryEntity>, HiTrackSummaryConverterService>();
        }
    }
}
