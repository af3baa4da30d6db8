namespace QuareVel.ANNA.Services.Services.Help
{
    using ANNA.Services.Contracts.Help;
    using IoC.Contracts.Services;

    /// <summary>
    /// Class for IoC dependency registration.
    /// </summary>
    internal static class DependencyRegistrationHelp
    {
        /// <summary>
        /// Method to register all internally available exports.
        /// </summary>
        /// <param name="typeRegistrationService">Type registration service instance.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Lifetime-scope registration gives one OpenHelpService per scope; the Try variant
            // leaves an existing registration in place rather than replacing it.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IOpenHelpService, OpenHelpService>();
        }
    }
}
