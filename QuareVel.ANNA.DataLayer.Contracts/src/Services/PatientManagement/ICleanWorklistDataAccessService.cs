namespace QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;

/// <summary>
/// Removes the patients from the work list of the given user.
/// </summary>
public interface ICleanWorklistDataAccessService
{
    void CleanWorklist(Guid userId);

    Task CleanWorklistAsync(Guid userId, CancellationToken cancellationToken);
}
