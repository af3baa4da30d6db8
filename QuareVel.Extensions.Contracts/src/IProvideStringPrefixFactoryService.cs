namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Factory for <see cref="IProvideStringPrefixService"/>..
/// </summary>
public interface IProvideStringPrefixFactoryService
{
    /// <summary>
    /// Creates the singleton service.
    /// </summary>
    /// <returns>The service.</returns>
    IProvideStringPrefixService Create();

    /// <summary>
    /// Creates the singleton service.
    /// </summary>
    /// <param name="firstPrefix">The first determined prefix.</param>
    /// <param name="defaultPrefix">The default prefix to be used.</param>
    /// <returns>The service.</returns>
    IProvideStringPrefixService Create(
        string firstPrefix,
        string defaultPrefix);
}
