/*
 * IStatisticHomeView declares no members; implementing it needs nothing further.
 */
namespace QuareVel.ANNA.Modules.Contracts.Statistic.Views;

public interface IStatisticHomeView
{
}
