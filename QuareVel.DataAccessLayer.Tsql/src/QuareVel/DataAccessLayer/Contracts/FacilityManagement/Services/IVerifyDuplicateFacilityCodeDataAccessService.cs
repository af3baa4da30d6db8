using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check on duplicates of a facility code.
    /// </summary>
    // ######################################################################
    public interface IVerifyDuplicateFacilityCodeDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether the facility code is used by another facility than <paramref name="ownerId"/>.
        /// </summary>
        // ######################################################################
        bool IsFacilityCodeDuplicate(string facilityCode, Guid? ownerId);

        // ######################################################################
        /// <summary>
        /// This method returns whether the facility code is used by another facility than <paramref name="ownerId"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsFacilityCodeDuplicateAsync(string facilityCode, Guid? ownerId, CancellationToken cancellationToken);
    }
}
