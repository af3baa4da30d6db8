/*
 * Registers this module's services with the type registration service, after rejecting a null
 * service with ArgumentNullException. Four USB restriction implementations and the device control
 * options provider are registered without a key. The discovery and channel services are registered
 * under the FTDI type signature, so callers can choose them by that signature.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;
using QuareVel.Infrastructure.Annotations;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services
{
    internal static class DepedencyRegistrationFtdiServices
    {
        internal static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new System.ArgumentNullException(nameof(typeRegistrationService));
            }

            // All four restriction implementations are registered under the same
            // IProvideUsbRestrictionService contract. Each of them pairs a device kind with its
            // own configuration section.
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, AccuScreenUsbRestrictionService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, AlgoUsbRestrictionService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, SentieroDesktopRestrictionService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideUsbRestrictionService, FtdiDefaultUsbRestrictionService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideDeviceControlOptionsService, DeviceControlOptionsProviderService>();

            // The same discovery class is registered under both discovery contracts, keyed by
            // FtdiTypeSignature. This is the signature that discovery writes into every connection
            // string it builds.
            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideCommunicationChannelTypeDiscoveryService, FtdiUsbDiscoveryService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature);
            typeRegistrationService.TryRegisterTypeAsPerDependency<ICollectCommunicationChannelInformationService, FtdiUsbDiscoveryService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature);
            typeRegistrationService.TryRegisterTypeAsPerDependency<ICommunicationChannelService, FtdiUniversalSerialBusChannelCommunicationService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature);
            typeRegistrationService.TryRegisterTypeAsPerDependency<ICommunicationChannelService, FtdiUniversalSerialBusChannelCommunicationService>(FtdiUsbConnectionStringParameter.FtdiTypeSignature);
        }
    }
}
