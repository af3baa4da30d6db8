/*
 * Seeds audit trail settings for factory default setup, ignoring the initialization configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultAuditTrailConfigurationComponentSeedProviderService
        : IProvideComponentSeedService<AuditTrailConfigurationSettings>
    {
        public AuditTrailConfigurationSettings Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            // Audit trail is switched on. The skip list is an empty array rather than null, so
            // readers can enumerate it without a null check.
            var defaultSettings = new AuditTrailConfigurationSettings()
            {
                EnableAuditTrail = true,
                SkippedAuditTrailComponents = Array.Empty<Guid>(),
            };

            return defaultSettings;
        }
    }
}
