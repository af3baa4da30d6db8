/*
 * Implicit values 0 to 2, after which RequiredToUseApplication jumps to 4.
 */
namespace QuareVel.JobManagement
{
    public enum JobRequirementState
    {
        Empty,
        NotRequired,
        Required,
        RequiredToUseApplication = 4
    }
}
