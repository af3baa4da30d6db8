namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface of a service for extension methods for objects of type <see cref="String"
/// />.
/// </summary>
public interface IProvideStringExtensionsService
{
    /// <summary>
    /// Trims all white spaces.
    /// </summary>
    /// <param name="text">The text whose white spaces are to be removed.</param>
    /// <returns>Text with all white spaces removed.</returns>
    string TrimWhiteSpaces(string text);
}
