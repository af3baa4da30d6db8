/*
 * Contract for patient to-do information flash records: they can be built from patient screening
 * information or from device patient DTOs, and can be converted back into patient screening
 * information.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertPatientScreeningInformationService
{
    IEnumerable<PatientTodoInformationFlashRecord> Convert(IEnumerable<PatientScreeningInformation> patientScreeningInformationList);
    IEnumerable<PatientTodoInformationFlashRecord> Convert(IEnumerable<DtoDevicePatient> dtoDevicePatients);
    IEnumerable<PatientScreeningInformation> Convert(IEnumerable<PatientTodoInformationFlashRecord> patientScreeningInformationList);
}
