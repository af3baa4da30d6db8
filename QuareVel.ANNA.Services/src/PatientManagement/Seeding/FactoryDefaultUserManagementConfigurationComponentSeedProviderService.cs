/*
 * Seeds the user management configuration as a default-constructed instance.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Services.PatientManagement.Seeding
{
    internal class FactoryDefaultUserManagementConfigurationComponentSeedProviderService
        : IProvideComponentSeedService<UserManagementConfiguration>
    {
        /// <summary>
        /// Ignores the initialization configuration, so every call returns a new object with the
        /// same default values.
        /// </summary>
        public UserManagementConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
        {
            var defaultSettings =
                new UserManagementConfiguration();

            return defaultSettings;
        }
    }
}
