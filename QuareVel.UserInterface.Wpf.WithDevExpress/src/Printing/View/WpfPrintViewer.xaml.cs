/*
 * Hosts a print preview view model in a themed window and exposes it through the print preview
 * view contract. Start and StartAsync show the window first and then run the view model's
 * synchronous or asynchronous initialization when it supports one. Any failure in either step
 * closes the window and makes the method return false. Closing the window disposes the view model,
 * at most once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Xpf.Core;
using QuareVel.UserInterface.Contracts.Gui.Printing.View;
using QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Printing.View
{
    public partial class WpfPrintViewer : ThemedWindow, IPrintPreviewView, IProvideStartOperation, IProvideAsyncStartOperation
    {
        private bool _isDisposed;

        public IPrintPreviewViewModel ViewModel { get; }

        public WpfPrintViewer(IPrintPreviewViewModel printPreviewViewModel)
        {
            if (printPreviewViewModel == null)
            {
                throw new ArgumentNullException(nameof(printPreviewViewModel));
            }

            // The view model becomes the data context before InitializeComponent, so bindings
            // created while the markup loads already see it.
            DataContext = ViewModel = printPreviewViewModel;

            InitializeComponent();
        }

        public bool Start(object? obj = null)
        {
            try
            {
                Show();

                // Initialization runs after Show, so the window is already visible while it works;
                // a view model without this interface is started with no initialization.
                if (ViewModel is IProvideViewModelInitialization viewModelInitialization)
                {
                    viewModelInitialization.Initialize(obj);
                }
            }
            catch (Exception)
            {
                // Close raises OnClosed, which disposes the view model, so a failed start also
                // releases it.
                Close();
                return false;
            }

            return true;
        }

        public async Task<bool> StartAsync(CancellationToken cancellationToken, object? obj = null)
        {
            try
            {
                Show();

                // Any exception from InitializeAsync, cancellation included, closes the window and
                // returns false.
                if (ViewModel is IProvideAsyncViewModelInitialization viewModelInitialization)
                {
                    await viewModelInitialization.InitializeAsync(obj, cancellationToken);
                }
            }
            catch (Exception)
            {
                Close();
                return false;
            }

            return true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Dispose is reached both from OnClosed and from an explicit call; the flag turns the
            // second call into a no-op.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (ViewModel is IDisposable disposableViewModel)
                {
                    disposableViewModel.Dispose();
                }

                _isDisposed = true;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            Dispose(true);
            base.OnClosed(e);
        }

        /// <summary>
        /// The contract's Closed event and Close method are forwarded to the window's own, so users
        /// of the interface follow the real window lifecycle.
        /// </summary>
        event EventHandler IPrintPreviewView.Closed
        {
            add => base.Closed += value;
            remove => base.Closed -= value;
        }

        void IPrintPreviewView.Close()
        {
            base.Close();
        }
    }
}
