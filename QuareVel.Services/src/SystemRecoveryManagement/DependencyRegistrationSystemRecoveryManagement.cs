/*
 * Registers the recovery area's services with lifetime scope: load and save services for the
 * standalone application backup configuration, and the user login recovery service behind the user
 * management contract.
 */
namespace QuareVel.SystemRecoveryManagement;

internal static class DependencyRegistrationSystemRecoveryManagement
{
    internal static void Register(IoC.Contracts.Services.ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));
        
        
        // These wrappers need ILoadSystemConfigurationService<T> and
        // ISaveSystemConfigurationService<T>, which the system configuration registration maps as
        // open generics.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ILoadConfigurationService<Model.StandaloneApplicationBackupConfiguration>, 
            Services.SystemConfiguration.LoadStandaloneApplicationBackupConfigurationService>();
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            Configuration.Contracts.Services.ISaveConfigurationService<Model.StandaloneApplicationBackupConfiguration>, 
            Services.SystemConfiguration.SaveStandaloneApplicationBackupConfigurationService>();
        
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<
            UserManagement.Contracts.Services.IProvideUserLoginRecoveryService, 
            Services.UserLoginRecoveryService>();
    }
}
