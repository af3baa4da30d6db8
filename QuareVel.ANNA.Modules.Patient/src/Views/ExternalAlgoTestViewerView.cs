/*
 * Code-behind for the external algorithm test viewer, a user control that passes suspend requests
 * and load-time setup to its data context. Suspend lets the context decide whether the module can
 * be left, then stores that outcome as the context's active state. The load handler triggers
 * initialization when the context offers it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.Views
{
    /// <summary>
    /// Interaktionslogik für ExternalAlgoTestViewerView.xaml
    /// </summary>
    public partial class ExternalAlgoTestViewerView : UserControl, QuareVel.ANNA.Modules.Contracts.Patient.Views.IExternalAlgoTestViewerView, IProvideSuspendOperation
    {
        #region IProvideSuspendOperation Members

        public Boolean Suspend(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            IProvideCanLeaveModule context = this.DataContext as IProvideCanLeaveModule;

            // True only when a context exists and TryLeave refuses; a missing or unsuitable
            // context never blocks leaving.
            Boolean isSuspended = (context != null) && !context.TryLeave();

            if (context != null)
            {
                // Passes the suspend result as the active flag, so a refused leave keeps the
                // context active and an accepted one deactivates it.
                context.SetIsActive(isSuspended);
            }

            return isSuspended;
        }

        #endregion

        public ExternalAlgoTestViewerView()
        {
            this.InitializeComponent();
        }

        private void ExternalAlgoTestViewerView_OnLoaded(Object sender, RoutedEventArgs e)
        {
            // Skips contexts that cannot be initialized; Initialize receives null because no
            // argument is supplied here.
            if (this.DataContext is IProvideViewModelInitialization initializationContext)
            {
                initializationContext.Initialize(null);
            }
        }
    }
}
