using System.Windows.Input;
using QuareVel.ANNA.UserInterface.Contracts.Application.Services;

namespace QuareVel.ANNA.Modules.Contracts.DataExchange.ViewModels;

public interface IDataExchangePresetListViewModel
{
    /// <summary>
    /// Set by the main view model, which owns the main menu that the presets are added to.
    /// </summary>
    IMainMenuManagerProviderService? MainMenuManagerProviderService { get; set; }

    ICommand ExecutePresetCommand { get; }
}
