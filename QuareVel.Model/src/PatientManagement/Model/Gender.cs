/*
 * Gender codes on the single bits 2, 4 and 8; Empty is zero.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum Gender
    {
        Empty = 0,
        Male = 1 << 1,
        Female = 1 << 2,
        Indeterminate = 1 << 3
    }
}
