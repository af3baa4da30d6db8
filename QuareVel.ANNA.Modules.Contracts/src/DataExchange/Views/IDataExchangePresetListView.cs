/*
 * IDataExchangePresetListView is a contract without members for the preset list view.
 */
namespace QuareVel.ANNA.Modules.Contracts.DataExchange.Views;

public interface IDataExchangePresetListView
{
}
