/*
 * Wires the docking station services into the container through one static entry point that maps
 * each contract interface to its internal implementation. The interface mappings are registered to
 * a lifetime scope, while the generic chunk provider is registered as an open generic per
 * dependency. That split matters because the chunk provider keeps the data loaded into it. The
 * bridge software upload service loads an image into it and later reads chunks back from that same
 * instance.
 */
using System;
using QuareVel.JALROVEX.DockServices.Contracts;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;
using QuareVel.JALROVEX.DockServices.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.DockingStationManagement.Eprom;
using QuareVel.JALROVEX.DockServices.DistributionPackages;
using QuareVel.JALROVEX.DockServices.Internal;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.DockServices
{
    /// <summary>
    ///     Provide dependency registrations.
    /// </summary>
    public static class DependencyRegistrationAsagDockingStation
    {
        /// <summary>
        ///     Register internally required services as dependency.
        /// </summary>
        /// <param name="typeRegistrationService">Type registration service to use.</param>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // The null check runs before any registration, so a missing registration service
            // throws ArgumentNullException with nothing registered yet.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISynchronizeDockingStationSoftwareSoftware,
                SynchronizeDockingStationSoftwareService>();
            
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IUploadBridgeWareService, BridgeWareUploadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUploadDockingStationZipFileService,
                ZipFileUploadService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateDockingStationReportLogoInstallationPackageService,
                CreateDockingStationReportLogoInstallationPackageService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadDockPackageService, DockPackageLoadingService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDockPackagesService,
                DockPackagesProviderService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDockingStationUpdateVerificationService,
                DockingStationUpdateVerificationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDockingStationInformationService,
                DockingStationInformationService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExecuteDsCommandService,
                DsCommandExecutionService>();
            
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadQDockEpromInformationService, LoadDockingStationEpromInformationService>();
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IStoreQDockEpromInformationService, StoreDockingStationEpromInformationService>();

            // Registered as an open generic, so a request for IProvideDataChunkService<byte> is
            // built as DataChunkService<byte>. Per-dependency lifetime gives each consumer its own
            // instance, so its loaded data and chunk counts stay with that consumer.
            typeRegistrationService.TryRegisterGenericTypeAsPerDependency(typeof(IProvideDataChunkService<>), typeof(DataChunkService<>));
        }
    }
}
