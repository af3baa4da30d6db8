/*
 * Supplies the factory-default viewer settings as a freshly constructed configuration and ignores
 * the initialization configuration it receives. The seeding service resolves it by key and saves
 * its result.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.Seeding;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Algo.Wpf.Services.Configurations;

internal class FactoryDefaultAlgoAbrScreeningWpfTestViewerSettingsComponentSeedProviderService : IProvideComponentSeedService<AlgoAbrWpfTestViewerConfiguration>
{
	#region Public Methods

	public AlgoAbrWpfTestViewerConfiguration Get(ApplicationInitializationConfiguration applicationInitializationConfiguration)
	{
		var defaultConfiguration = new AlgoAbrWpfTestViewerConfiguration();		
		return defaultConfiguration;
	}

	#endregion
}
