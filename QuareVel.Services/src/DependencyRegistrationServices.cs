/*
 * Registers each service area of the layer with one type registration service. The single entry
 * point first rejects a null registrar. It then stores the three data store signature Guids in
 * internal static properties that other code in this assembly can read. Only then does it call
 * each area's Register method in a fixed order, passing the same registrar to every one. Because
 * the Guids are set before any area registers, an area that reads them during its own Register
 * call sees the caller's values rather than Guid.Empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel
{
    /// <summary>
    /// Registration class for services
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DependencyRegistrationServices
    {
        /// <summary>
        /// Patient-and-test data store signature passed to RegisterServices. It is Guid.Empty until
        /// that method runs, and only this class can set it because the setter is private.
        /// </summary>
        internal static Guid DataStorePatientAndTests { get; private set; }
        /// <summary>
        /// Configuration data store signature; set the same way and at the same point as the
        /// property above.
        /// </summary>
        internal static Guid DataStoreConfigurations { get; private set; }
        /// <summary>
        /// Audit trail data store signature; set the same way and at the same point as the two
        /// properties above.
        /// </summary>
        internal static Guid DataStoreAuditTrail { get; private set; }

        /// <summary>
        /// Method to register services
        /// </summary>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService, Guid patientAndTestDataStoreSignature, Guid configurationDataStoreSignature, Guid auditTrailDataStoreSignature)
        {
            // This check comes before anything is stored, so a null registrar leaves the three
            // signature properties unchanged and registers no area.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The signatures are not validated, so Guid.Empty is stored as given. Calling
            // RegisterServices again replaces all three values and calls every area's Register
            // method again.
            DataStorePatientAndTests = patientAndTestDataStoreSignature;
            DataStoreConfigurations = configurationDataStoreSignature;
            DataStoreAuditTrail = auditTrailDataStoreSignature;

            // Areas register one after another in this order, each with the same registrar. An
            // exception thrown by one area stops the sequence, so later areas are left
            // unregistered while the stored signatures stay set.
            Logging.DependencyRegistrationLogging.Register(typeRegistrationService);
            Statistics.DependencyRegistrationStatistics.Register(typeRegistrationService);
            JobManagement.DependencyRegistrationJobManagement.Register(typeRegistrationService);
            TagManagement.DependencyRegistrationTagManagement.Register(typeRegistrationService);
            Infrastructure.DependencyRegistrationInfrastructure.Register(typeRegistrationService);
            SiteManagement.DependencyRegistrationSiteManagement.Register(typeRegistrationService);
            UserManagement.DependencyRegistrationUserManagement.Register(typeRegistrationService);
            FeatureManagement.DependencyRegistrationFeatureManagement.Register(typeRegistrationService);
            PatientManagement.DependencyRegistrationPatientManagement.Register(typeRegistrationService);
            ProfileManagement.DependencyRegistrationProfileManagement.Register(typeRegistrationService);
            ContactManagement.DependencyRegistrationContactManagement.Register(typeRegistrationService);
            FacilityManagement.DependencyRegistrationFacilityManagement.Register(typeRegistrationService);
            EventLogManagement.DependencyRegistrationEventLogManagement.Register(typeRegistrationService);
            ResourceManagement.DependencyRegistrationResourceManagement.Register(typeRegistrationService);
            TrackingManagement.DependencyRegistrationTrackingManagement.Register(typeRegistrationService);
            LocationManagement.DependencyRegistrationLocationManagement.Register(typeRegistrationService);
            ComponentManagement.DependencyRegistrationComponentManagement.Register(typeRegistrationService);
            Internationalization.DependencyRegistrationInternationalization.Register(typeRegistrationService);
            InstrumentManagement.DependencyRegistrationInstrumentManagement.Register(typeRegistrationService);
            AuditTrailManagement.DependencyRegistrationAuditTrailManagement.Register(typeRegistrationService);
            ApplicationManagement.DependencyRegistrationApplicationManagement.Register(typeRegistrationService);
            ContactTypeManagement.DependencyRegistrationContactTypeManagement.Register(typeRegistrationService);
            DataExchangeManagement.DependencyRegistrationDataExchangeManagement.Register(typeRegistrationService);
            AudiologyTestManagement.DependencyRegistrationAudiologyTestManagement.Register(typeRegistrationService);
            RiskIndicatorManagement.DependencyRegistrationRiskIndicatorManagement.Register(typeRegistrationService);
            SystemRecoveryManagement.DependencyRegistrationSystemRecoveryManagement.Register(typeRegistrationService);
            FreeTextCommentManagement.DependencyRegistrationFreeTextCommentManagement.Register(typeRegistrationService);
            PredefinedCommentManagement.DependencyRegistrationPredefinedCommentManagement.Register(typeRegistrationService);
            SystemConfigurationManagement.DependencyRegistrationSystemConfigurationManagement.Register(typeRegistrationService);
            DatabaseSynchronizationManagement.DependencyRegistrationDatabaseSynchronizationManagement.Register(typeRegistrationService);
            DeviceConfigurationSynchronization.DependencyRegistrationDeviceConfigurationSynchronization.Register(typeRegistrationService);
            // This is the last area called, so once it returns, every listed area's Register
            // method has run once for this call.
            PredefinedCommentAssociationManagement.DependencyRegistrationPredefinedCommentAssociationManagement.Register(typeRegistrationService);
        }
    }
}
