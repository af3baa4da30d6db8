namespace QuareVel.Cas.Contracts.Services;

/// <summary>
/// Checks an activation code against the request code it was issued for.
/// </summary>
public interface IValidateActivationCodeService
{
    /// <summary>
    /// True when the activation code answers the request code (case is ignored).
    /// </summary>
    bool IsValid(string requestCode, string activationCode);
}
