namespace QuareVel.PatientManagement.Contracts.Services.RaceType;

/// <summary>
/// Adds or updates race types, each returning success and, when there is one, the related id.
/// </summary>
public interface ISaveRaceTypeService
{
    (bool, Guid?) AddRaceType(Model.RaceType raceType);

    Task<(bool, Guid?)> AddRaceTypeAsync(
        Model.RaceType raceType,
        CancellationToken cancellationToken);

    (bool, Guid?) UpdateRaceType(Model.RaceType raceType);

    Task<(bool, Guid?)> UpdateRaceTypeAsync(
        Model.RaceType raceType,
        CancellationToken cancellationToken);
}
