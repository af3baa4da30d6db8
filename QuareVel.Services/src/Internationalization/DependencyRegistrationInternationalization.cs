using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Internationalization;

namespace QuareVel.Internationalization
{
    /// <summary>
    ///     Class to register dependent projects.
    /// </summary>
    internal static class DependencyRegistrationInternationalization
    {
        #region Methods

        /// <summary>
        ///     Register dependent assemblies.
        /// </summary>
        /// <param name="typeRegistrationService">An instance of <see cref="ITypeRegistrationService" />.</param>
        /// <exception cref="ArgumentNullException">If argument <paramref name="typeRegistrationService" /> has the value null.</exception>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // The cast to object keeps the comparison a reference null check even if the type
            // defines its own == operator.
            if (null == (object)typeRegistrationService)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The Try prefix suggests an existing registration for this interface is kept, so this
            // mapping is not guaranteed to win.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideLanguageListService, LanguageListProviderService>();
        }

        #endregion Methods
    }
}
