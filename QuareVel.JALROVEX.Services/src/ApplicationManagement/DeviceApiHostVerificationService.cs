namespace QuareVel.JALROVEX.Services.ApplicationManagement;

using System.Collections.Generic;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;

/// <summary>
/// Accepts every device without comparing host information and returns an empty code list.
/// </summary>
class DeviceApiHostVerificationService : IVerifyApplicationHostInformationService
{
    /// <summary>
    /// Verifies the provided <paramref name="asagDevice"/> to be used with the local application.
    /// </summary>
    /// <param name="asagDevice"> The <see cref="AsagDevice"/> to check. </param>
    /// <returns> A <see cref="ApplicationHostVerificationResult"/> that indicates if the process was successfull and can be continued. </returns>
    public (ApplicationHostVerificationResult, IEnumerable<string>) IsSameInstallationAsLocal(AsagDevice asagDevice)
    {
        return (ApplicationHostVerificationResult.Valid, []);
    }
}
