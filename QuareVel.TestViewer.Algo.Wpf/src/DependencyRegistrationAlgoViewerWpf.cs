/*
 * Registers this module's types with the container: the ALGO viewer under two test type
 * signatures, the viewer and its view model under their own types, the report types, and the
 * settings seeding service with its factory-default provider. Every registration in this method is
 * lifetime-scoped; the report types are registered per dependency by the report registration
 * method.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.TestViewer.Algo.Wpf.Report;
using QuareVel.TestViewer.Algo.Wpf.Services.Configurations;
using QuareVel.TestViewer.Algo.Wpf.TestViewer;
using QuareVel.TestViewer.Algo.Wpf.ViewModel;
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Algo.Wpf;

public static class DependencyRegistrationAlgoViewerWpf
{
	#region Public Methods

	public static void RegisterTestViewerWpf([NotNull] ITypeRegistrationService typeRegistrationService)
	{
		if(typeRegistrationService is null)
		{
			throw new ArgumentNullException(nameof(typeRegistrationService));
		}
		
		// Both test type signatures map ITestViewer to the same viewer, so either kind of test
		// opens it, and the content selector then picks the template.
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, AlgoTestViewer>(
			Algo3IAbrTestInformation.TestTypeSignature);

		typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, AlgoTestViewer>(
			AlgoAbrTestInformation.TestTypeSignature);

		typeRegistrationService.TryRegisterTypeAsLifetimeScope<AlgoTestViewer, AlgoTestViewer>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<AlgoTestViewerViewModel, AlgoTestViewerViewModel>();

		DependencyRegistrationAlgoViewerReportWpf.RegisterTestViewerReportsWpf(typeRegistrationService);

		// These two are keyed registrations, because the seeding service resolves its provider by
		// the id it is given rather than by type alone.
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedComponentService, SeedAlgoAbrScreeningWpfTestViewerConfigurationService>(
			key: ServiceSignature.AlgoAbrScreeningWpfTestViewerSettingsComponentSeedService);
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideComponentSeedService<AlgoAbrWpfTestViewerConfiguration>, FactoryDefaultAlgoAbrScreeningWpfTestViewerSettingsComponentSeedProviderService>(
			key: Signatures.FactoryDefaultSettings);
	}

	#endregion
}
