/*
 * A WPF user control that shows an ASSR screening result. Its ViewModel is simply the DataContext,
 * so the XAML bindings read whatever view model is assigned. The injected constructor sets that
 * view model, and Start passes the test parameter to it for initialization.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Assr.Screening.Wpf.ViewModel;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.UserInterface.Contracts.Gui.Services;
using System.Threading;
using System.Windows.Controls;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.TestViewer.Assr.Screening.Wpf.TestViewer
{
    /// <summary>
    /// Interaction logic for AssrScreeningTestViewer.xaml
    /// </summary>
    public partial class AssrScreeningTestViewer : UserControl, IProvideMonauralTestViewer
    {
        /// <inheritdoc/>
        public ITestViewerViewModel ViewModel
        {
            // Returns null when the DataContext is not an ITestViewerViewModel.
            get => DataContext as ITestViewerViewModel;
            set => DataContext = value;
        }

        public AssrScreeningTestViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The chained parameterless constructor loads the XAML first, so the DataContext is set on
        /// content that is already built.
        /// </summary>
        public AssrScreeningTestViewer(AssrScreeningTestViewerViewModel screeningTestViewerViewModel)
            : this()
        {
            if (screeningTestViewerViewModel == null)
            {
                throw new ArgumentNullException(nameof(screeningTestViewerViewModel));
            }

            ViewModel = screeningTestViewerViewModel;
        }
        /// <summary>
        /// Always returns true; when no view model is set, nothing is initialized.
        /// </summary>
        public bool Start(object obj = null)
        {
            ((IProvideViewModelInitialization)ViewModel)?.Initialize(obj);

            return true;
        }
        /// <summary>
        /// Always returns true at once, because there is no pending work to wait for or cancel.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default) => true;
    }
}
