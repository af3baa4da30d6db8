namespace QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;

/// <summary>
/// The view model of a dialog that is opened with a parameter and tells when it has closed.
/// </summary>
public interface ICustomDialogViewModel<T> : IProvideViewModelParameterService<T>
{
    event EventHandler<EventArgs> FinishedClosing;
}
