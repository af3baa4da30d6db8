/*
 * Registers the Windows Forms test viewer's types with a caller-supplied registration service.
 * After a null check, it passes that service first to the common-types registrar and then to the
 * services registrar.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Services;

namespace QuareVel.TestViewer.Common.WindowsForms;
public static class DependencyRegistrationTestViewerCommonWindowsForms
{
    /// <summary>
    /// Registers the dependencies for the Test Viewer Common Host.
    /// </summary>
    /// <param name="typeRegistrationService">The type registration service.</param>
    public static void RegisterTestViewerCommonDependencies(ITypeRegistrationService typeRegistrationService)
    {
        // Checking for null here means neither registrar is ever called without a registration
        // service.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Both registrars receive the same registration service instance, common types first and
        // services second.
        DependencyRegistrationCommon.RegisterTestViewerCommonDependencies(typeRegistrationService);
        DependencyRegistrationServices.RegisterServiceDependencies(typeRegistrationService);
    }
}
