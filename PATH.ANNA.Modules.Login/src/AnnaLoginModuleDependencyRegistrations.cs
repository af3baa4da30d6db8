/*
 * Maps the login view and view model contracts to their concrete types in the registration
 * service, both registered as lifetime-scoped; a null service throws before anything is
 * registered.
 */
using QuareVel.ANNA.Modules.Contracts.Login.View;
using QuareVel.ANNA.Modules.Contracts.Login.ViewModel;
using QuareVel.ANNA.Modules.Login.ViewModels;
using QuareVel.ANNA.Modules.Login.Views.UserLogin;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Modules.Login;

public class AnnaLoginModuleDependencyRegistrations
{
    public static void RegisterLoginDependencies(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserLoginView, UserLoginView>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserLoginViewModel, UserLoginViewModel>();
    }
}
