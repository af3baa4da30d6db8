namespace QuareVel.Logger.Contracts.Services;

/// <summary>
/// An interface that provides a way for a
/// specific logging implementation assembly
/// to support configuration.
/// </summary>
public interface IConfigureLoggerService
{
    /// <summary>
    /// Configures the logger framework based upon the implementation of the 
    /// interface.
    /// </summary>
    void Configure();
}
