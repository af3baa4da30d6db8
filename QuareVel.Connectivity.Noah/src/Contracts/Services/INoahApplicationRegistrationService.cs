/*
 * Contract for registering and unregistering with Noah, both reporting success as a bool.
 */
namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface INoahApplicationRegistrationService
    {
        bool TryRegister();
        bool TryUnregister();
    }
}
