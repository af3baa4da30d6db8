/*
 * Loads RaceType entries filtered by a nullable isActive flag, synchronously or asynchronously
 * with cancellation.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.RaceType;

public interface ILoadRaceTypeListService
{
    IEnumerable<PatientManagement.Model.RaceType> Load(bool? isActive);

    Task<IEnumerable<PatientManagement.Model.RaceType>> LoadAsync(
        bool? isActive,
        CancellationToken cancellationToken);
}
