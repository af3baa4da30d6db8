/*
 * Registers the DPOAE screening viewer and its view model with the given type registration
 * service, both in lifetime scope, so the resolver can build the viewer and hand it the view model
 * its constructor requires.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Dpoae.Screening.Wpf.TestViewer;
using QuareVel.TestViewer.Dpoae.Screening.Wpf.ViewModel;

namespace QuareVel.TestViewer.Dpoae.Screening.Wpf;

public static class DependencyRegistrationDpoaeScreeningTestViewerWpf
{
    public static void RegisterTestViewerWpf( ITypeRegistrationService typeRegistrationService )
    {
        if ( typeRegistrationService == null ) { throw new ArgumentNullException( nameof( typeRegistrationService ) ); }

        // The viewer is keyed by the diagnostic test information's type signature, the same test
        // type the view model reads in Initialize.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, DpoaeScreeningTestViewer>( DpoaeDiagnosticTestInformation.TestTypeSignature );
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<DpoaeScreeningTestViewerViewModel, DpoaeScreeningTestViewerViewModel>();
    }
}
