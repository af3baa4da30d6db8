/*
 * Tells how much of a page a sub-report occupies; None, with value zero, is the default value.
 */
namespace QuareVel.UserInterface.Model.Reports
{
    public enum SubReportPageConsumption
    {
        None,
        FullPage,
        HalfPage
    }
}
