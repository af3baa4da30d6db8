/*
 * Contract that builds patient flash records from device patient DTOs, using patient risk
 * indicators and a device culture string as extra inputs.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertDtoDevicePatientService
{
    IEnumerable<PatientFlashRecord> Convert(IEnumerable<DtoDevicePatient> dtoDevicePatients, IEnumerable<PatientRiskIndicator> patientRiskIndicators, string deviceCulture);
}
