/*
 * Records the data store and data exchange signatures given at startup in internal static
 * properties, then registers every data access area with one shared type registration container.
 * RegisterServices stores all nine signatures first and then calls each area's registration method
 * in a fixed sequence, passing the same container to each. Services in the assembly read these
 * properties when they run rather than when they are built; the user lookup by login name, for
 * example, reads DataStoreConfigurations on every call to get its started database store. So the
 * properties only need to be set before the first such lookup, not before the services are
 * constructed.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement;
using QuareVel.DataAccessLayer.Tsql.Common;
using QuareVel.DataAccessLayer.Tsql.DataExchangeManagement;
using QuareVel.DataAccessLayer.Tsql.FreeTextCommentManagement;
using QuareVel.DataAccessLayer.Tsql.InstrumentManagement;
using QuareVel.DataAccessLayer.Tsql.PatientManagement.Services;
using QuareVel.DataAccessLayer.Tsql.PredefinedCommentAssociationManagement;
using QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement;
using QuareVel.DataAccessLayer.Tsql.ProfileManagement;
using QuareVel.DataAccessLayer.Tsql.ResourceManagement;
using QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement;
using QuareVel.DataAccessLayer.Tsql.Schemas;
using QuareVel.DataAccessLayer.Tsql.SiteManagement;
using QuareVel.DataAccessLayer.Tsql.FacilityManagement;
using QuareVel.DataAccessLayer.Tsql.LocationManagement;
using QuareVel.DataAccessLayer.Tsql.Statistics;
using QuareVel.DataAccessLayer.Tsql.SystemConfigurationManagement;
using QuareVel.DataAccessLayer.Tsql.UserManagement;
using QuareVel.DataAccessLayer.Tsql.ContactTypeManagement.Services;
using QuareVel.DataAccessLayer.Tsql.AuditTrailManagement;
using QuareVel.DataAccessLayer.Tsql.DatabaseSynchronizationManagement;
using QuareVel.DataAccessLayer.Tsql.DatabaseUpdate;
using QuareVel.DataAccessLayer.Tsql.JobManagement;
using QuareVel.DataAccessLayer.Tsql.TagManagement;

namespace QuareVel.DataAccessLayer.Tsql
{
    /// <summary>
    /// Entry point that stores the configured store and exchange signatures and registers every
    /// data access service.
    /// </summary>
    public static class DependencyRegistrationDataAccessServiceTsql
    {
        #region Internal properties

        /// <summary>
        /// Set only by RegisterServices; they stay Guid.Empty until it has run, so services
        /// resolved before that use empty signatures.
        /// </summary>
        internal static Guid DataStorePatientAndTests { get; private set; }
        /// <summary>
        /// Used by the login name lookups to select the configuration database store. That store is
        /// fetched through the data store factory as an already started database store service.
        /// </summary>
        internal static Guid DataStoreConfigurations { get; private set; }
        /// <summary>
        /// The audit trail store has its own signature, so it may point to a different store than
        /// patient and test data or configurations.
        /// </summary>
        internal static Guid DataStoreAuditTrail { get; private set; }
        /// <summary>
        /// Each exchange property takes the parameter in the matching position of RegisterServices.
        /// A caller that swaps two of these arguments gets no error; the values are simply stored
        /// in the wrong properties.
        /// </summary>
        internal static Guid DataExchangeAnnaXimple { get; private set; }
        internal static Guid DataExchangeHiTrackCsv { get; private set; }
        internal static Guid DataExchangeOz7 { get; private set; }
        internal static Guid DataExchangeZalrorioAudble { get; private set; }
        internal static Guid DataExchangeExcel { get; private set; }
        internal static Guid DataExchangeBavariaSolronor { get; private set; }

        /// <summary>
        /// The T-SQL parameter marker that starts every parameter name.
        /// </summary>
        internal const string ParameterChar = "@";

        #endregion

        #region Public methods

        /// <summary>
        /// A second call overwrites all nine signatures with the new values and then runs every
        /// area registration again on the container it is given.
        /// </summary>
        public static void RegisterServices(
            ITypeRegistrationService typeRegistrationService,
            Guid patientAndTestDataStoreSignature,
            Guid configurationDataStoreSignature,
            Guid auditTrailDataStoreSignature,
            Guid dataExchangeAnnaXimpleSignature,
            Guid dataExchangeHiTrackCsv,
            Guid dataExchangeOz7,
            Guid dataExchangeZalrorioAudble,
            Guid dataExchangeExcel,
            Guid dataExchangeBavariaSolronor)
        {
            // The null check runs before any assignment, so a null container throws while the
            // signatures keep their earlier values, which are Guid.Empty if this method has never
            // run.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The signatures are stored before any registration runs, so services created later
            // read the configured values.
            DataStorePatientAndTests = patientAndTestDataStoreSignature;
            // No value is validated here; Guid.Empty or a signature equal to another store's is
            // stored as given.
            DataStoreConfigurations = configurationDataStoreSignature;
            DataStoreAuditTrail = auditTrailDataStoreSignature;
            // The exchange signatures are kept as given; no check ensures they differ from each
            // other or from the store signatures.
            DataExchangeAnnaXimple = dataExchangeAnnaXimpleSignature;
            DataExchangeHiTrackCsv = dataExchangeHiTrackCsv;
            DataExchangeOz7 = dataExchangeOz7;
            DataExchangeZalrorioAudble = dataExchangeZalrorioAudble;
            DataExchangeExcel = dataExchangeExcel;
            DataExchangeBavariaSolronor = dataExchangeBavariaSolronor;

            // Each area registers its own services with the same container; the order of these
            // calls only matters if two areas register the same service type.
            DependencyRegistrationAudiologyTestManagementDataAccessLayer.RegisterAudiologyTestManagementServices(typeRegistrationService);
            // The common services go to the same container as every other area; this is the only
            // call between the audiology and data exchange registrations.
            DependencyRegistrationDataAccessServiceCommon.RegisterServices(typeRegistrationService);
            DependencyRegistrationDataExchangeManagementDataAccessLayer.RegisterDataExchangeManagementServices(typeRegistrationService);
            DependencyRegistrationFreeTextCommentManagementDataAccessLayer.RegisterFreeTextCommentServices(typeRegistrationService);
            DependencyRegistrationInstrumentManagementDataAccessLayer.RegisterInstrumentManagementServices(typeRegistrationService);
            // Patient management exposes its registration method as Register instead of the longer
            // area-specific name used elsewhere.
            DependencyRegistrationPatientManagementDataAccessLayer.Register(typeRegistrationService);
            DependencyRegistrationPredefinedCommentAssociationDataAccessService.RegisterPredefinedCommentAssociationServices(typeRegistrationService);
            DependencyRegistrationPredefinedCommentManagementDataAccessLayer.RegisterPredefinedCommentManagementServices(typeRegistrationService);
            DependencyRegistrationProfileManagementDataAccessLayer.RegisterProfileManagementServices(typeRegistrationService);
            DependencyRegistrationResourceManagementDataAccessLayer.RegisterResourceManagementServices(typeRegistrationService);
            DependencyRegistrationRiskIndicatorManagementDataAccessLayer.RegisterRiskIndicatorManagementServices(typeRegistrationService);
            // Schemas are registered with the same container as the services, in the middle of the
            // sequence.
            DependencyRegistrationSchemas.RegisterSchemas(typeRegistrationService);
            DependencyRegistrationSiteManagementDataAccessLayer.RegisterSiteManagementServices(typeRegistrationService);
            DependencyRegistrationFacilityManagementDataAccessLayer.RegisterFacilityManagementServices(typeRegistrationService);
            DependencyRegistrationLocationManagementDataAccessLayer.RegisterLocationManagementServices(typeRegistrationService);
            DependencyRegistrationStatistics.RegisterStatisticServices(typeRegistrationService);
            DependencyRegistrationSystemConfigurationManagementDataAccessLayer.RegisterSystemConfigurationManagementServices(typeRegistrationService);
            DependencyRegistrationUserManagementDataAccessLayer.RegisterUserManagementServices(typeRegistrationService);
            // Like patient management, the contact type area exposes its registration method as
            // Register.
            DependencyRegistrationContactTypeManagementDataAccessLayer.Register(typeRegistrationService);
            DependencyRegistrationAuditTrailManagementDataAccessLayer.RegisterAuditTrailManagementServices(typeRegistrationService);
            // Synchronization management registers here, just before the database update area,
            // which uses a method of the same name.
            DependencyRegistrationDatabaseSynchronizationManagementDataAccessLayer.RegisterDatabaseSynchronizationManagementServices(typeRegistrationService);
            // The database update area exposes a method with the synchronization name, so this
            // call is expected and not a duplicate of the line above.
            DependencyRegistrationDatabaseUpdateDataAccessLayer.RegisterDatabaseSynchronizationManagementServices(typeRegistrationService);
            // The last two areas both expose their registration method as RegisterServices, which
            // is the same name as this entry point.
            DependencyRegistrationJobManagement.RegisterServices(typeRegistrationService);
            DependencyRegistrationSystemTagManagementDataAccessLayer.RegisterServices(typeRegistrationService);
        }

        #endregion
    }
}
