using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Statistics;

namespace QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;

/// <summary>
/// Searches the ids of the patients for the patient search screens.
/// </summary>
public interface IProvidePatientSearchDataAccessService
{
    HashSet<Guid> GetAll();

    HashSet<Guid> SearchByMedicalRecordNumber(string medicalRecordNumber);

    HashSet<Guid> SearchByDoB(DateTime? startDate, DateTime? endDate, MissingDoBRuleType missingDoBRuleType);

    /// <summary>
    /// Empty strings and null values are not used as filters.
    /// </summary>
    HashSet<Guid> SearchByOverviewFields(
        string patientRecordNumber,
        string lastName,
        string firstName,
        DateTime? doB,
        DateTime? testDate,
        AudiologyTestResult? testResult,
        bool includeRiskPatients,
        bool includePatientsInWorkList);

    Task<HashSet<Guid>> GetAllAsync(CancellationToken cancellationToken);

    Task<HashSet<Guid>> SearchByMedicalRecordNumberAsync(string medicalRecordNumber, CancellationToken cancellationToken);

    Task<HashSet<Guid>> SearchByDoBAsync(DateTime? startDate, DateTime? endDate, MissingDoBRuleType missingDoBRuleType, CancellationToken cancellationToken);
}
