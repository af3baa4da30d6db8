/*
 * Marks a test viewer as a viewer whose view model is ITestViewerViewModel, adding no members.
 */
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Viewers;

namespace QuareVel.TestViewer.Contracts.Viewers;

public interface ITestViewer : IViewer<ITestViewerViewModel>
{
}
