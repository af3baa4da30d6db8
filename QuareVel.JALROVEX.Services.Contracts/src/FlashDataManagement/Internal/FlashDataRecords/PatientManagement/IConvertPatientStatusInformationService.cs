/*
 * Contract that converts patient status information into patient status information flash records
 * and back, using two Convert overloads chosen by element type.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertPatientStatusInformationService
{
    IEnumerable<PatientStatusInformationFlashRecord> Convert(IEnumerable<PatientStatusInformation> patientStatusInformationList);
    IEnumerable<PatientStatusInformation> Convert(IEnumerable<PatientStatusInformationFlashRecord> devicePatientStatusInformationList);
}
