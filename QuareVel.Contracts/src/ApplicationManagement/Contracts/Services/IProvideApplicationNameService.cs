/*
 * Returns the application name as a string through one method.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IProvideApplicationNameService
    {
        string GetApplicationName();
    }
}
