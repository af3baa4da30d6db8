/*
 * Supplies the audit trail settings seed with fixed values and does not read the initialization
 * configuration.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using static QuareVel.Signatures;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideComponentSeedService{T}" />
internal class S4HAuditTrailConfigurationComponentSeedProviderService : IProvideComponentSeedService<AuditTrailConfigurationSettings>
{
    /// <inheritdoc />
    public AuditTrailConfigurationSettings Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        // Auditing is switched on for all components except patient test management. That
        // component is the one entry in the skip list, taken from the statically imported
        // signatures.
        return new AuditTrailConfigurationSettings {
            EnableAuditTrail = true,
            SkippedAuditTrailComponents = new[] { ComponentPatientTestManagement }
        };
    }
}
