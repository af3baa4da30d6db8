/*
 * Supplies the preload lists for the screening test viewers. Three ITestViewer registrations are
 * keyed by the ABR quick, TEOAE quick and DPOAE diagnostic test-type signatures and are resolved
 * one after another. Three screening view model types are resolved by type alone, in parallel.
 * Each property read builds a fresh array, so the base class sees the same six pairs on every run.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;
using QuareVel.TestViewer.Abr.Screening.Wpf.ViewModel;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Dpoae.Screening.Wpf.ViewModel;
using QuareVel.TestViewer.Teoae.Screening.Wpf.ViewModel;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.ANNA.Application.SplashscreenExecution;

internal class TestViewerPreloadExecutionStepService : BasePreloadExecutionStepService
{
    public TestViewerPreloadExecutionStepService(
        Lazy<ITypeResolverService> typeResolverService,
        Lazy<string> stepStatus)
        : base(typeResolverService, stepStatus)
    {
    }


    /// <summary>
    /// The same interface appears three times. Only the key, a test-type signature constant,
    /// selects which keyed registration is resolved.
    /// </summary>
    protected override IEnumerable<(Type Type, object? Key)> TypesToPreloadSequentially => new (Type Type, object? Key)[]
    {
        (typeof(ITestViewer), AbrQuickTestInformation.TestTypeSignature),
        (typeof(ITestViewer), TeoaeQuickTestInformation.TestTypeSignature),
        (typeof(ITestViewer), DpoaeDiagnosticTestInformation.TestTypeSignature)
    };

    /// <summary>
    /// A null key asks the resolver for the type's plain registration. Base-class pairs that the
    /// resolver reports as not resolvable are skipped.
    /// </summary>
    protected override IEnumerable<(Type Type, object? Key)> TypesToPreloadInParallel => new (Type Type, object? Key)[]
    {
        (typeof(AbrScreeningTestViewerViewModel), null),
        (typeof(TeoaeScreeningTestViewerViewModel), null),
        (typeof(DpoaeScreeningTestViewerViewModel), null)
    };
}
