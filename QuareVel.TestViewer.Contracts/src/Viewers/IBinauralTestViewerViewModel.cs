/*
 * Declares the view model of a viewer that holds one test per ear, each both as an
 * ITestInformation entity and as AudiologyTestInformation, plus a leading pair of the same two
 * kinds. It also exposes the shared viewer context and raises property change notifications.
 */
using System.ComponentModel;

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.TestViewer.Contracts.Viewers;

public interface IBinauralTestViewerViewModel : IProvideViewModelInitialization, INotifyPropertyChanged
{
    ITestViewerContext TestViewerContext { get; }

    /// <summary>
    /// Test for the left ear.
    /// </summary>
    ITestInformation LeftEarTestEntity { get; }

    /// <summary>
    /// Test for the right ear.
    /// </summary>
    ITestInformation RightEarTestEntity { get; }

    AudiologyTestInformation LeftEarAudiologyTestInformation { get; }

    AudiologyTestInformation RightEarAudiologyTestInformation { get; }

    AudiologyTestInformation LeadingAudiologyTestInformation { get; }

    ITestInformation LeadingTestEntity { get; }
}
