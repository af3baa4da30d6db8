/*
 * Declares the empty IPatientStatisticViewModel contract; it requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;

public interface IPatientStatisticViewModel
{
}
