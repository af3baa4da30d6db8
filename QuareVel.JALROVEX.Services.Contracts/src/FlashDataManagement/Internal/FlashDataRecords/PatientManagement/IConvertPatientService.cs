/*
 * Contract that converts between patients and patient flash records in both directions, using two
 * Convert overloads chosen by element type.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertPatientService
{
    IEnumerable<Patient> Convert(IEnumerable<PatientFlashRecord> devicePatients);
    IEnumerable<PatientFlashRecord> Convert(IEnumerable<Patient> patients);
}
