/*
 * Registers the serial implementations with the container: a per-dependency channel service keyed
 * by the serial channel signature, and lifetime-scoped discovery, channel-information and
 * host-device-listing services keyed by the serial-port channel type signature. What happens when
 * a key is already taken is left to the registration service's TryRegister methods.
 */
using System;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Device.Communication.Serial.Model;
using QuareVel.Device.Communication.Serial.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Device.Communication.Contracts.HostDevice;

namespace QuareVel.Device.Communication.Serial;

public static class DependencyRegistrationSerialCommunication
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // A null service is rejected before any registration is attempted.
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException("typeRegistrationService");
        }
        
        // Unlike the services below, the channel is registered per dependency and under the serial
        // channel signature, not the serial-port type signature.
        typeRegistrationService.TryRegisterTypeAsPerDependency<ICommunicationChannelService, SerialCommunicationChannelService>(SerialConnectionStringParameter.SerialChannelTypeSignature);

        // SerialDiscoveryService is registered for two interfaces under the same serial-port key.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideCommunicationChannelTypeDiscoveryService, SerialDiscoveryService>(
            CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICollectCommunicationChannelInformationService, SerialDiscoveryService>(
            CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort);
        
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideListHostConnectedDeviceService, WmiISerialListHostConnectedDeviceProviderService>(
            CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort);
    }
}
