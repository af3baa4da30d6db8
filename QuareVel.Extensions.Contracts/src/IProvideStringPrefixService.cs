namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface for service for building prefixes.
/// </summary>
public interface IProvideStringPrefixService
{
    /// <summary>
    /// Sets the first prefix that overrides default or reset prefix.
    /// </summary>
    string FirstPrefix { set; }

    /// <summary>
    /// Sets the default prefix that is returned after creation or reset of service.
    /// </summary>
    string DefaultPrefix { set; }

    /// <summary>
    /// Gets a string with a prefix.
    /// </summary>
    /// <returns>The prefix.</returns>
    string Get();

    /// <summary>
    /// Resets the instance so that it returns the default prefix after calling the
    /// <see cref="Get"/> method to get a new string.
    /// </summary>
    void Reset();
}
