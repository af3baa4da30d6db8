/*
 * Seeds the algorithm common settings with a default-constructed instance, so every value comes
 * from that type's own defaults.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultAlgoCommonSettingsComponentSeedProviderService
        : IProvideComponentSeedService<AlgoCommonSettings>
    {
        /// <summary>
        /// The initialization configuration is not read.
        /// </summary>
        public AlgoCommonSettings Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            var defaultSettings =
                new AlgoCommonSettings();

            return defaultSettings;
        }
    }
}
