/*
 * Supplies the feature configuration seed with fixed switches; the initialization configuration is
 * not used.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.FeatureManagement;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideComponentSeedService{T}" />
internal class S4HFeatureConfigurationSeedComponentService : IProvideComponentSeedService<FeatureConfiguration>
{
    /// <inheritdoc />
    public FeatureConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        // Only ABR and TEOAE screening are enabled; DPOAE screening, ASSR screening and AEPs are
        // switched off.
        return new FeatureConfiguration
        {
            IsAbrScreeningEnabled = true,
            IsTeoaeScreeningEnabled = true,
            IsDpoaeScreeningEnabled = false,
            IsAssrScreeningEnabled = false,
            IsAepsEnabled = false
        };
    }
}
