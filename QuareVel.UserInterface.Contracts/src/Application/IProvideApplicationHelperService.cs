/*
 * Declares showing a message box and shutting down with an exit code.
 */
namespace QuareVel.UserInterface.Contracts.Application;

public interface IProvideApplicationHelperService
{
    void DisplayMessageBox(string message);

    void ShutDown(int exitCode);
}
