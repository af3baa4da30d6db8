/*
 * Registers the device management services with the type registration service, each with lifetime
 * scope. Both public entry points run the same shared registrations first. They differ only in
 * which implementation they register for the comment and photo device transmission service. A host
 * calls one of the two, depending on which set of services it uses.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Converter;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;
using QuareVel.JALROVEX.Services.DeviceManagement.Converter;
using QuareVel.JALROVEX.Services.DeviceSynchronization;
using QuareVel.InstrumentManagement.Contracts.Services;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
    internal static class DependencyRegistrationDeviceManagement
    {
        /// <summary>
        /// Shared by both public entry points. It is the only place the registration service is
        /// checked for null.
        /// </summary>
        private static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each interface is mapped to one implementation here, and the call is made in that
            // service's own lifetime scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSupportedDeviceTypesService, ApplicationBrandingBasedInstrumentTypesProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceApplicationPlatformService, DeviceApplicationPlatformProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceErrorMessageService, DeviceErrorCodeTextService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertAsagDeviceService, AsagDeviceConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRegisterInstrumentService<AsagDevice>, InstrumentRegistrationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsagDeviceSummaryService, AsagDeviceSummaryService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsagInstrumentTypeService, AsagInstrumentSignatureProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDeviceCapabilitiesService, DeviceCapabilitiesProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISynchronizationAsagDeviceService, JalrovexDeviceSynchronizationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAsagDeviceSynchronizationContextFactoryService, AsagDeviceSynchronizationContextFactoryService>();
        }

        /// <summary>
        /// Adds the free text comment and photo transmission provider.
        /// </summary>
        public static void RegisterAnnaServices(ITypeRegistrationService typeRegistrationService)
        {
            Register(typeRegistrationService);

            // This runs after Register, so a null registration service throws
            // ArgumentNullException there before it is used here.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCommentPhotoDeviceTransmissionService, FreeTextCommentPhotoDeviceTransmissionProviderService>();
        }

        /// <summary>
        /// Adds the variant of the transmission provider that includes flash records.
        /// </summary>
        public static void RegisterDeviceApiServices(ITypeRegistrationService typeRegistrationService)
        {
            Register(typeRegistrationService);

            // This runs after Register for the same null-check reason as RegisterAnnaServices.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCommentPhotoDeviceTransmissionService, FreeTextCommentFlashRecordPhotoDeviceTransmissionProviderService>();
        }
    }
}
