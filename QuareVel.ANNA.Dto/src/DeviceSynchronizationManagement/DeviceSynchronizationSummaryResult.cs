/*
 * Six synchronization outcomes with implicit values counting up from Success at 0.
 */
namespace QuareVel.ANNA.Dto.DeviceSynchronizationManagement
{
    public enum DeviceSynchronizationSummaryResult
    {
        Success,

        Fail,

        Info,

        Warning,

        Undefined,

        SynchronizeDataDataPackageRelated
    }
}
