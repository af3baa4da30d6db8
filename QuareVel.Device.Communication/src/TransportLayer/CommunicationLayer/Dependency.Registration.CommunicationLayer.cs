/*
 * Adds the communication layer's two service mappings to the supplied type registration service.
 * It fails fast on a null registrar before registering anything.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration;
using QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services;
using QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services.Discovery;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Device.Communication.TransportLayer.CommunicationLayer;

/// <summary>
///     Registers the library dependencies.
/// </summary>
internal static class DependencyRegistrationCommunicationLayer
{
    /// <summary>
    ///     Registers services related to transport layer.
    /// </summary>
    /// <param name="typeRegistrationService">The type registration service.</param>
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService
            .TryRegisterTypeAsPerDependency<ICommunicationChannelInformationRegistrationService,
                CommunicationChannelInformationRegistrationService>();
        // The channel factory is registered as a singleton because it keeps one request queue and
        // consumer task per connection string, and requests for a connection string are serialized
        // only within a single factory instance.
        typeRegistrationService.TryRegisterTypeAsSingleton<IProvideCommunicationChannelFactoryService,
            CommunicationChannelFactoryService>();
    }
}
