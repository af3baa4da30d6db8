/*
 * Patient protocol: WellBaby is 0 and NicuBaby is 1.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum PatientProtocol
    {
        WellBaby = 0,
        NicuBaby = 1
    }
}
