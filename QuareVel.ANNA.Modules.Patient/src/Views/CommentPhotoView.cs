/*
 * Code-behind for the comment photo view, a user control that passes suspend requests and
 * load-time setup to its data context. Suspend asks the context whether the module may be left and
 * reports the result back through SetIsActive. The load handler initializes the context when it
 * supports initialization.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.ANNA.Modules.Patient.Views
{
    /// <summary>
    /// Interaktionslogik für CommentPhotoView.xaml
    /// </summary>
    public partial class CommentPhotoView : UserControl, QuareVel.ANNA.Modules.Contracts.Patient.Views.ICommentPhotoView, IProvideSuspendOperation
    {
        #region IProvideSuspendOperation Members

        public Boolean Suspend(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            IProvideCanLeaveModule context = this.DataContext as IProvideCanLeaveModule;

            // Suspended means the context refused to leave; with no matching context the view is
            // not suspended and Suspend returns false.
            Boolean isSuspended = (context != null) && !context.TryLeave();

            if (context != null)
            {
                // A refusal keeps the context active (true), while a successful leave marks it
                // inactive (false).
                context.SetIsActive(isSuspended);
            }

            return isSuspended;
        }

        #endregion

        public CommentPhotoView()
        {
            this.InitializeComponent();
        }

        private void CommentPhotoView_OnLoaded(Object sender, RoutedEventArgs e)
        {
            // Contexts without the initialization interface are skipped; Initialize is called with
            // null as its argument.
            if (this.DataContext is IProvideViewModelInitialization initializationContext)
            {
                initializationContext.Initialize(null);
            }
        }
    }
}
