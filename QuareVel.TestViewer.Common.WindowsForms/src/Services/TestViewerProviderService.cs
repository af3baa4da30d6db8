/*
 * Creates test viewers keyed by a test-type Guid. It first asks the type resolver whether a viewer
 * is registered under that key; if so, it resolves one, and if not, it returns null. Create and
 * CreateAsync share one private routine, and the async path runs it on the thread pool.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Common.WindowsForms.Services;

public class TestViewerProviderService : IProvideTestViewerCreationService
{
    private readonly ITypeResolverService _typeResolverService;

    public TestViewerProviderService(ITypeResolverService typeResolverService)
    {
        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        _typeResolverService = typeResolverService;
    }

    /// <inheritdoc/>
    public ITestViewer Create(Guid testTypeSignature)
    {
        // With CancellationToken.None the synchronous path can never be cancelled.
        return CreateTestViewer(testTypeSignature, CancellationToken.None);
    }

    /// <inheritdoc/>
    public async Task<ITestViewer> CreateAsync(Guid testTypeSignature, CancellationToken cancellationToken)
    {
        // If the token is already cancelled before the work starts, Task.Run does not run the
        // delegate, and awaiting throws OperationCanceledException.
        var viewer = await Task.Run(() => CreateTestViewer(testTypeSignature, cancellationToken), cancellationToken);

        return viewer;
    }

    private ITestViewer CreateTestViewer(Guid testTypeSiganture, CancellationToken cancellationToken)
    {
        // An unknown key returns null before cancellation is checked, so even a cancelled request
        // for an unregistered key yields null.
        if (_typeResolverService.IsResolvable<ITestViewer>(testTypeSiganture) == false)
        {
            return null;
        }

        // Cancellation is checked only here, between the registration check and the resolve.
        cancellationToken.ThrowIfCancellationRequested();

        var viewer = _typeResolverService.Resolve<ITestViewer>(testTypeSiganture);

        return viewer;
    }
}
