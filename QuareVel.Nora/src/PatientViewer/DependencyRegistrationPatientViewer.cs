/*
 * Registers the patient viewer's view model and main window with the container, each under its own
 * concrete type and in lifetime scope. A null registration service is rejected before any
 * registration is made.
 */
using System;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Nora.Model;

namespace QuareVel.Nora.PatientViewer
{
    /// <summary>
    /// Registers the patient viewer's main window and its view model.
    /// </summary>
    public static class DependencyRegistrationPatientViewer
    {
        public static void RegisterApplicationModules([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            // Without this guard a null service would fail only at the first registration call,
            // with a NullReferenceException instead of a named argument.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<TestModuleMainWindowViewModel, TestModuleMainWindowViewModel>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientViewerMainWindow, PatientViewerMainWindow>();
        }
    }
}
