/*
 * Supplies the Algo ABR test viewer configuration seed. The initialization configuration is
 * ignored, so each call returns a new object with the same values.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.TestViewer.Contracts.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideComponentSeedService{T}" />
internal class AlgoAbrScreeningWpfTestViewerComponentSeedProviderService : IProvideComponentSeedService<AlgoAbrWpfTestViewerConfiguration>
{
    /// <inheritdoc />
    public AlgoAbrWpfTestViewerConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        // The histogram is shown on screen but left off reports.
        return new AlgoAbrWpfTestViewerConfiguration { ShowAbrHistogram = true, ShowAbrHistogramOnReport = false };
    }
}
