/*
 * Add and update contracts for RaceType, sync and async, returning a bool with a nullable Guid.
 */
namespace QuareVel.PatientManagement.Contracts.Services.RaceType;

/// <summary>
/// RaceType is fully qualified because the enclosing namespace also ends in RaceType.
/// </summary>
public interface ISaveRaceTypeService
{
    (bool, Guid?) AddRaceType(PatientManagement.Model.RaceType raceType);

    Task<(bool, Guid?)> AddRaceTypeAsync(
        PatientManagement.Model.RaceType raceType,
        CancellationToken cancellationToken);

    (bool, Guid?) UpdateRaceType(PatientManagement.Model.RaceType raceType);

    Task<(bool, Guid?)> UpdateRaceTypeAsync(
        PatientManagement.Model.RaceType raceType,
        CancellationToken cancellationToken);
}
