/*
 * Supplies the local software information as raw bytes, using the Try pattern to report when none
 * is available.
 */
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.Services.Contracts.ApplicationManagement
{
    public interface IProvideApplicationHostInformationService
    {
        #region methods

        bool TryGetLocalSoftwareInformationRawData(out byte[] softwareInformationRawData);

        #endregion
    }
}
