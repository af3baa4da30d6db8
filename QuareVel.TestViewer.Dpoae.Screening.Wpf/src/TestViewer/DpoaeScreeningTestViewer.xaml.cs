/*
 * A WPF control that shows a monaural DPOAE screening result through its injected view model,
 * which the constructor sets as the data context for the XAML bindings.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Dpoae.Screening.Wpf.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;


namespace QuareVel.TestViewer.Dpoae.Screening.Wpf.TestViewer;

public partial class DpoaeScreeningTestViewer : UserControl, IProvideMonauralTestViewer
{
    public ITestViewerViewModel? ViewModel { get => DataContext as ITestViewerViewModel; set => DataContext = value; }

    public DpoaeScreeningTestViewer( DpoaeScreeningTestViewerViewModel screeningTestViewerViewModel )
    {
        ArgumentNullException.ThrowIfNull( screeningTestViewerViewModel );

        InitializeComponent();
        ViewModel = screeningTestViewerViewModel;
    }

    /// <summary>
    /// Passes obj to the view model's Initialize when it supports initialization, and reports
    /// success either way.
    /// </summary>
    public bool Start( object? obj = null )
    {
        ( ViewModel as IProvideViewModelInitialization )?.Initialize( obj );
        return true;
    }

    /// <summary>
    /// Has nothing to pause and always reports success.
    /// </summary>
    public bool Suspend( CancellationToken cancellationToken = default ) => true;
}
