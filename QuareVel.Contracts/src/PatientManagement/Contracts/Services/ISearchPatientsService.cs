/*
 * Declares patient searches that return matching patient Guids in a DtoBusinessResultValues.
 * Patients can be found in full, by medical record number, by date-of-birth range, or by several
 * overview fields at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto;
using QuareVel.Statistics;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface ISearchPatientsService
{
    DtoBusinessResultValues<Guid> GetAll();
    Task<DtoBusinessResultValues<Guid>> GetAllAsync(CancellationToken cancellationToken);

    DtoBusinessResultValues<Guid> SearchByMedicalRecordNumber(string medicalRecordNumber);
    Task<DtoBusinessResultValues<Guid>> SearchByMedicalRecordNumberAsync(string medicalRecordNumber, CancellationToken cancellationToken);

    /// <summary>
    /// Both range bounds are nullable, while a MissingDoBRuleType argument is required in every
    /// call.
    /// </summary>
    DtoBusinessResultValues<Guid> SearchByDoB(DateTime? startDate, DateTime? endDate, MissingDoBRuleType missingDoBRuleType);
    Task<DtoBusinessResultValues<Guid>> SearchByDoBAsync(DateTime? startDate, DateTime? endDate, MissingDoBRuleType missingDoBRuleType, CancellationToken cancellationToken);

    /// <summary>
    /// This is the only search without an async form; its nullable filters and two boolean flags
    /// all go in one blocking call.
    /// </summary>
    DtoBusinessResultValues<Guid> SearchByOverviewFields(string patientRecordNumber, string lastName, string firstName, DateTime? doB, DateTime? testDate, AudiologyTestResult? testResult, bool riskPatientsOnly, bool includePatientsInWorkList);
}
