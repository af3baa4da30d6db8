using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Dto.CommentManagement;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.TestViewer.Contracts.Viewers.TestComments;

public interface ITestCommentViewerViewModel : IProvideViewModelInitialization, INotifyPropertyChanged
{
    /// <summary>
    /// Collection of comments for the specified test.
    /// </summary>
    ObservableCollection<UiCommentData> Comments { get; }

    /// <summary>
    /// Collection of predefined comments for the specified testtype.
    /// </summary>
    ObservableCollection<UiPredefinedCommentData> PredefinedComments { get; }


    /// <summary>
    /// Commands bound in XAML; they edit the Comments collection, which notifies the view through
    /// ObservableCollection.
    /// </summary>
    ICommand AddCommentCommand { get; }

    ICommand DeleteCommentCommand { get; }

}
