/*
 * Declares the empty IReportConfigurationViewModel contract; it requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;

public interface IReportConfigurationViewModel
{
}
