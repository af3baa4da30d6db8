using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.TestViewer.Services.Configurations.Abr;
using QuareVel.TestViewer.Services.Configurations.AlgoAbr;
using QuareVel.TestViewer.Services.TestViewers;

namespace QuareVel.TestViewer.Services;

/// <summary>
/// Provides a method to register Path standard related services to the application using the <see cref="ITypeRegistrationService"/>.
/// </summary>
public static class DependencyRegistrationIxsaRiaServices
{
    /// <summary>
    /// Registers all services to the application using the <see cref="ITypeRegistrationService"/>
    /// </summary>
    /// <param name="typeRegistrationService">The <see cref="ITypeRegistrationService"/> that is extended.</param>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // Checked here as well as in the nested registration, so a null argument fails before any
        // services are registered.
        if(typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        CommentManagement.DependencyRegistrationCommentManagement.Register(typeRegistrationService);
        DependencyRegistrationTestViewers.Register(typeRegistrationService);

        // Load and save services are registered as pairs for each settings type. Each pair uses
        // the same component and key, so saved values are read back by the matching load.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<AbrScreeningWpfTestViewerSettings>, LoadAbrScreeningTestViewerWpfSettingsService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<AbrScreeningWpfTestViewerSettings>, SaveAbrScreeningTestViewerWpfSettingsService>();
        
        // The AlgoAbr configuration has its own pair under a separate key, so it never overwrites
        // the ABR screening settings.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<AlgoAbrWpfTestViewerConfiguration>, LoadAlgoAbrScreeningTestViewerWpfConfigurationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<AlgoAbrWpfTestViewerConfiguration>, SaveAlgoAbrScreeningTestViewerWpfConfigurationService>();
    }
}
