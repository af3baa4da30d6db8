/*
 * Declares trying to open a file path in another process, returning success as a bool.
 */
namespace QuareVel.Infrastructure.Shell;

public interface IOpenFileInExternalProcessService
{
    bool TryOpen(string filePath);
}
