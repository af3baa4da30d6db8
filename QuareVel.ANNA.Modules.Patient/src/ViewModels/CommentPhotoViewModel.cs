using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    /// <summary>
    /// Comment photo viewer view model
    /// </summary>
    public class CommentPhotoViewModel : ViewModelBase, ICommentPhotoViewModel
    {
        /// <summary>
        /// Close command
        /// </summary>
        private ICommand _closeCommand;

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>
        /// The close command.
        /// </value>
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new DelegateCommand(Close));

        /// <summary>
        /// Gets the current dialog service.
        /// </summary>
        /// <value>
        /// The current dialog service.
        /// </value>
        private ICurrentDialogService CurrentDialogService => GetService<ICurrentDialogService>();

        #region ICustomDialogViewModel<byte[]>

        /// <summary>
        /// Raw photo bytes handed in by the window service. This view model does not read or check
        /// them.
        /// </summary>
        public byte[] ViewModelParameter { get; set; }

        /// <summary>
        /// Occurs when [finished closing].
        /// </summary>
        public event EventHandler<EventArgs> FinishedClosing;

        #endregion

        #region IProvideViewModelInitialization

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="parameter">Optional initialization parameters.</param>
        public void Initialize(object parameter)
        {
        }

        #endregion

        /// <summary>
        /// Closes this instance.
        /// </summary>
        private void Close()
        {
            // Returns without doing anything when no dialog service is attached, for example when
            // no window hosts the view model.
            CurrentDialogService?.Close();
        }
    }
}
