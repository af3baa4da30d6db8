/*
 * Consent levels on bits 2 and 4, with None as 0.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum ConsentStatus
    {
        None = 0,
        Screening = 1 << 1,
        Full = 1 << 2
    }
}
