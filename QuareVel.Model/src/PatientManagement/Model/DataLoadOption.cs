/*
 * Most values equal the number of days loaded. AutoLoadLast24Hours is 1, ExecuteSearch is 1000,
 * and WithAudiologyData aliases AutoLoadAll, 0.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum DataLoadOption
    {
        AutoLoadAll = 0,
        AutoLoadLast24Hours = 1,
        AutoLoadLast7Days = 7,
        AutoLoadLast30Days = 30,
        AutoLoadLast90Days = 90,
        ExecuteSearch = 1000,
        WithAudiologyData = AutoLoadAll,
    }
}
