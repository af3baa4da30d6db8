/*
 * Read-only view of a system version date and a report logo hash string.
 */
namespace QuareVel.JALROVEX.DockServices.Contracts.Model;

public interface IQDockEpromInformation
{
    public DateTime SystemVersionDate { get; }
    public string ReportLogoHash { get; }
}
