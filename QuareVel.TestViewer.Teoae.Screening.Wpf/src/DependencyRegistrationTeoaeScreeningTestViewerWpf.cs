using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Teoae.Screening.Wpf.Viewer;
using QuareVel.TestViewer.Teoae.Screening.Wpf.ViewModel;

namespace QuareVel.TestViewer.Teoae.Screening.Wpf;

/// <summary>
/// Registration helper class for wpf specific test viewer library related to TEOAE screening  
/// </summary>
public static class DependencyRegistrationTeoaeScreeningTestViewerWpf
{
    /// <summary>
    /// Registers test viewer wpf 
    /// </summary>
    /// <param name="typeRegistrationService">Type registration service that is used to register a test viewer</param>
    /// <exception cref="ArgumentNullException"><paramref name="typeRegistrationService"/> is <see langword="null"/></exception>
    public static void RegisterTestViewerWpf(ITypeRegistrationService typeRegistrationService)
    {
        // Null is rejected before any registration is attempted, so nothing is half-registered.
        if (typeRegistrationService == null)
        {
#pragma warning disable S112 // General exceptions should never be thrown
            throw new ArgumentNullException(nameof(typeRegistrationService));
#pragma warning restore S112 // General exceptions should never be thrown
        }

        // The viewer is keyed by the TEOAE quick test type signature, so it is only resolved for
        // that test type.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, TeoaeScreeningTestViewer>(
            key: TeoaeQuickTestInformation.TestTypeSignature);

        // The view model is registered under its own concrete type so the viewer constructor can
        // receive it.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<TeoaeScreeningTestViewerViewModel, TeoaeScreeningTestViewerViewModel>();
    }
}
