using System.Threading.Tasks;

namespace QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;

/// <summary>
/// One step run while the splash screen shows <see cref="CurrentStepStatus"/>.
/// </summary>
public interface ISplashScreenExecutionStepService
{
    string CurrentStepStatus { get; }

    Task<bool?> ExecuteStep();
}
