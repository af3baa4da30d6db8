/*
 * Supplies HiTrack's default feature set. ABR, DPOAE and TEOAE screening are enabled, while ASSR
 * screening and AEPs are disabled.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.FeatureManagement;
using QuareVel.PatientManagement.Contracts.Services.Seeding;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Seeding
{
    // ReSharper disable once UnusedType.Global
    internal class HiTrackFeatureConfigurationSeedComponentService
        : IProvideComponentSeedService<FeatureConfiguration>
    {
        /// <summary>
        /// Returns a new instance on each call. Properties not set here keep their defaults.
        /// </summary>
        public FeatureConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            var item = new FeatureConfiguration
            {
                IsAbrScreeningEnabled = true,
                IsDpoaeScreeningEnabled = true,
                IsTeoaeScreeningEnabled = true,
                IsAssrScreeningEnabled = false,
                IsAepsEnabled = false,
            };
            return item;
        }
    }
}
