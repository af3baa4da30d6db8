/*
 * Release channels numbered implicitly from 0 to 6, so Development is the default zero value.
 */
namespace QuareVel.ApplicationManagement.Model
{
    public enum SoftwareRelease
    {
        Development,
        Nightly,
        Beta,
        ReleaseCandidate,
        Evaluation,
        Release,
        EvaluationVersionThermalPaperOut
    }
}
