/*
 * Supplies the Algo common settings seed as a new object with fixed values; the initialization
 * configuration passed in is not read.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <see cref="IProvideComponentSeedService{T}" />
internal class S4HAlgoCommonSettingsComponentSeedProviderService : IProvideComponentSeedService<AlgoCommonSettings>
{
    /// <inheritdoc />
    public AlgoCommonSettings Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
    {
        // Instrument data deletion is manual, and synchronization uses the rule that allows only
        // test pass results.
        return new AlgoCommonSettings {
            DataDeletionRule = InstrumentDataDeletionRule.Manual,
            SynchronizationAvailabilityRule = InstrumentSynchronizationAvailabilityRule.OnlyTestPassResultSynchronizationAllowed
        };
    }
}
