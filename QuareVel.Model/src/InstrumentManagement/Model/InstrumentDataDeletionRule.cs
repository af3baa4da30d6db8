/*
 * Deletion rules for instrument data: Manual is 0, and after a successful download is 1.
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum InstrumentDataDeletionRule
    {
        Manual,
        AfterSuccessfullDownload
    }
}
