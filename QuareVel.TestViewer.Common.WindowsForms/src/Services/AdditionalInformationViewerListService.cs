/*
 * Supplies optional extra viewers that sit alongside a test viewer. Two providers always return
 * null from Get, meaning no comment viewer and no settings viewer. The third provider asks the
 * type resolver for a settings viewer each time Get is called.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;

namespace QuareVel.TestViewer.Common.WindowsForms.Services;

public class AdditionalTestCommentsViewerNullProviderService : IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel>
{
    /// <summary>
    /// A null result means that no comment viewer is available, so callers have to handle null.
    /// </summary>
    public ITestCommentViewer Get() => null;
}

public class AdditionalTestSettingViewerNullProviderService : IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel>
{
    public ITestSettingsViewer Get() => null;
}

public class AdditionalTestSettingViewerProviderService : IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel>
{
    /// <summary>
    /// Set once in the constructor and used by every Get call.
    /// </summary>
    private readonly ITypeResolverService _typeResolverService;

    public AdditionalTestSettingViewerProviderService(ITypeResolverService typeResolverService)
    {
        // Failing at construction keeps Get from dereferencing a null resolver later.
        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        _typeResolverService = typeResolverService;
    }

    /// <inheritdoc/>
    public ITestSettingsViewer Get()
    {
        // A new resolve happens on every call, so whether each call returns a fresh viewer depends
        // on the resolver's registration.
        var viewer = _typeResolverService.Resolve<ITestSettingsViewer>();
        return viewer;
    }
}
