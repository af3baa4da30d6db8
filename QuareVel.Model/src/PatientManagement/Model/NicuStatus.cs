/*
 * NICU status as 0 for No and 1 for Yes.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum NicuStatus
    {
        No = 0,
        Yes = 1
    }
}
