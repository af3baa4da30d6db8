/*
 * Registers the ABR viewer's services with the supplied type registration service, so that later
 * resolution can build the layout, norm area, reporting, options text, chart and trace services.
 * Most entries are lifetime scoped, while three are singletons: the two firmware norm area
 * services and the chart line style image provider. Some types are registered under an interface
 * and others under their own concrete type, so consumers must ask for the type used here.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Contracts.Services.Layout;
using QuareVel.TestViewer.Abr.Services.LatencyDiagram;
using QuareVel.TestViewer.Abr.Services.Layout;
using QuareVel.TestViewer.Abr.Services.NormArea;
using System;

namespace QuareVel.TestViewer.Abr.Services {
    /// <summary>
    /// Class to register the UI ABR Module itself
    /// </summary>
    internal static class DependencyRegistrationAbrServices{
        /// <summary>
        /// Must be called with a non-null registration service before any of these types are
        /// resolved.
        /// </summary>
        internal static void RegisterServices(ITypeRegistrationService typeRegistrationService) {
            // The argument is checked first, so a null argument throws before any type has been
            // registered.
            if (typeRegistrationService == null) {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Registered under its own class, so consumers depend on the concrete type rather than
            // on an interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<LevelLatencyDiagramPlotService, LevelLatencyDiagramPlotService>();

            // Register layout services
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrViewerDockLayoutFactoryDataService, AbrDockingLayoutFactoryDataService>();
            // The layout service and its factory data service are both lifetime scoped, so one
            // scope shares one instance of each.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrViewerDockLayoutService, AbrViewerDockLayoutService>();

            // Register norm area services
            typeRegistrationService.TryRegisterTypeAsSingleton<CreateNormAreaSetsByFirmwareDataService, CreateNormAreaSetsByFirmwareDataService>();
            // Both firmware norm area services are singletons, so one instance of each is shared
            // across every scope.
            typeRegistrationService.TryRegisterTypeAsSingleton<FirmwareNormAreaProviderService, FirmwareNormAreaProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrNormAreaInjectionService, AbrNormAreaInjectionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideNormAreaPatientTypeService, NormAreaPatientTypeProviderService>();
            // StandardNormAreasProviderService has two registrations, this one under the interface
            // and the next under its own type, so it can be resolved either way.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrNormAreaService, StandardNormAreasProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<StandardNormAreasProviderService, StandardNormAreasProviderService>();

            // Register ABR reporting data window service
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUiReportAbrDetailDataService, UiReportAbrDetailDataProviderService>();

            // Register ABR options text providing service
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAbrOptionsTextService, AbrOptionsTextProviderService>();

            // Register elements used by the ABR chart configuration panel
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrChartConfigurationService, AbrChartConfigurationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrChartDataProviderService, AbrChartDataProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrChartImageProviderService, AbrChartImageProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrDetailDataProviderService,AbrDetailDataProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrViewerSettingsProviderService,AbrViewerSettingsProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AbrDiagramPlotService, AbrDiagramPlotService>();
            // UiAbrTraceDataCreationService keeps no instance state of its own, only a static
            // logger, so scoping it per lifetime scope changes nothing it computes.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<UiAbrTraceDataCreationService, UiAbrTraceDataCreationService>();

            // Providing access to chart line style images
            typeRegistrationService.TryRegisterTypeAsSingleton<IProvideChartLineStyleImageService, ChartLineStyleProviderService>();
        }
    }
}
