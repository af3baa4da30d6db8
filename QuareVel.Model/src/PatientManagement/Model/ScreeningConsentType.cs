/*
 * Screening consent as Unknown 0, Yes 1 and No 2.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum ScreeningConsentType
    {
        Unknown = 0,
        Yes = 1,
        No = 2
    }
}
