namespace QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement.Maintenance.I26563;

/// <summary>
/// Loads the ids of the patients without screening consent that have screening tests.
/// </summary>
public interface ILoadPatientWithScreeningConsentNoButTestsDataAccessService
{
    IEnumerable<Guid> Get();

    Task<IEnumerable<Guid>> GetAsync(CancellationToken cancellationToken);
}
