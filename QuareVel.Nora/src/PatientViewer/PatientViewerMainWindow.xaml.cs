/*
 * Connects the main window to a TestModuleMainWindowViewModel and reacts to the view model's
 * events. The constructor sets the view model as DataContext and subscribes to its collection,
 * property and command events. Work raised by those events is queued on the window's dispatcher,
 * where it closes the window, swaps the shown test viewer, or makes commands re-check CanExecute.
 * Two button handlers run the refresh and reset selection commands. Dispose detaches the property
 * and command handlers at most once.
 */
using System;
using System.Windows;
using QuareVel.Nora.Model;
using DevExpress.Xpf.Ribbon;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;
using QuareVel.TestViewer.Contracts.Viewers;
using Forms = System.Windows.Forms;


namespace QuareVel.Nora.PatientViewer
{

    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Object where the field is located is disposed")]
    public partial class PatientViewerMainWindow : IDisposable
    {

        #region Instance variables

        /// <summary>
        /// Set only by Dispose(true); once true, later Dispose calls return at once.
        /// </summary>
        private bool _isInstanceDisposed = false;

        #endregion

        public PatientViewerMainWindow(TestModuleMainWindowViewModel viewModel)
        {
            InitializeComponent();
            // The Loaded handler, the button handlers and Dispose all find the view model by
            // casting DataContext, so a DataContext of another type makes them do nothing.
            DataContext = viewModel;
            Title = viewModel.ApplicationTitle;
            Loaded += OnLoadedMainWindow;
            viewModel.Instruments.CollectionChanged += OnInstrumentCollectionChanged;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            // Both commands share one handler, so a change to either one makes every command
            // re-check CanExecute.
            viewModel.UploadNoahPatientCommand.CanExecuteChanged += OnInstrumentCanExecuteChanged;
            viewModel.DownloadNoahPatientCommand.CanExecuteChanged += OnInstrumentCanExecuteChanged;
        }


        private void OnLoadedMainWindow(object sender, RoutedEventArgs e)
        {
            (DataContext as TestModuleMainWindowViewModel)?.Initialize(null);
        }

        private void OnInstrumentCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only exceptions raised while queueing the call are swallowed, so the window never
            // makes a collection change fail.
            try
            {
                // Delegate to the dispatcher to avoid invocation from different threads that are not able to update the GUI
                Dispatcher?.BeginInvoke(DispatcherPriority.Send, new Action(CommandManager.InvalidateRequerySuggested));
            }
            catch (Exception)
            {
                // Nothing to do here
            }
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Ordinal match; null args or a null PropertyName compare as non-zero and fall
            // through. The return means a close request skips the command re-query.
            if (string.Compare(e?.PropertyName, "CanCloseApplication", StringComparison.Ordinal) == 0)
            {
                Dispatcher?.BeginInvoke(DispatcherPriority.Send, new Action(Close));
                return;
            }

            if (string.Compare(e?.PropertyName, nameof(TestModuleMainWindowViewModel.TestViewer), StringComparison.Ordinal) == 0)
            {
                // The viewer is read on the window's thread, so the one shown is the latest.
                Dispatcher?.BeginInvoke(DispatcherPriority.Send, new Action(() => ShowTestViewer((sender as TestModuleMainWindowViewModel)?.TestViewer)));
            }

            // Every property change except CanCloseApplication ends here, including TestViewer,
            // whose viewer swap is queued first at the same priority.
            Dispatcher?.BeginInvoke(DispatcherPriority.Send, new Action(CommandManager.InvalidateRequerySuggested));
        }

