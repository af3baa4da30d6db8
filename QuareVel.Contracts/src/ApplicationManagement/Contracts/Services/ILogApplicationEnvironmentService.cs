/*
 * Writes the application environment to the log; parameterless and synchronous.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface ILogApplicationEnvironmentService
    {
        void LogApplicationEnvironment();
    }
}
