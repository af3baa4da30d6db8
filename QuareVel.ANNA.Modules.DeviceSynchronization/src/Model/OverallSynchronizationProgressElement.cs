/*
 * Two values that tag each ProgressChartData segment as complete or incomplete.
 */
namespace QuareVel.ANNA.Modules.DeviceSynchronization.Model
{
    public enum OverallSynchronizationProgressElement
    {
        Complete,
        Incomplete,
    }
}
