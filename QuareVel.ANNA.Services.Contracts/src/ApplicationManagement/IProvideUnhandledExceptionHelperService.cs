namespace QuareVel.ANNA.Services.Contracts.ApplicationManagement;

public interface IProvideUnhandledExceptionHelperService
{
    bool IsApplicationPreparingToLogoff { get; set; }

    /// <returns>True when the exception was handled and the application may go on.</returns>
    bool HandleUnhandledException(Exception exception);

    void ShutDown(int exitCode);
}
