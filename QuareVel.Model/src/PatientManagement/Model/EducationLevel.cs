/*
 * Short-backed education levels coded 0 to 5, with Unknown as 0.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum EducationLevel : short
    {
        Unknown = 0,
        SomeDegree =1,
        BelowHighSchool=2,
        HighSchool=3,
        College=4,
        Graduate=5
    }
}
