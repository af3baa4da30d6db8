/*
 * A test-view-model viewer whose view model callers can read and replace.
 */
using QuareVel.UserInterface.Contracts.Gui.Viewers;

namespace QuareVel.TestViewer.Contracts.Viewers.TestSettings;

public interface ITestSettingsViewer : IViewer<ITestViewerViewModel>
{
    ITestViewerViewModel ViewModel { get; set; }
}
