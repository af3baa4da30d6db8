/*
 * Registers the kernel service groups into one container in a fixed order, one static call per
 * group, each given the same registration service.
 */
using System;
using QuareVel.Assembly;
using QuareVel.Calendar;
using QuareVel.Culture;
using QuareVel.Expressions;
using QuareVel.Extensions;
using QuareVel.Infrastructure.Annotations;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Reflection;
using QuareVel.Timer;

namespace QuareVel.Nora
{
    /// <summary>
    /// Registers the kernel services (assembly, calendar, culture, expressions, extensions,
    /// reflection and timer) that the services of NoRa build on.
    /// </summary>
    public static class DependencyRegistrationKernelServices
    {
        public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            // Checked first, so a null container fails before any group has registered anything.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The seven groups run one after another; an exception in one leaves the groups before
            // it registered and those after it not run.
            DependencyRegistrationAssemblyServices.RegisterServices(typeRegistrationService);
            DependencyRegistrationCalendar.RegisterServices(typeRegistrationService);
            DependencyInjectionCulture.RegisterServices(typeRegistrationService);
            DependencyRegistrationExpressions.RegisterServices(typeRegistrationService);
            DependencyRegistrationExtensions.RegisterServices(typeRegistrationService);
            DependencyRegistrationReflection.RegisterServices(typeRegistrationService);
            DependencyRegistrationTimer.RegisterServices(typeRegistrationService);
        }
    }
}
