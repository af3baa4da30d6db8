/*
 * Pass-through formatter for the None record type: it reports no mask type and an empty mask, and
 * both Format and Normalize return their input unchanged, null included.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.None
{
    internal class DummyMedicalRecordNumberFormatterService : IMedicalRecordNumberFormatterService
    {
        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.None;
        public string MedicalRecordNumberMask => string.Empty;
        public string Format(string mrn)
        {
            return mrn;
        }
        public string Normalize(string mrn)
        {
            return mrn;
        }
    }
}
