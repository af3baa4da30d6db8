namespace QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;

/// <summary>
/// Finds the patients that were changed, or had tests changed, within a period.
/// </summary>
public interface ISearchChangedPatientsDataAccessService
{
    /// <summary>
    /// Both dates are optional; <paramref name="includeWorkListPatients"/> adds the patients of the work list.
    /// </summary>
    IEnumerable<Guid> Search(DateTime? startDate, DateTime? endDate, bool includeWorkListPatients);

    Task<IEnumerable<Guid>> SearchAsync(DateTime? startDate, DateTime? endDate, bool includeWorkListPatients, CancellationToken cancellationToken);
}
