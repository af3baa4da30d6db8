namespace QuareVel.ResourceManagement.Contracts.Services;

/// <summary>
/// Looks up stored resource translations by resource set, resource name and culture.
/// </summary>
public interface IResourceTranslationLoadingService
{
    /// <summary>
    /// Returns one text per culture code, keyed by the code.
    /// </summary>
    Dictionary<string, string> Load(string resourceSetName, string resourceName, string[] cultureCodes);

    string Load(string resourceSetName, string resourceName, string cultureCode);

    /// <summary>
    /// Makes the next lookup read the stored translations again.
    /// </summary>
    void ResetCache();
}