        /// <summary>
        /// A WPF viewer is shown directly, a Windows Forms viewer fills a WindowsFormsHost; any
        /// other viewer, or none, leaves the viewer area empty.
        /// </summary>
        private void ShowTestViewer(ITestViewer testViewer)
        {
            // A WPF UserControl is tested first, so it is placed as content directly without a
            // host.
            if (testViewer is System.Windows.Controls.UserControl testViewerAsUserControl)
            {
                NavigationContainer.Content = testViewerAsUserControl;
            }
            else if (testViewer is Forms.UserControl testViewerAsForm)
            {
                // Fill docking makes the Forms control resize with its WindowsFormsHost.
                testViewerAsForm.Dock = Forms.DockStyle.Fill;
                NavigationContainer.Content = new Forms.Integration.WindowsFormsHost { Child = testViewerAsForm };
            }
            else
            {
                NavigationContainer.Content = null;
            }
        }


        private void OnInstrumentCanExecuteChanged(object sender, EventArgs e)
        {
            Dispatcher?.BeginInvoke(DispatcherPriority.Send, new Action(CommandManager.InvalidateRequerySuggested));
        }

        private void OnSearchInstruments(object sender, RoutedEventArgs e)
        {
            TestModuleMainWindowViewModel dataContext = DataContext as TestModuleMainWindowViewModel;
            // When the command cannot execute, nothing happens: the buttons are not toggled and no
            // re-query is queued.
            if (dataContext != null && dataContext.RefreshInstrumentSelectionCommand.CanExecute(null))
            {
                try
                {
                    // Both reset buttons are disabled while Execute runs; the finally block
                    // re-enables them even if Execute throws.
                    ResetInstrumentListButton.IsEnabled = false;
                    SelectedInstrumentResetButton.IsEnabled = false;
                    dataContext.RefreshInstrumentSelectionCommand.Execute(null);
                }
                finally
                {
                    ResetInstrumentListButton.IsEnabled = true;
                    SelectedInstrumentResetButton.IsEnabled = true;
                }
                // Reached only when Execute returns without an exception, after the buttons are
                // enabled again, so bound controls re-read CanExecute for the refreshed list.
                Dispatcher?.BeginInvoke(DispatcherPriority.Send, new Action(CommandManager.InvalidateRequerySuggested));
            }
        }

        private void OnResetSelectedInstrument(object sender, RoutedEventArgs e)
        {
            TestModuleMainWindowViewModel dataContext = DataContext as TestModuleMainWindowViewModel;
            // Same guard and button handling as OnSearchInstruments, but no command re-query is
            // queued afterwards.
            if (dataContext != null && dataContext.ResetInstrumentSelectionCommand.CanExecute(null))
            {
                try
                {
                    ResetInstrumentListButton.IsEnabled = false;
                    SelectedInstrumentResetButton.IsEnabled = false;
                    dataContext.ResetInstrumentSelectionCommand.Execute(null);

                }
                finally
                {
                    ResetInstrumentListButton.IsEnabled = true;
                    SelectedInstrumentResetButton.IsEnabled = true;
                }
            }
        }

        private void ActivateWindow(object sender, RoutedEventArgs e)
        {
            // Raising Topmost and then clearing it brings the window in front of other windows
            // without leaving it always on top; Focus then moves keyboard focus to it.
            Activate();

            Topmost = true;  // important
            Topmost = false; // important
            Focus();         // important
        }

        #region System.IDisposable

        public void Dispose()
        {
            Dispose(true);
            // All cleanup happens in Dispose(true); SuppressFinalize follows the standard dispose
            // pattern.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool isDisposing)
        {
            if (_isInstanceDisposed)
                return;

            // With false, nothing is detached and the flag stays false, so a later Dispose(true)
            // still does the cleanup.
            if (isDisposing)
            {

                TestModuleMainWindowViewModel viewModel = DataContext as TestModuleMainWindowViewModel;
                if (viewModel != null)
                {
                    viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                    viewModel.UploadNoahPatientCommand.CanExecuteChanged -= OnInstrumentCanExecuteChanged;
                    viewModel.DownloadNoahPatientCommand.CanExecuteChanged -= OnInstrumentCanExecuteChanged;
                }


                _isInstanceDisposed = true;
            }
        }
        #endregion
    }
}
