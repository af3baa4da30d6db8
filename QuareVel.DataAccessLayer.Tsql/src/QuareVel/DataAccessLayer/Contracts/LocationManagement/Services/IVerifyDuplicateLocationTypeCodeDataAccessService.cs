using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.LocationManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check on duplicates of a location type code.
    /// </summary>
    // ######################################################################
    public interface IVerifyDuplicateLocationTypeCodeDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether the code is used by another location type than <paramref name="ownerId"/>.
        /// </summary>
        // ######################################################################
        bool IsLocationTypeCodeDuplicate(string locationTypeCode, Guid? ownerId);

        // ######################################################################
        /// <summary>
        /// This method returns whether the code is used by another location type than <paramref name="ownerId"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsLocationTypeCodeDuplicateAsync(string locationTypeCode, Guid? ownerId, CancellationToken cancellationToken);
    }
}
