namespace QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;

/// <summary>
/// Gets a service provides a service getting the meckers.
/// </summary>
public interface IProvideMeckerInformationService
{
    /// <summary>
    /// Gets the meckers.
    /// </summary>
    (bool Success, byte[]? MeckerBytes) Get();
}
