/*
 * Hosts MessageBoxWindowViewModel in a themed window and closes itself once the view model reports
 * a pressed button. Start initializes the view model with its argument and subscribes to its
 * PropertyChanged, and Dispose removes that subscription again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Core;
using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.MessageBoxes
{
    /// <summary>
    /// Interaktionslogik für MessageBoxWindow.xaml
    /// </summary>
    public partial class MessageBoxWindow : ThemedWindow, IProvideStartOperation, IDisposable
    {
        #region Member Variables

        private bool _isDisposed;

        #endregion Member Variables

        #region Constructor

        private MessageBoxWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the private constructor so the XAML content is built before the view model is
        /// assigned as DataContext.
        /// </summary>
        public MessageBoxWindow(MessageBoxWindowViewModel viewModel) : this()
        {
            DataContext = viewModel;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Returns true in every case. If DataContext is not the expected view model, nothing is
        /// initialized or subscribed.
        /// </summary>
        public bool Start(object obj = null)
        {
            if (DataContext is MessageBoxWindowViewModel viewModel)
            {
                viewModel.Initialize(obj);
                viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
            
            return true;
        }

        #endregion Public Methods

        #region Eventhandling Methods

        private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs? e)
        {
            // Any change of PressedButton closes the window, including a change back to null.
            if (e is not null && e.PropertyName == nameof(MessageBoxWindowViewModel.PressedButton))
            {
                Close();
            }
        }
        
        #endregion Eventhandling Methods

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (DataContext is MessageBoxWindowViewModel viewModel)
                {
                    viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                }
            }

            _isDisposed = true;
        }
        
        #endregion IDisposable
    }
}
