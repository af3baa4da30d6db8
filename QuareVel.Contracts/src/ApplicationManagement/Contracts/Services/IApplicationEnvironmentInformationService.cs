/*
 * Exposes the current application environment information through one parameterless getter.
 */
namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface IApplicationEnvironmentInformationService
    {
        public Model.ApplicationEnvironmentInformation Get();
    }
}
