namespace QuareVel.Cas.Contracts.Services;

/// <summary>
/// Derives the activation code that answers a request code.
/// </summary>
public interface ICreateActivationCodeService
{
    /// <summary>
    /// Returns the activation code for the request code, or null for a blank request code.
    /// </summary>
    string Get(string requestCode);
}
