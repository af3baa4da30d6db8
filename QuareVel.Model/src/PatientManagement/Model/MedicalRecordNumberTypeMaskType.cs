/*
 * Kinds of medical record number mask, coded 0 to 6 with None as 0.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum MedicalRecordNumberTypeMaskType
    {
        None = 0,
        Simple = 1,
        RegEx = 2,
        Checkdigit = 3,
        FixedMask = 4,
        CustomMask = 5,
        String = 6
    }
}
