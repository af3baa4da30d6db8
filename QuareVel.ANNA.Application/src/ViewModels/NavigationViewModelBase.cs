using DevExpress.Mvvm;

namespace QuareVel.ANNA.Application.ViewModels
{
    /// <summary>
    /// Base of the main window's view model, which navigates between the modules.
    /// </summary>
    public abstract class NavigationViewModelBase : ViewModelBase
    {
    }
}
