namespace QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement.Maintenance.I26563;

/// <summary>
/// Clears the screening consent of the given patients.
/// </summary>
public interface IUpdatePatientWithScreeningConsentNoButTestsDataAccessService
{
    void Update(IEnumerable<Guid> patientIds);

    Task UpdateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
}
