using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.EventLogManagement
{
    /// <summary>
    /// Registers all objects that are part of <see cref="EventLogManagement" />.
    /// </summary>
    internal static class DependencyRegistrationEventLogManagement
    {
        /// <summary>
        /// This method is auto discovered and is used to register services that will be used by dependency injection.
        /// All object registrations in this method should try to register the object.
        /// </summary>
        /// <param name="typeRegistrationService">This service should be used to register all types.</param>
        /// <exception cref="ArgumentNullException">
        /// If a required service is <see langword="null" />.
        /// </exception>
        public static void Register (ITypeRegistrationService typeRegistrationService)
        {
            // Only the argument is validated; no types are registered for this area yet.
            if (typeRegistrationService == default)
            {
                throw new ArgumentNullException (nameof(typeRegistrationService));
            }
        }
    }
}
