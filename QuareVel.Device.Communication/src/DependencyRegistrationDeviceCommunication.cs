using QuareVel.Device.Communication.TransportLayer.CommunicationLayer;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Device.Communication;

/// <summary>
///     Registers the library dependencies.
/// </summary>
public static class DependencyRegistrationDeviceCommunication
{
    /// <summary>
    ///     Register services.
    /// </summary>
    /// <param name="typeRegistrationService">The type registration service.</param>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null) throw new ArgumentNullException(nameof(typeRegistrationService));
        // Registering the communication layer is the only work done here, so callers need only
        // this one entry point for the library.
        DependencyRegistrationCommunicationLayer.Register(typeRegistrationService);
    }
}
