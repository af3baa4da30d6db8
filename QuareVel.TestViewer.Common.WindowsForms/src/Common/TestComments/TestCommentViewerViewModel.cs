/*
 * Exposes a list of comments, a list of predefined comments, and add and delete commands to a
 * view, with property-change notification and an initialization hook.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Dto.CommentManagement;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.TestComments {
	internal class TestCommentViewerViewModel
	  : ITestCommentViewerViewModel,
		IProvideViewModelInitialization,
		INotifyPropertyChanged {

		/// <summary>
		/// Ignores its parameter, so calling it changes no state.
		/// </summary>
		public void Initialize ( object parameter ) {
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public ObservableCollection<UiCommentData> Comments { get; }
		public ObservableCollection<UiPredefinedCommentData> PredefinedComments { get; }
		public ICommand AddCommentCommand { get; }
		public ICommand DeleteCommentCommand { get; }
	}
}
