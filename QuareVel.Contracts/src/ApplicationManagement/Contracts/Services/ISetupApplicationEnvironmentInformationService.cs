/*
 * Sets up environment information from the program data folder, the installation folder and the
 * logged-in user, reporting the outcome as a bool.
 */
using QuareVel.UserManagement.Contracts.Model;

namespace QuareVel.ApplicationManagement.Contracts.Services
{
    public interface ISetupApplicationEnvironmentInformationService
    {
        bool Setup(string programDataFolder, string installationFolder, IUser loggedUser);
    }
}
