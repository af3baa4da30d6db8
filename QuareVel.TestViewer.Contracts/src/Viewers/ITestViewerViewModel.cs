/*
 * Declares the view model of a single-test viewer: it exposes the shared viewer context and one
 * test as both an ITestInformation entity and AudiologyTestInformation, and raises property change
 * notifications.
 */
using System.ComponentModel;

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.TestViewer.Contracts.Viewers;

public interface ITestViewerViewModel : IProvideViewModelInitialization, INotifyPropertyChanged
{
    /// <summary>
    /// The test context.
    /// </summary>
    ITestViewerContext TestViewerContext { get; }

    /// <summary>
    /// The test entitiy.
    /// </summary>
    ITestInformation TestEntity { get; }

    AudiologyTestInformation AudiologyTestInformation { get; }
}
