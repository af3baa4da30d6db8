using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.Communication;

/// <summary>
/// Single entry point that wires both the command management and the protocol layer into the
/// container; a null service is rejected before anything is registered.
/// </summary>
public class DependencyRegistrationsAsagCommunication
{
    /// <summary>
    /// Registers a list of services to the given IoC-Container
    /// </summary>
    /// <param name="typeRegistrationService">The dependency Injection Registration Service</param>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        ApplicationLayer.CommandManagement.DependencyRegistrationCommandManagement.Register(typeRegistrationService);
        TransportLayer.ProtocolLayer.DependencyRegistrationProtocolLayer.Register(typeRegistrationService);
    }
}
