/*
 * Contract that converts between patient flash records and DTO patient information in both
 * directions, using two Convert overloads chosen by element type.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertDtoPatientInformationService
{
    IEnumerable<DtoPatientInformation> Convert(IEnumerable<PatientFlashRecord> devicePatients);
    IEnumerable<PatientFlashRecord> Convert(IEnumerable<DtoPatientInformation> dtoPatientInformationList);
}
