/*
 * Resolves one service per call from a new Autofac-backed container, into which the caller's
 * registration method adds its services. An in-memory recorder serves as the only log factory.
 */
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Kernel.Tests;

/// <summary>
/// Builds the container the way AppBootstrap.RegisterDependencies does, with a logger that
/// records errors in place of the log4net one.
/// </summary>
internal static class Container
{
    public static T Resolve<T>(Action<ITypeRegistrationService> register, RecordingLogFactory logFactory = null)
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        // The container registers itself as ITypeRegistrationService before the caller's
        // registration method runs.
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        // Passing a recorder lets a test read the errors afterwards; otherwise a new one is used
        // and discarded.
        typeManagementService.TryRegisterExistingSingletonInstance<ILogFactoryService>(logFactory ?? new RecordingLogFactory());
        register(typeManagementService);
        // RegistrationComplete must come after every registration; resolution happens only on the
        // resolver it returns.
        return typeManagementService.RegistrationComplete().Resolve<T>();
    }
}

/// <summary>
/// Acts as both factory and logger: Create returns this same object for any name, so all loggers
/// share one Errors list.
/// </summary>
internal sealed class RecordingLogFactory : ILogFactoryService, ILogger
{
    public List<string> Errors { get; } = new();

    public ILogger Create(string logName) => this;

    public void Error(Exception exception) => Errors.Add(exception.Message);
    /// <summary>
    /// Only the message template is stored and its arguments are not formatted in; the
    /// exception-only overload stores the exception's Message.
    /// </summary>
    public void Error(Exception exception, string message, params object[] messageArgs) => Errors.Add(message);
    public void Error(string message, params object[] messageArgs) => Errors.Add(message);
    public bool IsErrorEnabled => true;
    /// <summary>
    /// Warning, info and debug calls are dropped, although each level reports itself enabled.
    /// </summary>
    public void Warning(Exception exception) { }
    public void Warning(Exception exception, string message, params object[] messageArgs) { }
    public void Warning(string message, params object[] messageArgs) { }
    public bool IsWarningEnabled => true;
    public void Info(Exception exception) { }
    public void Info(Exception exception, string message, params object[] messageArgs) { }
    public void Info(string message, params object[] messageArgs) { }
    public bool IsInfoEnabled => true;
    public void Debug(Exception exception) { }
    public void Debug(Exception exception, string message, params object[] messageArgs) { }
    public void Debug(string message, params object[] messageArgs) { }
    public bool IsDebugEnabled => true;
}
