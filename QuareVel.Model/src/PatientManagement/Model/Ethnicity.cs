/*
 * Short-backed ethnicity codes 0 to 2, with Unknown as 0.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum Ethnicity : short
    {
        Unknown = 0,
        Hispanic = 1,
        NotHispanic = 2
    }
}
