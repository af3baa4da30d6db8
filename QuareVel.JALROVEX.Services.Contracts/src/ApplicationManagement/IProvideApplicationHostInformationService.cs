namespace QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;

using QuareVel.JALROVEX.Model.SoftwareInformation;

/// <summary>
/// Gets a implementation for a service returning an serializable object containing the identification of the local application host.
/// </summary>
public interface IProvideApplicationHostInformationService
{
    /// <summary>
    /// Gets the identification of the local application host.
    /// </summary>
    ApplicationHostInformation Get();
}
