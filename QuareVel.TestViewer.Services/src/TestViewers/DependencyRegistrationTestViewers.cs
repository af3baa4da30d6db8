/*
 * Registers the context factory and TestViewerContext as lifetime-scoped implementations of their
 * interfaces. DependencyRegistrationIxsaRiaServices.Register calls it.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Services.TestViewers;

namespace QuareVel.TestViewer.Services.TestViewers;

internal static class DependencyRegistrationTestViewers
{
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateTestViewerContextService, CreateTestViewerContextService>();
        // A context resolved from the container is not built by CreateTestViewerContextService, so
        // that factory does not set its TestViewerMode.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewerContext, TestViewerContext>();
    }
}
