using QuareVel.Culture.Contracts.Services;
using QuareVel.Culture.Services;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.Culture {
    /// <summary>
    /// Provides infrastructure registration methods for culture-aware services.
    /// This class contains methods for registering culture-aware services into the DI container.
    /// </summary>
    public class DependencyInjectionCulture {

        /// <summary>
        /// Registers culture-aware services used for culture-specific resource lookup and localization.
        /// </summary>
        /// <param name="typeRegistrationService">The service used to register types into the IoC container.</param>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService) {
            // Fails fast, since a null registration service would otherwise surface later as an
            // unrelated null reference.
            if(typeRegistrationService == null) {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Registered per lifetime scope; the Try prefix suggests an existing registration for
            // the interface is kept, so a host can substitute its own implementation first.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICultureAwareDictionaryService, CultureAwareDictionaryService>();
        }
    }
}
