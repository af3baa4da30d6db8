/*
 * Supplies the ABR screening test viewer settings seed. The initialization configuration is
 * ignored, so every call returns the same values.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.TestViewer.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideComponentSeedService{T}" />
internal class AbrScreeningWpfTestViewerComponentSeedProviderService : IProvideComponentSeedService<AbrScreeningWpfTestViewerSettings>
{
    /// <inheritdoc />
    public AbrScreeningWpfTestViewerSettings Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        // The norm area is hidden both on screen and on reports.
        return new AbrScreeningWpfTestViewerSettings { ShowNormArea = false, ShowNormAreaOnReport = false };
    }
}
