using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType
{
    /// <summary>
    /// Checks whether a race type code is used by a race type other than <c>ownerId</c>.
    /// </summary>
    public interface IVerifyDuplicateRaceTypeCodeDataAccessService
    {
        bool IsRaceTypeCodeDuplicate(string raceTypeCode, Guid? ownerId);
        Task<bool> IsRaceTypeCodeDuplicateAsync(string raceTypeCode, Guid? ownerId, CancellationToken cancellationToken);
    }
}
