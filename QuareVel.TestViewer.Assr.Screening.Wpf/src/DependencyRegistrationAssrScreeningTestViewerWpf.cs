/*
 * Registers this viewer and its view model with the IoC container. The host calls
 * RegisterTestViewerWpf at startup, before it resolves ITestViewer for an ASSR screening test.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Assr.Screening.Wpf.TestViewer;
using QuareVel.TestViewer.Assr.Screening.Wpf.ViewModel;
using QuareVel.TestViewer.Contracts.Viewers;
using System;

namespace QuareVel.TestViewer.Assr.Screening.Wpf
{
    public static class DependencyRegistrationAssrScreeningTestViewerWpf
    {
        public static void RegisterTestViewerWpf(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The viewer is keyed by the ASSR screening test-type signature, so it is tied to that
            // test type.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, AssrScreeningTestViewer>(QuareVel.AudiologyTestManagement.Model.TestTypeSignatures.PathAssrScreening);
            // The view model is registered as itself so the viewer's constructor can receive it.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AssrScreeningTestViewerViewModel, AssrScreeningTestViewerViewModel>();
        }
    }
}
