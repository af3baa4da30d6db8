using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;

/// <summary>
/// The view starts it with the report parameter set, synchronously or asynchronously.
/// </summary>
public interface IPrintPreviewViewModel : IProvideViewModelInitialization, IProvideAsyncViewModelInitialization
{
    IReportPrintViewerContentViewModel ReportPrintViewerContentViewModel { get; }
}
