/*
 * Short-backed address kinds: Primary is 1 and Additional is 2 (1 << 1).
 */
namespace QuareVel.PatientManagement.Model
{
    public enum AddressType : short
    {
        Primary = 1,
        Additional = 1 << 1
    }
}
